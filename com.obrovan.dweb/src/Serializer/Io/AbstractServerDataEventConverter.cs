/*
 * Reads polymorphic AbstractServerDataEvent JSON in three steps: it takes a type name from the
 * object, maps it to a concrete class found by reflection, and deserializes into that class.
 * Writing throws. The name-to-type map is static, shared by all instances and guarded by one lock.
 * It grows lazily: each lookup miss rescans the loaded assemblies and adds event classes not yet
 * mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.io;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.Serializer.Io
{
    public class AbstractServerDataEventConverter : BaseJsonConverter<AbstractServerDataEvent>
    {
        private static readonly Object ClassMapLock = new Object();
        /// <summary>
        /// Keyed by simple class name, not full name, so two event classes sharing a name in
        /// different namespaces cannot both be registered.
        /// </summary>
        private static readonly Dictionary<string, Type> ClassMap = new Dictionary<string, Type>();

        protected override short Version()
        {
            // Throws if ever asked, because this converter declares no version of its own.
            throw new NotImplementedException("Not required for this type");
        }

        protected override bool CheckObType()
        {
            return false;
        }

        protected override void WriteJson(ref JObject o, ref AbstractServerDataEvent value, JsonSerializer serializer)
        {
            // Only reading is implemented, so any attempt to serialize through this converter ends
            // here.
            throw new Exception("This should not be possible.");
        }

        protected override AbstractServerDataEvent ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // GetJsonObType supplies the name and GetClass resolves it to a Type. The as cast
            // could give null only for a non-event class, which the scan filter excludes.
            return data.ToObject(GetClass(GetJsonObType(data))) as AbstractServerDataEvent;
        }

        private static Type GetClass(string type)
        {
            lock (ClassMapLock)
            {
                Type result;
                // A hit returns at once. A miss always triggers a full rescan, even for a name
                // that failed before.
                if (ClassMap.TryGetValue(type, out result))
                {
                    return result;
                }

                // Find all AbstractServerDataEvent and put in map
                var matches = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.FullName.StartsWith("Microsoft", StringComparison.InvariantCultureIgnoreCase) &&
                                !a.FullName.StartsWith("System", StringComparison.InvariantCultureIgnoreCase))
                    .SelectMany(LoadableTypes)
                    .Where(t => t != null && t.FullName.StartsWith("com.obrovan") &&
                                typeof(AbstractServerDataEvent).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);

                result = null;
                // The query is lazy, so the scan really runs here, inside the lock, and picks up
                // assemblies loaded since the last scan.
                foreach (var eventType in matches)
                {
                    // The first type seen for a name is kept. A later class with the same simple
                    // name is skipped and can never be returned.
                    if (!ClassMap.ContainsKey(eventType.Name))
                    {
                        ClassMap.Add(eventType.Name, eventType);
                        if (type == eventType.Name)
                        {
                            result = eventType;
                        }
                    }
                }

                // An unknown name, or one that matches no concrete com.obrovan event class, throws
                // rather than returning null.
                if (result == null)
                {
                    throw new NotImplementedException($"Type {type} is not available for deserialization");
                }
                return result;
            }
        }

        /// <summary>
        /// The types of an assembly; where some fail to load, the others (and nulls in their place).
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Each loader failure is printed to the console. The partial array returned keeps
                // nulls for the failed types, which the t != null filter in GetClass drops.
                Console.WriteLine("Failed to load the following types:");
                foreach (var e2 in e.LoaderExceptions)
                {
                    Console.WriteLine($"\t{e2.Message}");
                }
                return e.Types;
            }
        }
    }
}
