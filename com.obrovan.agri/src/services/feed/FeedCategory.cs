namespace com.obrovan.agri.services.feed
{
    /// <summary>
    /// This enum is the base type for the type of feed
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum FeedCategory
    {
        /// <summary>
        /// Concentrate
        /// </summary>
        CONCENTRATE,

        /// <summary>
        /// Roughage
        /// </summary>
        ROUGHAGE
    }
}
