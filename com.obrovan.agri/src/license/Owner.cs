/*
 * Holds the licence owner's name and contact details as seven strings, set once in the constructor
 * and read and written as JSON through OwnerConverter.
 */
using com.obrovan.agri.Serializer.License;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.license
{
    /// <summary>The farm the unit's licence is registered to.</summary>
    [JsonConverter(typeof(OwnerConverter))]
    public class Owner : AbstractServerDataObject
    {
        /// <summary>
        /// All seven parameters are strings, so passing two of them in swapped order still compiles
        /// but stores each value in the wrong property.
        /// </summary>
        public Owner(string name, string address, string zipcode, string city, string country, string phone, string email)
        {
            Name = name;
            Address = address;
            Zipcode = zipcode;
            City = city;
            Country = country;
            Phone = phone;
            Email = email;
        }

        public string Name { get; }
        public string Address { get; }
        public string Zipcode { get; }
        public string City { get; }
        public string Country { get; }
        public string Phone { get; }
        public string Email { get; }
    }
}
