using System;
using System.Collections.Generic;

namespace com.obrovan.agri.services.milking
{
	public interface IMilkingService : IDisposable
	{
		/// <summary>
		/// MilkingChanged
		/// </summary>
		event MilkingChangedEventHandler MilkingChanged;
		
		/// <summary>
		/// MilkDataChanged
		/// </summary>
		event MilkDataChangedEventHandler MilkDataChanged;

        /// <summary>
		///     Get the last milking of an animal
		/// </summary>
		Milking GetLastMilking(int AnimalID);

        /// <summary>
		///     Returns a list of milking objects.
		/// </summary>
		List<Milking> GetMilkingsForAnimal(int AnimalID);

        /// <summary>
		///     Gets the milkings for animal since.
		/// </summary>
		List<Milking> GetMilkingsForAnimalSince(int AnimalID, DateTime dateVisit);

        /// <summary>
		///     Returns a list of milking objects
		/// </summary>
		List<Milking> GetMilkings(DateTime DateVisit);

        /// <summary>
		///     Clear all data
		/// </summary>
		void Clear();

        /// <summary>
		///     Remove milking based on animal id
		/// </summary>
		void RemoveMilkings(int AnimalID);

        /// <summary>
		///     Removes milking based on animal id and datevisit
		/// </summary>
		void RemoveMilking(int AnimalID, DateTime DateVisit);

        /// <summary>
        ///     Add MilkData
        /// </summary>
        /// <param name="Setting">MilkData object to store</param>
        void AddMilkData(MilkData Setting);

        /// <summary>
        ///     Retrieves a MilkData object based on AnimalID
        /// </summary>
        /// <param name="AnimalID">AnimalID(primary key)</param>
        /// <returns>MilkData Object</returns>
        MilkData GetMilkData(Int32 AnimalID);

        /// <summary>
        ///     Updates existing MilkData
        /// </summary>
        /// <param name="Setting">MilkData object to update</param>
        void ModifyMilkData(MilkData Setting);

        /// <summary>
        ///     Removes MilkData object
        /// </summary>
        /// <param name="AnimalID">AnimalID(primary key)</param>
        void RemoveMilkData(Int32 AnimalID);
    }
}
