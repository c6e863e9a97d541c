/*
 * Holds a feed plan's id, number and name, each fixed at construction, and reads and writes them
 * as JSON through FeedPlanConverter.
 */
using com.obrovan.agri.Serializer.Feeding.Plan;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.feeding.plan
{
    [JsonConverter(typeof(FeedPlanConverter))]
    public class FeedPlan : AbstractServerDataObject
    {
        public FeedPlan(int id, int number, string name)
        {
            Id = id;
            Number = number;
            Name = name;
        }

        public int Id { get; }
        public int Number { get; }
        public string Name { get; }
    }
}
