/*
 * Reads an animal CSV and hands the parsed rows to a CowInfoProcessor. The processor applies the
 * rows, then removes cows that did not appear in the file and cows it judges invalid. Parse builds
 * the row list and also strips each parsed number from the lookup, so whatever stays in the lookup
 * is the set of cows missing from the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaurusLibrary.Domain;
using com.obrovan.agri.services.livestock;

namespace TaurusLibrary.Csv
{
	/// <summary>
	/// Imports a CSV file into an animal system
	/// </summary>
	public class CsvAnimalReader : BaseImporter<TextReader>
	{
		public CsvAnimalReader(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState state) 
			: base(serviceManager, licenseManager, state, State.ReadCow)
		{
		}

		protected override TextReader OpenFile(string filepath)
		{
			TextReader reader = new StreamReader(filepath);

			// A first line starting with a lowercase 'a', such as the animal_number header that
			// the animal writer emits, is consumed as a header.
			var peek = reader.Peek();
			if (peek > -1 && (char) peek == 'a')
			{
				reader.ReadLine();
			}

			return reader;
		}

		public override void Process(TextReader reader, IEnumerable<Cow> cows)
		{
			// ToDictionary throws if two cows share a UserNumber.
			var numberToCow = cows.ToDictionary(c => c.UserNumber);
			var infos = Parse(reader, numberToCow);

			var processor = new CowInfoProcessor(ServiceManager, LicenseManager, CurrentState);
			processor.ReadCowInformation(infos);
			processor.RemoveCowsNotInFile(numberToCow);
			processor.RemoveInvalidCows();
		}

		public static List<CowInformation> Parse(TextReader reader, Dictionary<int, Cow> cows)
		{
			var result = new List<CowInformation>();
			while (true)
			{
				var line = reader.ReadLine();
				if (line == null)
				{
					break;
				}
				try
				{
					// When FromCsv rejects a line, the line is logged and skipped. Nothing is
					// removed from the dictionary for it.
					var info = CowInformation.FromCsv(line);
					result.Add(info);
					// Dictionary.Remove returns false and does not throw when the file names a
					// number that has no cow.
					cows.Remove(info.UserNumber);
				}
				catch (Exception e)
				{
					Logger.Error(e, "Invalid CSV line {0}", line);
				}
			}
			return result;
		}
	}
}
