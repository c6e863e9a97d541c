using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using com.obrovan.dweb.Contracts.Serializer;

using com.obrovan.agri.services.calendar.domain;

namespace com.obrovan.agri.Serializer.Calendar.Domain
{
	/// <summary>
    /// Calendar settings serializer.
	/// </summary>
	internal class CalendarSettingsConverter : BaseJsonConverter<CalendarSettings>
	{
		/// The no heat attention days.
		private const string NoHeatAttentionDays = "no_heat_attention_days";
		/// The in heat attention days.
		private const string InHeatAttentionDays = "in_heat_attention_days";
		/// The no insemination attention days.
		private const string NoInseminationAttentionDays = "no_insemination_attention_days";
		/// The pregnancy check attention days.
		private const string PregnancyCheckAttentionDays = "pregnancy_check_attention_days";
		/// The dryoff attention days.
		private const string DryoffAttentionDays = "dryoff_attention_days";
		/// The childbirth attention days.
		private const string ChildbirthAttentionDays = "childbirth_attention_days";
		/// The dryoff days.
		private const string DryoffDays = "dryoff_days";
		/// The gestation days.
		private const string GestationDays = "gestation_days";
		/// The heat cycle days.
		private const string HeatCycleDays = "heat_cycle_days";
		/// The automatic pregnant days.
		private const string AutomaticPregnantDays = "automatic_pregnant_days";
		/// The youngstock vwp days.
		private const string YoungstockVWPDays = "youngstock_vwp_days";
		/// The lactation vwp days.
		private const string LactationVWPDays = "lactating_vwp_days";
		/// The transition period days before calving.
		private const string TransitionPeriodDaysBeforeCalving = "transition_period_days_before_expected_calving";
		/// The transition period days after calving.
		private const string TransitionPeriodDaysAfterCalving = "transition_period_days_after_calving";

		/// <summary>
		/// Check which version the Serialisation is on
		/// </summary>
		/// <returns>The version number</returns>
		protected override short Version()
		{
			return 4;
		}

		/// <summary>
		/// How should we write our object to json
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="value">Value.</param>
		/// <param name="serializer">Serializer.</param>
		protected override void WriteJson(ref JObject o, ref CalendarSettings value,
												JsonSerializer serializer)
		{
			o.Add(NoHeatAttentionDays, value.NoHeatAttentionDays);
			o.Add(InHeatAttentionDays, value.InHeatAttentionDays);
			o.Add(NoInseminationAttentionDays, value.NoInseminationAttentionDays);
			o.Add(PregnancyCheckAttentionDays, value.PregnancyCheckAttentionDays);
			o.Add(DryoffAttentionDays, value.DryoffAttentionDays);
			o.Add(ChildbirthAttentionDays, value.ChildBirthAttentionDays);
			o.Add(DryoffDays, value.DryoffDays);
			o.Add(GestationDays, value.GestationDays);
			o.Add(HeatCycleDays, value.HeatCycleDays);
			o.Add(AutomaticPregnantDays, value.AutomaticPregnantDays);
			o.Add(YoungstockVWPDays, value.YoungstockVWPDays);
			o.Add(LactationVWPDays, value.LactatingVWPDays);
			o.Add(TransitionPeriodDaysBeforeCalving, value.TransitionPeriodDaysBeforeExpectedCalving);
			o.Add(TransitionPeriodDaysAfterCalving, value.TransitionPeriodDaysAfterCalving);
		}

		/// <summary>
		/// How to we read from json to our object.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="version">Version.</param>
		/// <param name="serializer">Serializer.</param>
		protected override CalendarSettings ReadJson(ref JObject data, short version,
															  JsonSerializer serializer)
		{
			var settings = new CalendarSettings {
				NoHeatAttentionDays = data[NoHeatAttentionDays].ToObject<int>(),
				InHeatAttentionDays = data[InHeatAttentionDays].ToObject<int>(),
				NoInseminationAttentionDays = data[NoInseminationAttentionDays].ToObject<int>(),
				PregnancyCheckAttentionDays = data[PregnancyCheckAttentionDays].ToObject<int>(),
				DryoffAttentionDays = data[DryoffAttentionDays].ToObject<int>(),
				ChildBirthAttentionDays = data[ChildbirthAttentionDays].ToObject<int>(),
				DryoffDays = data[DryoffDays].ToObject<int>(),
				GestationDays = data[GestationDays].ToObject<int>(),
				HeatCycleDays = data[HeatCycleDays].ToObject<int>(),
				AutomaticPregnantDays = data[AutomaticPregnantDays].ToObject<int>(),
			};

			if (version >= 3)
			{
				settings.YoungstockVWPDays = data[YoungstockVWPDays].ToObject<int>();
				settings.LactatingVWPDays = data[LactationVWPDays].ToObject<int>();
			}

			if (version >= 4)
			{
				settings.TransitionPeriodDaysBeforeExpectedCalving = data[TransitionPeriodDaysBeforeCalving].ToObject<int>();
				settings.TransitionPeriodDaysAfterCalving = data[TransitionPeriodDaysAfterCalving].ToObject<int>();
			}

			return settings;
		}
	}
}
