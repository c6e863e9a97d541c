/*
 * Declares a disposable service that returns eating summaries for one animal between a start and
 * an end date.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.services.eating.domain;

namespace TaurusLibrary.Domain
{
    public interface IEatingService : IDisposable
    {
        List<EatingAnimalSummary> GetAnimalSummaries(int animalId, DateTime dateStart, DateTime dateEnd);
    }
}
