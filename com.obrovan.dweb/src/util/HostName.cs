/*
 * Wraps a host name fixed at construction; ToString returns the bare name, or null when built with
 * null.
 */
using com.obrovan.dweb.Serializer.Util;
using Newtonsoft.Json;

namespace com.obrovan.dweb.util
{
    [JsonConverter(typeof(HostNameConverter))]
    public class HostName
    {
        public HostName(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
