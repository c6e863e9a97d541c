/*
 * Hog converter with the shared animal layout; offset 1 puts its format version at 8.
 */
using com.obrovan.agri.Serializer.Services.Livestock;
using Newtonsoft.Json;

#pragma warning disable 1591
#pragma warning disable 1573

namespace com.obrovan.agri.Serializer.Services.Livestock
{
    internal class HogConverter : AnimalConverter<services.livestock.Hog>
    {
        protected override short ExtendedVersion()
        {
            return 1;
        }

    }
}
