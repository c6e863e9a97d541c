/*
 * Maps an AttentionImpl to and from a flat JSON object with the short keys below, under the type
 * name "AbstractAttentionImpl" and version 4. Both time fields are written as UTC and turned back
 * into local time on reading.
 */
namespace com.obrovan.agri.Serializer.Services.Attention
{
    using com.obrovan.agri.services.attention;
    using com.obrovan.dweb.Contracts.Serializer;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    internal class AttentionImplConverter : BaseJsonConverter<AttentionImpl>
    {
        private const string Aid = "aid";
        private const string JType = "type";
        private const string Date = "date";
        private const string Expire = "expire";
        private const string Checked = "checked";
        private const string ItemId = "item";
        private const string InternalId = "id";

        protected override short Version()
        {
            return 4;
        }

        protected override string Type()
        {
            return "AbstractAttentionImpl";
        }

        /// <summary>
        /// Each of the seven keys is always written, including the internal item id.
        /// </summary>
        protected override void WriteJson(ref JObject o, ref AttentionImpl value, JsonSerializer serializer)
        {
            o.Add(Aid, value.AnimalID);
            o.Add(JType, value.AttentionType);
            // A null Timestamp is written as a JSON null rather than left out.
            o.Add(Date, value.Timestamp?.ToUniversalTime()); // D-web uses UTC
            o.Add(Expire, value.ExpireTimestamp?.ToUniversalTime()); // so does the client
            o.Add(Checked, value.Checked);
            o.Add(ItemId, value.ItemId);
            o.Add(InternalId, value.ID);
        }

        /// <summary>
        /// The version argument is not consulted, so every version is read the same way. Each key
        /// must be present, because data[key] yields null for a missing key and ToObject is then
        /// called on null.
        /// </summary>
        protected override AttentionImpl ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            AttentionImpl attention = new AttentionImpl
            {
                AnimalID = data[Aid].ToObject<int>(),
                AttentionType = data[JType].ToObject<int>(),
                Timestamp = data[Date].ToObject<System.DateTime?>()?.ToLocalTime(), // D-web uses UTC
                ExpireTimestamp = data[Expire].ToObject<System.DateTime?>()?.ToLocalTime(), // so does the client
                Checked = data[Checked].ToObject<bool>(),
                ItemId = data[ItemId].ToObject<int>(),
                ID = data[InternalId].ToObject<int>()
            };
            return attention;
        }
    }
}
