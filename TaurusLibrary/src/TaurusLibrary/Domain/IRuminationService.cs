/*
 * Declares a disposable service that returns rumination summaries for one animal, given a last
 * date and how many summaries to return.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.rumination.services.rumination.domain;

namespace TaurusLibrary.Domain
{
    public interface IRuminationService : IDisposable
    {
        List<RuminationAnimalSummary> GetAnimalSummaries(int animalId, DateTime lastDate, int numberOfSummaries);
    }
}
