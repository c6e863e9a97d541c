/*
 * Sends rumination requests over the channel's connection: each call wraps its arguments in a
 * GetAnimalSummaries RPC method, invokes it and converts the returned JSON into a list.
 */
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using com.obrovan.agri.rumination.Rpc.Methods.Rumination;
using System;
using System.Collections.Generic;
using com.obrovan.agri.rumination.services.rumination.domain;

namespace com.obrovan.agri.rumination.services.rumination.service
{
    public sealed class RuminationServiceProxy : BaseDWebServiceProxy
    {
        public RuminationServiceProxy(DWebChannel channel) : base(channel)
        {
        }

        public List<RuminationAnimalSummary> GetAnimalSummaries(int animalId, DateTime lastDate, int numberOfSummaries)
        {
            // ToObject honours the JsonConverter attribute on RuminationAnimalSummary, so each
            // element goes through its ReadJson.
            return Connection.Invoke(new GetAnimalSummaries(animalId, lastDate, numberOfSummaries)).ToObject<List<RuminationAnimalSummary>>();
        }
    }
}
