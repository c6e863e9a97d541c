/*
 * Declares a disposable service that returns one animal's Lactivator activity readings of a given
 * type.
 */
using System;
using System.Collections.Generic;
using com.obrovan.agri.activity;

namespace TaurusLibrary.Domain
{
    public interface IActivityService : IDisposable
    {
        List<Activity> GetLactivatorData(int animalId, LactivatorActivityTypes type);
    }
}
