/*
 * Maps a ResponderItem to a small JSON object and back, storing the responder as a string and the
 * date in UTC under the key "time".
 */
using System;
using com.obrovan.agri.identifier;
using com.obrovan.agri.services.labels.domain;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.Services.Labels.Domain
{
	class ResponderItemConverter : BaseJsonConverter<ResponderItem>
	{
		const string Id = "id";
		const string Responder = "responder";
		const string Time = "time";
		const string Hidden = "hidden";

		protected override short Version()
		{
			return 3;
		}

		protected override void WriteJson(ref JObject o, ref ResponderItem value, JsonSerializer serializer)
		{
			o.Add(Id, value.Id);
			o.Add(Responder, value.Responder?.ToString());
			o.Add(Time, value.Date?.ToUniversalTime());
			o.Add(Hidden, value.IsHidden);
		}

		protected override ResponderItem ReadJson(ref JObject data, short version, JsonSerializer serializer)
		{
			// A JSON null responder fails the string pattern and gives a null Responder, so null
			// round-trips. The ResponderItem Date setter keeps only whole seconds, so a time of
			// 10:15:30.750 reads back as 10:15:30.
			return new ResponderItem
			{
				Id = data[Id].ToObject<int>(),
				Responder = data[Responder].ToObject<string>() is string responder ? new Responder(responder) : null,
				Date = data[Time].ToObject<DateTime?>()?.ToLocalTime(),
				IsHidden = data[Hidden].ToObject<bool>()
			};
		}
	}
}
