/*
 * Pairs an animal id with its production and reproduction states, read and written as JSON through
 * AnimalStatusConverter. Every property can be set after construction.
 */
using com.obrovan.agri.Serializer.Calendar.Domain;
using Newtonsoft.Json;

namespace com.obrovan.agri.services.calendar.domain
{
    [JsonConverter(typeof(AnimalStatusConverter))]
    public class AnimalStatus
    {
        public int AnimalId { get; set; }
        public ProductionState ProductionState { get; set; }
        public ReproductionState ReproductionState { get; set; }
    }
}
