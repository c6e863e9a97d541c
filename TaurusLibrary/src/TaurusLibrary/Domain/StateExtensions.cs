/*
 * Translates State values into display text and separates the error states from the rest.
 * ToMessage gives each listed state a fixed message, and IsFailedState picks out the five error
 * states. Both are extension methods, so callers write state.ToMessage() and
 * state.IsFailedState().
 */
using System;

namespace TaurusLibrary.Domain
{
    public static class StateExtensions
    {
        /// <summary>
        /// Every State value needs a case here. A value with no case reaches default and throws
        /// ArgumentOutOfRangeException, so adding a State member without a message here breaks any
        /// call that displays it.
        /// </summary>
        public static string ToMessage(this State state)
        {
            switch (state)
            {
                case State.ReadMs:
                    return "Read MS";
                case State.ReadCsv:
                    return "Read CSV";
                case State.ReadCow:
                    return "Read cow information";
                case State.ReadFeed:
                    return "Read feed information";
                case State.ReadSynchronization:
                    return "Synchronize";
                case State.ReadRequests:
                    return "Read requests";
                case State.ReadDeLaval:
                    return "Read DelPro";
                case State.WriteMs:
                    return "Write MS";
                case State.WriteDump:
                    return "Write dump";
                case State.WritePrc:
                    return "Write PRC";
                case State.WriteCow:
                    return "Write cow information";
                case State.WriteFeed:
                    return "Write feed data";
                case State.WriteMilk:
                    return "Write milk data";
                case State.WriteActivity:
                    return "Write activity";
                case State.WriteAttention:
                    return "Write attention";
                case State.WriteEating:
                    return "Write eating";
                case State.WriteRumination:
                    return "Write rumination";
                case State.WriteResponder:
                    return "Write responder";
                case State.WriteDeLaval:
                    return "Write DelPro";
                case State.MoveResponder:
                    return "Move responder 1 to responder 2";
                case State.ExternalList:
                    return "Importing external list";
                case State.OldImportFile:
                    // The three-day figure is only part of the message text; this method does not
                    // check the age of any file.
                    return "Old import file found, it is older than 3 days";
                case State.NoImportFile:
                    return "No import file found";
                case State.MissingLicenses:
                    return "Missing required Taurus licenses";
                case State.AlreadyRunning:
                    return "Taurus is already running";
                case State.Failed:
                    return "Taurus failed, please check error file";
                case State.Done:
                    return "Done";
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        /// <summary>
        /// Returns true for NoImportFile, OldImportFile, Failed, MissingLicenses and
        /// AlreadyRunning. Every read, write and move state, and Done, give false. Unlike
        /// ToMessage, an unlisted value gives false rather than throwing.
        /// </summary>
        public static bool IsFailedState(this State state)
        {
            switch (state)
            {
                case State.NoImportFile:
                case State.OldImportFile:
                case State.Failed:
                case State.MissingLicenses:
                case State.AlreadyRunning:
                    return true;
                default:
                    return false;
            }
        }
    }
}
