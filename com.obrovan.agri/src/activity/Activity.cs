using com.obrovan.agri.Serializer.Activity;
using Newtonsoft.Json;

namespace com.obrovan.agri.activity
{
    /// <summary>
    /// An activity reading of an animal: a Heatdetector, LactivatorActivity or PeriodActivity.
    /// </summary>
    [JsonConverter(typeof(ActivityConverter))]
    public interface Activity
    {
    }
}
