/*
 * Exposes eating data in two ways: herd and per-animal summaries fetched through an RPC proxy over
 * a DWebChannel, and eating periods computed locally from an animal's eating-time label data
 * obtained via a LabelService on the same channel. The service handles no events and registers an
 * empty event list.
 */
using System;
using System.Collections.Generic;

using com.obrovan.dweb.io;
using com.obrovan.dweb.util;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using Newtonsoft.Json.Linq;

using com.obrovan.agri.services.labels.service;
using com.obrovan.agri.Rpc.Methods.Eating;
using com.obrovan.agri.services.eating.domain;
using com.obrovan.dweb.eventmgt;
using com.obrovan.agri.services.labels.domain;

namespace com.obrovan.agri.services.eating.service
{
	public class EatingService : BaseDWebService<EatingServiceProxy>
	{
		/// <summary>
		/// Created on the service's channel and released in Dispose.
		/// </summary>
		private LabelService labelService;

		public EatingService()
		: this (DWebChannel.GetChannel()) {}

		public EatingService (DWebChannel channel)
		: base (new EatingServiceProxy (channel))
		{      
			labelService = new LabelService (channel);
		}

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }

        protected override List<EventTemplate> GetServiceEvents()
	    {
		    return new List<EventTemplate>();
	    }

		/// <summary>
		/// The label service is disposed before the base service.
		/// </summary>
		public override void Dispose()
		{
			labelService.Dispose();

			base.Dispose();
		}

		public List<EatingHerdSummary> GetEatingHerdSummaries(DateTime dateStart, DateTime dateEnd)
		{
			CLogger.Info(GetType(), "");

			return ServiceProxy.GetEatingHerdSummaries(dateStart, dateEnd);
		}

		public List<EatingAnimalSummary> GetAnimalSummaries(int animalID, DateTime dateStart, DateTime dateEnd)
		{
			CLogger.Info(GetType(), "");

			return ServiceProxy.GetAnimalSummaries(animalID, dateStart, dateEnd);
		}

		/// <summary>
		/// Fetches the EATING_TIME label data for the animal and hands it to
		/// EatingPeriodCalculator, which needs the label data's Timestamp to have a value.
		/// </summary>
		public List<EatingPeriod> GetEatingPeriods(int animalID)
		{
			return EatingPeriodCalculator.LabelDataToEatingPeriods(labelService.GetLabelData(animalID, LabelDataType.EATING_TIME));
		}
	}

	/// <summary>
	/// Each proxy method sends one RPC and converts the reply into a typed list using the
	/// converters on the domain classes.
	/// </summary>
	public sealed class EatingServiceProxy : BaseDWebServiceProxy
	{
		public EatingServiceProxy(DWebChannel channel)
			: base(channel)
		{
		}

		public List<EatingHerdSummary> GetEatingHerdSummaries(DateTime dateStart, DateTime dateEnd)
		{
			return
				Connection
					.Invoke(new GetEatingHerdSummaries(dateStart, dateEnd))
					.ToObject<List<EatingHerdSummary>>();
		}

		/// <summary>
		/// Animal summaries come from the call that includes physical-group averages.
		/// </summary>
		public List<EatingAnimalSummary> GetAnimalSummaries(int animalId,DateTime dateStart, DateTime dateEnd)
		{
			return
				Connection
					.Invoke(new GetAnimalSummariesWithPhysicalGroupingAverages(animalId,dateStart,dateEnd))
					.ToObject<List<EatingAnimalSummary>>();
		}
	}
}
