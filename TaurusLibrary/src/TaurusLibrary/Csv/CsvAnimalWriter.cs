/*
 * Writes one CSV row per cow: number, responders, group number, key reproduction dates, lactation
 * number, pregnancy check and life number. The group number comes from two lookups built once in
 * the constructor: group to home location, then location to location number. Most dates come from
 * a single pass over the cow's calendar events. Birth date and cycle number come from their own
 * calendar service calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaurusLibrary.Domain;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;
using com.obrovan.agri.services.routing;

namespace TaurusLibrary.Csv
{
	/// <summary>
	/// Exports animal data to CSV
	/// </summary>
	public class CsvAnimalWriter : BaseExporter<TextWriter>
	{
		public CsvAnimalWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool writeHeader = false) : base(serviceManager, licenseManager, currentState, State.WriteCow)
		{
			_writeHeader = writeHeader;

			// Both ToDictionary calls throw on duplicate IDs, so construction fails if the
			// services return repeated groups or locations.
			var groups = serviceManager.LivestockService.GetGroups();
			_groupIdToLocationId = groups.ToDictionary(g => g.GroupID, g => g.HomeLocationID);

			var locations = serviceManager.LocationService.GetLocations();
			_locationIdToNumber = locations.ToDictionary(g => g.LocationID, g => g.Number);
		}

		protected override TextWriter CreateFile(string filepath)
		{
			TextWriter writer = new StreamWriter(filepath);

			if (_writeHeader)
			{
				WriteHeader(writer);
			}
			
			return writer;
		}

		protected override void ProcessCow(TextWriter writer, Cow cow)
		{
			var cycleNumber = ServiceManager.CalendarService.GetCycleNumber(cow.AnimalID);
			var lastBirth = ServiceManager.CalendarService.GetLastEventOfType<BirthEvent>(cow.AnimalID);
			// Throws KeyNotFoundException if the cow's group, or that group's home location, was
			// absent when the writer was built.
			var groupNumber = _locationIdToNumber[_groupIdToLocationId[cow.GroupID]];

			DateTime? birthDate = lastBirth?.Timestamp;
			DateTime? calvingDate = null;
			DateTime? heatDate = null;
			DateTime? insemDate = null;
			DateTime? dryDate = null;
			DateTime? keepOpenDate = null;

			var pregCheckDate = default(DateTime?);
			var pregnancyCheckResult = PregnancyCheckResult.UNKNOWN;

			// Each date keeps the last matching event in enumeration order, so with two calvings
			// the one listed later wins. Event types not matched below are ignored.
			foreach (var calendarEvent in ServiceManager.CalendarService.GetCalendarEvents(cow.AnimalID, true))
			{
				switch (calendarEvent)
				{
					case CalvingEvent _:
						calvingDate = calendarEvent.Timestamp;
						break;

					case InseminationEvent _:
						insemDate = calendarEvent.Timestamp;
						break;

					case DryoffEvent _:
						dryDate = calendarEvent.Timestamp;
						break;

					case HeatEvent _:
						heatDate = calendarEvent.Timestamp;
						break;

					case PregnancyCheckEvent preg:
						pregnancyCheckResult = preg.PregnancyCheckResult;
						pregCheckDate = preg.Timestamp;
						break;

					case KeepOpenEvent _:
						keepOpenDate = calendarEvent.Timestamp;
						break;
				}
			}
			WriteData(writer, cow, groupNumber, birthDate, calvingDate, heatDate, insemDate, dryDate, cycleNumber, pregCheckDate, keepOpenDate, pregnancyCheckResult);
		}

		private static void WriteHeader(TextWriter writer)
		{
			writer.Write("animal_number,");
			writer.Write("obrovan_tag_number,");
			writer.Write("group_number,");
			writer.Write("birth_date,");
			writer.Write("last_calving_date,");
			writer.Write("heat_date,");
			writer.Write("insemination_date,");
			writer.Write("last_dry_off_date,");
			writer.Write("lactation_number,");
			writer.Write("pregnancy_check_state,");
			writer.Write("pregnancy_check_date,");
			writer.Write("second_tag_number,");
			writer.Write("life_number,");
			writer.Write("keep_open_date");
			writer.WriteLine();
		}

		private static void WriteData(TextWriter writer, Cow cow, int groupNumber, DateTime? birthDate, DateTime? calvingDate, DateTime? heatDate, DateTime? inseminationDate, DateTime? dryOffDate, int cycleNumber, DateTime? datePregnancyCheck, DateTime? keepOpenDate, PregnancyCheckResult pregnancyCheckResult)
		{
			writer.Write(cow.UserNumber);
			writer.Write(",");
			writer.Write(cow.GetResponder(0));
			writer.Write(",");
			writer.Write(groupNumber);
			writer.Write(",");
			TryWriteDate(writer, birthDate);
			writer.Write(",");
			TryWriteDate(writer, calvingDate);
			writer.Write(",");
			TryWriteDate(writer, heatDate);
			writer.Write(",");
			TryWriteDate(writer, inseminationDate);
			writer.Write(",");
			TryWriteDate(writer, dryOffDate);
			writer.Write(",");
			writer.Write(cycleNumber);
			writer.Write(",");
			// Without a check date, both the state field and the date field stay empty. The lone
			// comma here plus the one after the block make two separators, the same count as
			// "state,date" followed by a comma.
			if (datePregnancyCheck.HasValue)
			{
				writer.Write(PregnancyCheckResultToInt(pregnancyCheckResult));
				writer.Write(",");
				TryWriteDate(writer, datePregnancyCheck);
			}
			else
			{
				writer.Write(",");
			}
			writer.Write(",");
			writer.Write(cow.GetResponder(1));
			writer.Write(",");
			writer.Write(cow.LifeNumber);
			writer.Write(",");
			TryWriteDate(writer, keepOpenDate);
			writer.WriteLine();
		}
		
		/// <summary>
		/// A null date writes nothing, which leaves an empty field between the commas.
		/// </summary>
		private static void TryWriteDate(TextWriter writer, DateTime? date)
		{
			if (date == null)
			{
				return;
			}
			writer.Write(HashDate(date.Value));
		}

		private readonly bool _writeHeader;
		/// <summary>
		/// Maps a group ID to its home location ID; filled once in the constructor.
		/// </summary>
		private readonly Dictionary<int, int> _groupIdToLocationId;
		/// <summary>
		/// Maps a location ID to that location's Number, which is written as group_number.
		/// </summary>
		private readonly Dictionary<int, int> _locationIdToNumber;
	}
}
