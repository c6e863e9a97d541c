/*
 * Writes every current attention of four types (in-heat, dry-off, calving and animal health) as
 * CSV rows, instead of looping over the cows the base class supplies. For each attention it looks
 * up the animal. For heat attentions it also asks the calendar service whether the cow is in its
 * insemination period. Each row holds the animal number, the attention's date and time and its
 * type code. Heat rows add an optimum window and an insemination flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TaurusLibrary.Domain;
using com.obrovan.agri.services.attention;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;

namespace TaurusLibrary.Csv
{
	/// <summary>
	/// Exports attention data to CSV 
	/// </summary>
	public class CsvAttentionWriter : BaseExporter<TextWriter>
	{
		public CsvAttentionWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool writeHeader = false) : base(serviceManager, licenseManager, currentState, State.WriteAttention)
		{
			_writeHeader = writeHeader;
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

		/// <summary>
		/// Replaces the per-cow loop, so the cows argument is not used. Rows are grouped by type in
		/// the fixed order below.
		/// </summary>
		public override void Process(TextWriter writer, List<Cow> cows)
		{
			WriteAttentionInformationForType(writer, AttentionTypes.IN_HEAT);
			WriteAttentionInformationForType(writer, AttentionTypes.DRYOFF);
			WriteAttentionInformationForType(writer, AttentionTypes.CALVING);
			WriteAttentionInformationForType(writer, AttentionTypes.HEALTH_ANIMAL_ATTENTION);
		}

		private void WriteAttentionInformationForType(TextWriter writer, AttentionTypes attentionType)
		{
			var attentions = ServiceManager.AttentionService.GetAttentions(-1, attentionType);
			foreach (var attention in attentions)
			{
				WriteAttention(writer, attention);
			}
		}
		
		private void WriteAttention(TextWriter writer, AttentionImpl attention)
		{
			var animal = ServiceManager.LivestockService.GetAnimal(attention.AnimalID);
			// Attentions whose animal is not found, or that have no timestamp, are skipped.
			if (animal == null || attention.Timestamp == null)
			{
				return;
			}
			var optimum = false;
			var insemPeriod = false;

			if (attention.AttentionType == (int)AttentionTypes.IN_HEAT)
			{
				var animalStatus = ServiceManager.CalendarService.GetAnimalStatus(attention.AnimalID);
				var cycleDays = ServiceManager.CalendarService.GetCycleDays(attention.AnimalID);
				var minimumVwpDays = ServiceManager.CalendarService.GetCalendarSettings(attention.AnimalID).LactatingVWPDays;
				optimum = true;
				// The flag needs a non-pregnant cow whose cycle days reach LactatingVWPDays. For
				// example, with a setting of 50, 60 cycle days writes 1 and 40 writes 0.
				insemPeriod = animalStatus.ReproductionState != ReproductionState.PREGNANT && cycleDays >= minimumVwpDays;
			}

			WriteData(writer, animal.UserNumber, attention.Timestamp.Value, attention.AttentionType, optimum, insemPeriod);
		}

		private static void WriteHeader(TextWriter writer)
		{
			writer.Write("animal_number,");
			writer.Write("attention_date,");
			writer.Write("attention_time,");
			writer.Write("attention_type,");
			writer.Write("start_date_optimum,");
			writer.Write("start_time_optimum,");
			writer.Write("end_date_optimum,");
			writer.Write("end_time_optimum,");
			writer.Write("in_insemination_period");
			writer.WriteLine();
		}

		private static void WriteData(TextWriter writer, int number, DateTime timestamp, int attentionType, bool optimum, bool inseminationPeriod)
		{
			writer.Write(number);
			writer.Write(",");
			writer.Write(HashDate(timestamp));
			writer.Write(",");
			writer.Write(HashTime(timestamp));
			writer.Write(",");
			writer.Write(attentionType);
			if (optimum)
			{
				// The optimum window runs from 5 to 17 hours after the attention. An attention at
				// 22:00 gives a window from 03:00 to 15:00 the next day, which is why the begin
				// and end dates are hashed separately.
				var optimumBegin = timestamp + new TimeSpan(5, 0, 0);
				var beginDateHash = HashDate(optimumBegin);
				var beginTimeHash = HashTime(optimumBegin);
				var optimumEnd = timestamp + new TimeSpan(17, 0, 0);
				var endDateHash = HashDate(optimumEnd);
				var endTimeHash = HashTime(optimumEnd);
				writer.Write(",");
				writer.Write(beginDateHash);
				writer.Write(",");
				writer.Write(beginTimeHash);
				writer.Write(",");
				writer.Write(endDateHash);
				writer.Write(",");
				writer.Write(endTimeHash);
				writer.Write(",");
				writer.Write(inseminationPeriod ? "1" : "0");
			}
			else
			{
				// Rows that are not heat rows still get five empty fields, so every row has the
				// header's nine columns.
				writer.Write(",,,,,");
			}
			writer.WriteLine();
		}
		
		private readonly bool _writeHeader;
	}
}
