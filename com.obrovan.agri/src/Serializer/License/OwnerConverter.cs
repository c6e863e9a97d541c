/*
 * Maps an Owner's seven contact strings to and from a JSON object with one key per field, version
 * 1.
 */
using com.obrovan.agri.license;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.agri.Serializer.License
{
    class OwnerConverter : BaseJsonConverter<Owner>
    {
        protected override short Version()
        {
            return 1;
        }

        #region Properties

        private const string Name = "name";
        private const string Address = "address";
        private const string Zipcode = "zipcode";
        private const string City = "city";
        private const string Country = "country";
        private const string Phone = "phone";
        private const string Email = "email";
        #endregion

        #region Reader/writer
        /// <summary>
        /// Null strings are added as JSON null values, so every key is always written and the
        /// reader below finds all seven.
        /// </summary>
        protected override void WriteJson(ref JObject o, ref Owner value, JsonSerializer serializer)
        {
            o.Add(Name, value.Name);
            o.Add(Address, value.Address);
            o.Add(Zipcode, value.Zipcode); 
            o.Add(City, value.City); 
            o.Add(Country, value.Country);
            o.Add(Phone, value.Phone); 
            o.Add(Email, value.Email); 
        }

        /// <summary>
        /// The arguments are passed by position in the same order as the keys above. Since all
        /// seven are strings, the order of the Owner constructor's parameters alone decides which
        /// value goes into which field. Swapping two arguments would still compile.
        /// </summary>
        protected override Owner ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            return new Owner( data[Name].ToObject<string>(), data[Address].ToObject<string>(), data[Zipcode].ToObject<string>(),
                              data[City].ToObject<string>(), data[Country].ToObject<string>(), data[Phone].ToObject<string>(),
                              data[Email].ToObject<string>());
        }
        #endregion
    }
}
