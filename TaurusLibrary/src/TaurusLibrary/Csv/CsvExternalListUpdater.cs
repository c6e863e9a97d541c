/*
 * Updates one animal list from a file of "letter,number" lines. GetAnimalNumbers groups the
 * numbers by the upper-cased first letter of each line. Process then applies the groups in the
 * order add, replace, remove: a U set is applied after the A additions, and R removals are applied
 * last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TaurusLibrary.Domain;
using com.obrovan.agri.services.livestock;

namespace TaurusLibrary.Csv
{
	/// <summary>
	/// Imports csv animal numbers to update an animallist. Lines must start with a letter for the type followed by a comma and the animal number:
	///
	/// A = Add,R = Remove,U = Update
	///
	/// Example:
	/// A,3
	/// A,15948
	/// </summary>
	public class CsvExternalListUpdater : BaseImporter<StreamReader>
	{
		public CsvExternalListUpdater(IServiceManager serviceManager, ILicenseManager licenseManager, ITaurusState currentState, int listNumber) 
			: base(serviceManager, licenseManager, currentState, State.ExternalList)
		{
			_listNumber = listNumber;
		}
		
		protected override StreamReader OpenFile(string filepath)
		{
			return new StreamReader(filepath);
		}

		public override void Process(StreamReader reader, IEnumerable<Cow> cows)
		{
			// The file is read outside the try, so a read error propagates to the caller instead
			// of being logged.
			var list = GetAnimalNumbers(reader);
			try
			{
				Append(list);
				Replace(list);
				Remove(list);
			}
			catch (Exception e)
			{
				// A failure in any step is logged with the list number and stops the steps after
				// it. Steps that already ran stay applied.
				Logger.Error(e, "Could not update animal with number {0}", _listNumber);
			}
		}
		
		private void Append(Dictionary<char, List<int>> keyToAnimalNumbers)
		{
			if (keyToAnimalNumbers.TryGetValue('A', out var animalNumbers) && animalNumbers.Count > 0)
			{
				ServiceManager.AnimalListService.AddAnimals(_listNumber, animalNumbers);
			}
		}

		private void Replace(Dictionary<char, List<int>> keyToAnimalNumbers)
		{
			if (keyToAnimalNumbers.TryGetValue('U', out var animalNumbers) && animalNumbers.Count > 0)
			{
				ServiceManager.AnimalListService.SetAnimals(_listNumber, animalNumbers);
			}
		}
		
		private void Remove(Dictionary<char, List<int>> keyToAnimalNumbers)
		{
			if (keyToAnimalNumbers.TryGetValue('R', out var animalNumbers) && animalNumbers.Count > 0)
			{
				ServiceManager.AnimalListService.RemoveAnimals(_listNumber, animalNumbers);
			}
		}

		private static Dictionary<char, List<int>> GetAnimalNumbers(StreamReader reader)
		{
			var result = new Dictionary<char, List<int>>();
			while (!reader.EndOfStream)
			{
				var fields = (reader.ReadLine() ?? string.Empty).Split(',');
				// Lines are skipped silently if they have fewer than two fields, an empty first
				// field or a second field that is not an integer. Extra fields are ignored, so
				// "a,3,x" yields key 'A' with number 3.
				if (fields.Length >= 2 && fields[0].Length > 0 && int.TryParse(fields[1], out var number))
				{
					// Letters other than A, U and R are collected but never read by the steps
					// above.
					var key = char.ToUpper(fields[0][0]);
					if (!result.ContainsKey(key))
					{
						result[key] = new List<int>();
					}
					result[key].Add(number);
				}
			}
			return result;
		}

		private readonly int _listNumber;

	}
}
