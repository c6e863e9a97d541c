/*
 * Writes a fixed-format record file: fixed opening lines, an optional data request block, an
 * optional separation block and a closing "ZN" line. The separation block lists animals with a
 * heat or health attention, together with an area number for each. Heat attentions count only for
 * cows that are not pregnant and have reached LactatingVWPDays in their cycle.
 * DelProSeparationOptions chooses between the SeparateVms layout and the plain layout, which
 * differ in block header, area width and allowed area range.
 */
using System.Collections.Generic;
using System.IO;
using TaurusLibrary.Domain;
using com.obrovan.agri.services.attention;
using com.obrovan.agri.services.calendar.domain;
using com.obrovan.agri.services.livestock;

namespace TaurusLibrary.IxleRa
{
	/// <summary>
	/// IxleRa DelPro exporter
	/// </summary>
	public class IxleRaWriter : BaseExporter<StreamWriter>
	{
		public IxleRaWriter(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, bool readDelpro, DelProSeparationOptions separationOptions) : base(serviceManager, licenseManager, currentState, State.WriteDeLaval)
		{
			_readDelpro = readDelpro;
			_separationOptions = separationOptions;
		}

		protected override StreamWriter CreateFile(string filepath)
		{
			return new StreamWriter(filepath);
		}

		public override void Process(StreamWriter writer, List<Cow> cows)
		{
			// These record lines are written as they stand and do not depend on the options or on
			// the cows.
			writer.WriteLine("DH99000100900002080");
			writer.WriteLine("VH990001AA_ALPRO");
			if (_readDelpro)
			{
				WriteRequestForData(writer);
			}
			// SeparateVms takes precedence: when both flags are set, only its header is written
			// and the separations appear once.
			if (_separationOptions.SeparateVms)
			{
				WriteVmsSeparationHeader(writer);
				WriteSeparations(writer);
			}
			else if (_separationOptions.Separate)
			{
				WriteSeparationHeader(writer);
				WriteSeparations(writer);
			}
			writer.WriteLine("ZN");
		}

		private static void WriteRequestForData(TextWriter writer)
		{
			writer.WriteLine("CN------NO         RESPONDER  GROUP      BIRTH      CALVING    HEAT       INSEMIN    DRY        LACT       PREGSTATE  PREGCDATE  RESPONDER2");
			writer.WriteLine("CN------IIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINNDIIIIIIIINND");
			writer.WriteLine("RN000000003000010600030393115000300003030003000330800030003508000300034080003003570800030019408000300036020003040580100035114108000300348150");
		}

		private static void WriteVmsSeparationHeader(TextWriter writer)
		{
			writer.WriteLine("CN------NO         GROUP");
			writer.WriteLine("CN------IIIIIIIINNDIIIIIIIINND");
			writer.WriteLine("DN0000000030000106000300003030");
		}

		private static void WriteSeparationHeader(TextWriter writer)
		{
			writer.WriteLine("CN------NO         CUT_AREA");
			writer.WriteLine("CN------IIIIIIIINNDIIIIIIIINND");
			writer.WriteLine("DN0000000030000106000300024020");
		}

		private void WriteSeparations(TextWriter writer)
		{
			// Heat lines come before health lines. An area left null skips that attention type, so
			// if neither area is set and Validate has not filled defaults, nothing is listed.
			if (_separationOptions.HeatArea.HasValue)
			{
				WriteAttentionAsSeparationInformation(writer, AttentionTypes.IN_HEAT, _separationOptions.HeatArea.Value);
			}
			if (_separationOptions.HealthArea.HasValue)
			{
				WriteAttentionAsSeparationInformation(writer, AttentionTypes.HEALTH_ANIMAL_ATTENTION, _separationOptions.HealthArea.Value);
			}
		}

		private void WriteAttentionAsSeparationInformation(TextWriter writer, AttentionTypes attentionType, int area)
		{
			var attentions = ServiceManager.AttentionService.GetAttentions(-1, attentionType);
			foreach (var attention in attentions)
			{
				WriteAttentionAsSeparation(writer, attention, area);
			}
		}
		
		private void WriteAttentionAsSeparation(TextWriter writer, AttentionImpl attention, int area)
		{
			var animal = ServiceManager.LivestockService.GetAnimal(attention.AnimalID);
			if (animal == null)
			{
				return;
			}
			if (attention.AttentionType == (int)AttentionTypes.IN_HEAT)
			{
				var animalStatus = ServiceManager.CalendarService.GetAnimalStatus(attention.AnimalID);
				var cycleDays = ServiceManager.CalendarService.GetCycleDays(attention.AnimalID);
				var settings = ServiceManager.CalendarService.GetCalendarSettings(attention.AnimalID);
				if (animalStatus.ReproductionState != ReproductionState.PREGNANT && cycleDays >= settings.LactatingVWPDays)
				{
					WriteSeparationLine(writer, animal.UserNumber, area);
				}
			}
			else
			{
				// Attentions other than heat are listed without any status check.
				WriteSeparationLine(writer, animal.UserNumber, area);
			}
		}
		
		private void WriteSeparationLine(TextWriter writer, int number, int area)
		{
			// The number is right-aligned to 6 characters and the area to 3 (SeparateVms) or 2.
			// Animal 42 in area 5 gives "VN000000    42 5" in the plain layout. Alignment pads
			// with spaces but never cuts wider values.
			var format = _separationOptions.SeparateVms ? "VN000000{0,6}{1,3}" : "VN000000{0,6}{1,2}";
			writer.WriteLine(format, number, area);
		}

		/// <summary>
		/// The writer keeps a reference to this instance and reads its fields on every Process
		/// call, including defaults that Validate fills in.
		/// </summary>
		public class DelProSeparationOptions
		{
			public bool Separate;
			public bool SeparateVms;
			public int? HeatArea;
			public int? HealthArea;

			public bool DoSeparate => Separate || SeparateVms;

			public bool Validate()
			{
				var isValid = true;
				// SeparateVms areas must lie in 1..199 and plain areas in 0..16. Each out-of-range
				// area is logged before false is returned, rather than stopping at the first one.
				var minArea = SeparateVms ? 1 : 0;
				var maxArea = SeparateVms ? 199 : 16;
				if (HeatArea.HasValue)
				{
					if (HeatArea.Value < minArea || HeatArea.Value > maxArea)
					{
						Logger.Error($"Given heat area {HeatArea} is not between {minArea} and {maxArea}");
						isValid = false;
					}
				}
				if (HealthArea.HasValue)
				{
					if (HealthArea.Value < minArea || HealthArea.Value > maxArea)
					{
						Logger.Error($"Given health area {HealthArea} is not between {minArea} and {maxArea}");
						isValid = false;
					}
				}
				// When neither area is set, defaults are stored in the options and the result
				// stays true. Heat gets the minimum area and health the next one: 1 and 2 with
				// SeparateVms, 0 and 1 otherwise.
				if (!HeatArea.HasValue && !HealthArea.HasValue)
				{
					HeatArea = minArea;
					HealthArea = minArea + 1;
				}
				return isValid;
			}
		}

		private readonly bool _readDelpro;
		private readonly DelProSeparationOptions _separationOptions;
	}
}
