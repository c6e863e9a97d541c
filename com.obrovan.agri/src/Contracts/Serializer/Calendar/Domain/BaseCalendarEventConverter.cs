using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Contracts.Serializer.Calendar.Domain
{
	/// <summary>
	/// The base calendar event converter that supports all basic operations of calendar events
	/// </summary>
	/// <typeparam name="T">The type</typeparam>
	internal abstract class BaseCalendarEventConverter<T> : BaseJsonConverter<T>
		where T : CalendarEvent, new()
	{
		private const string Id = "id";
		private const string AnimalId = "animal_id";
		private const string Timestamp = "timestamp";
		private const string Memo = "memo";
		private const string Performer = "performer";
		/// <summary>
		/// What is the version of the extended class
		/// </summary>
		/// <returns>The current version</returns>
		protected abstract short ExtendedVersion();

		/// <summary>
		/// What is the version of this class
		/// </summary>
		/// <returns>The version number</returns>
		protected override short Version()
		{
			return (short)(1 + ExtendedVersion()); // Get Version from extended class and use 1 for the base version of this class
		}

		/// <summary>
		/// How to we write from our object to json.
		/// </summary>
		/// <param name="o">The object output.</param>
		/// <param name="value">The input value</param>
		/// <param name="serializer">Serializer.</param>
		protected virtual void WriteBase(ref JObject o, ref T value, JsonSerializer serializer)
		{
			o.Add(Id, value.Id);
			o.Add(AnimalId, value.AnimalId);
			o.Add(Timestamp, value.Timestamp.HasValue ? value.Timestamp.Value.ToUniversalTime() : (DateTime?)null);
			o.Add(Memo, value.Memo);
			o.Add(Performer, value.Performer);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected virtual T ReadBase(ref JObject data, short version, JsonSerializer serializer)
		{
			return new T
			{
				Id = data[Id].ToObject<int>(),
				AnimalId = data[AnimalId].ToObject<int>(),
				Timestamp = data[Timestamp].ToObject<DateTime?>().HasValue
					? data[Timestamp].ToObject<DateTime>().ToLocalTime()
					: (DateTime?)null,
				Memo = data[Memo].ToObject<string>(),
				Performer = data[Performer].ToObject<string>()
			};
		}
	}
}
