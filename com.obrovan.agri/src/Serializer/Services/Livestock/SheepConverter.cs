/*
 * Sheep converter with the shared animal layout; offset 1 gives format version 8.
 */
using Newtonsoft.Json;

#pragma warning disable 1591
#pragma warning disable 1573

namespace com.obrovan.agri.Serializer.Services.Livestock
{
    internal class SheepConverter : AnimalConverter<services.livestock.Sheep>
    {
        protected override short ExtendedVersion()
        {
            return 1;
        }

    }
}
