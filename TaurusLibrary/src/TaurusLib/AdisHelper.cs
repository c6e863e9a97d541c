/*
 * Reads a string item from an Adis event and builds a Responder from it, returning null when the
 * value is absent, "0" or rejected.
 */
using System;
using Adis;
using com.obrovan.agri.identifier;

namespace TaurusLib
{
    public static class AdisHelper
    {
        public static Responder GetResponder(AdisEvent adisEvent, int itemId)
        {
            string responderData = adisEvent.GetData<string>(itemId);

            // Empty and "0" skip construction and fall through to null.
            if (!string.IsNullOrEmpty(responderData) && !string.Equals(responderData, "0"))
            {
                try
                {
                    return new Responder(responderData);
                }
                catch (Exception)
                {
                    // A constructor exception is logged with the raw value rather than propagated,
                    // so callers always get null instead.
                    Logger.Log("invalid responder: " + responderData, LogLevel.Error);
                }
            }

            return null;
        }
    }
}
