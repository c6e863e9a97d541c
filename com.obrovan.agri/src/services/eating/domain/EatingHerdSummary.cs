/*
 * Holds one herd's average for a summary date and pairs it with a JSON converter keyed herd_id,
 * summary_date and average. Unlike the group and animal summaries, the date property keeps the
 * value as given, with no trimming to whole seconds. The writer sends the date in UTC and the
 * reader converts it back to local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.agri.services.eating.domain;
using com.obrovan.agri.Serializer.Services.Eating.Domain;

namespace com.obrovan.agri.services.eating.domain
{
	[JsonConverter (typeof (EatingHerdSummaryConverter))]
	public class EatingHerdSummary : AbstractServerDataObject {

		public int HerdId { get; set; }

		/// <summary>
		/// The date is stored as given, so fractions of a second are kept and take part in Equals.
		/// </summary>
		public DateTime? SummaryDate { get; set; }

		public int Average { get; set; }

		public EatingHerdSummary ()
		{
		}

		public EatingHerdSummary (int herdId, DateTime? summaryDate, int average) : this()
		{
			HerdId = herdId;
			SummaryDate = summaryDate;
			Average = average;
		}

		public override bool Equals (object obj)
		{
			if (obj == null) 
			{
				return false;
			}

			if (Object.ReferenceEquals (this, obj)) 
			{
				return true;
			}

			if (obj.GetType () != typeof(EatingHerdSummary)) {
				return false;
			}

			EatingHerdSummary item = (EatingHerdSummary)obj;

			if (HerdId.Equals (item.HerdId)) 
			{
				// Null dates compare as DateTime.MinValue, so a null date and a MinValue date are
				// treated as equal.
				if (SummaryDate.GetValueOrDefault().Equals( item.SummaryDate.GetValueOrDefault())) 
				{
					return Average.Equals (item.Average);
				}
			}

			return false;
		}

		public override int GetHashCode ()
		{
			return HerdId.GetHashCode() ^ SummaryDate.GetHashCode() ^ Average.GetHashCode();
		}

		public override string ToString ()
		{
			return string.Format ("[EatingHerdSummary: HerdId={0}, SummaryDate={1}, Average={2}]", HerdId, SummaryDate, Average);
		}
	}
}

namespace com.obrovan.agri.Serializer.Services.Eating.Domain
{
	internal class EatingHerdSummaryConverter : BaseJsonConverter<EatingHerdSummary>
	{
		private const string HerdId = "herd_id";
		private const string SummaryDate = "summary_date";
		private const string Average = "average";

		protected override short Version()
		{
			return 1;
		}

		protected override void WriteJson(ref JObject o, ref EatingHerdSummary value, Newtonsoft.Json.JsonSerializer serializer)
		{
			o.Add(HerdId, value.HerdId);
			// ToUniversalTime uses the value's Kind: a Utc date stays as is, and a Local or
			// Unspecified one is shifted from local time.
			o.Add(SummaryDate, (value.SummaryDate!=null)?new Nullable<DateTime>(((DateTime)value.SummaryDate).ToUniversalTime()):null);
			o.Add(Average, value.Average);
		}

		protected override EatingHerdSummary ReadJson(ref JObject data, short version, Newtonsoft.Json.JsonSerializer serializer)
		{
			// No version check is made; the same three keys are read whatever version the data
			// carries.
			return new EatingHerdSummary
			{
				HerdId = data[HerdId].ToObject<int>(),
				SummaryDate = (data[SummaryDate].ToObject<DateTime?>()!=null)?new Nullable<DateTime>(data[SummaryDate].ToObject<DateTime?>().GetValueOrDefault().ToLocalTime()):null,
				Average = data[Average].ToObject<int>()
			};
		}
	}
}
