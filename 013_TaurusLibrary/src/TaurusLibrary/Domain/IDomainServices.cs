using System;
using System.Collections.Generic;
using com.obrovan.agri.activity;
using com.obrovan.agri.rumination.services.rumination.domain;
using com.obrovan.agri.services.eating.domain;

namespace TaurusLibrary.Domain
{
    public interface IActivityService : IDisposable
    {
        List<Activity> GetLactivatorData(int animalId, LactivatorActivityTypes type);
    }

    public interface IEatingService : IDisposable
    {
        List<EatingAnimalSummary> GetAnimalSummaries(int animalId, DateTime dateStart, DateTime dateEnd);
    }

    public interface IRuminationService : IDisposable
    {
        List<RuminationAnimalSummary> GetAnimalSummaries(int animalId, DateTime lastDate, int numberOfSummaries);
    }
}
