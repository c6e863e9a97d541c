/*
 * Converts livestock animals to and from JSON objects for Json.NET. A non-generic converter reads
 * an Animal by matching the stored type name against six known subclasses and deserializing the
 * data as that subclass. The generic AnimalConverter<T> holds the field layout shared by every
 * species: WriteJson emits the common fields, and ReadJson rebuilds them and then reads the fields
 * whose presence depends on the format version. Species converters such as CowConverter only
 * supply ExtendedVersion, which shifts the version number they report.
 */
using System;
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#pragma warning disable 1591
namespace com.obrovan.agri.Serializer.Services.Livestock
{
    class AnimalConverter : BaseJsonConverter<services.livestock.Animal>
    {
        protected override short Version()
        {
            return 1;
        }
        protected override bool CheckObType()
        {
            return false;
        }
        /// <summary>
        /// Writing is only done by the generic species converters below; this one throws for every
        /// call.
        /// </summary>
        protected override void WriteJson(ref JObject o, ref services.livestock.Animal value, JsonSerializer serializer)
        {
            throw new Exception("This should not be possible.");
        }
        protected override services.livestock.Animal ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Compares the type name read from the data with each subclass's short class name;
            // e.g. a tag of "Sheep" equals typeof(Sheep).Name, so the object is read as a Sheep.
            var type = GetJsonObType(data);

            if (type == typeof(services.livestock.Cow).Name)
                return data.ToObject<services.livestock.Cow>();
            if (type == typeof(services.livestock.Goat).Name)
                return data.ToObject<services.livestock.Goat>();
            if (type == typeof(services.livestock.Hog).Name)
                return data.ToObject<services.livestock.Hog>();
            if (type == typeof(services.livestock.Horse).Name)
                return data.ToObject<services.livestock.Horse>();
            if (type == typeof(services.livestock.Pig).Name)
                return data.ToObject<services.livestock.Pig>();
            if (type == typeof(services.livestock.Sheep).Name)
                return data.ToObject<services.livestock.Sheep>();

            // Any other tag, including one naming a type outside these six, fails with
            // NotImplementedException rather than returning null.
            throw new NotImplementedException($"Type {type} is not available for deserialization");
        }
    }

    /// <summary>
    /// Shared JSON layout for every species; T needs a parameterless constructor because ReadJson
    /// creates the animal with new T() before filling it.
    /// </summary>
    abstract class AnimalConverter<T> : BaseJsonConverter<T>
    where T : services.livestock.Animal, new()
    {
        /// <summary>
        /// JSON keys; responder keys are built from the "responder_" prefix plus a 1-based index,
        /// and WriteJson here writes no "uuid" key although ReadVersion10 reads one.
        /// </summary>
        const string Id = "id";
        const string GroupId = "group_id";
        const string FeedgroupId = "feedgroup_id";
        const string Number = "number";
        const string LifeNo = "life_no";        
        const string MaxResponders = "max_responders";
        const string Responder = "responder_";
        const string Condition = "condition";      
        const string LocationId = "location_id";
        const string HomelocationId = "home_location_id";     
        const string LastLocationUpdate = "last_location_update";      
        const string Sex = "sex";
        const string Name = "name";        
        const string SupplyDatetime = "supply_datetime";
        const string DepartureDatetime = "departure_datetime";
        const string Uuid = "uuid";

        protected abstract short ExtendedVersion();

        /// <summary>
        /// Format version is 7 plus the species offset; every species converter in this document
        /// returns 1, giving version 8.
        /// </summary>
        protected override short Version()
        {
            return (short) (7+ExtendedVersion());
        }

        /// <summary>
        /// Writes the shared fields; enums go out as ints, and optional dates go out as UTC, with
        /// null dates left null.
        /// </summary>
        protected override void WriteJson(ref JObject o, ref T value, JsonSerializer serializer)
        {
            o.Add(Id, value.AnimalID);
            o.Add(GroupId, value.GroupID);
            o.Add(FeedgroupId, value.FeedGroup);
            o.Add(Number, value.UserNumber);
            o.Add(LifeNo, value.LifeNumber);
            // The slot count is written alongside the slots so that ReadJson loops over the stored
            // count rather than the reader's own MAX_RESPONDERS.
            o.Add(MaxResponders, services.livestock.Animal.MAX_RESPONDERS);
            for (var r = 0; r < services.livestock.Animal.MAX_RESPONDERS; r++)
            {
                // Slot r is stored under key r+1: with two slots, slot 0 goes to responder_1 and
                // slot 1 to responder_2; an empty slot is written as null.
                o.Add($"{Responder}{r + 1}", value.GetResponder(r)?.ToString());
            }
            o.Add(Condition, (int) value.Condition);
            o.Add(LocationId, value.LocationID);
            o.Add(LastLocationUpdate, value.LastLocationUpdate?.ToUniversalTime());
            o.Add(HomelocationId, value.HomeLocationID);
            o.Add(Sex, (int) value.Sex);
            o.Add(Name, value.Name);
            o.Add(SupplyDatetime, value.SupplyDate?.ToUniversalTime());
            o.Add(DepartureDatetime, value.DepartureDate?.ToUniversalTime());
        }

        /// <summary>
        /// Builds the animal from the required fields first, then applies the version-dependent
        /// readers; a key missing from data gives a null token, and calling ToObject on it throws.
        /// </summary>
        protected override T ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            // Number goes into UserNumberWithoutCheck, not UserNumber, while WriteJson reads
            // UserNumber; stored UTC dates come back converted to local time.
            var animal = new T
            {
                AnimalID = data[Id].ToObject<int>(),
                GroupID = data[GroupId].ToObject<int>(),
                UserNumberWithoutCheck = data[Number].ToObject<int>(),
                LifeNumber = data[LifeNo].ToObject<string>(),
                Condition = data[Condition].ToObject<services.livestock.ConditionScores>(),
                LocationID = data[LocationId].ToObject<int>(),
                LastLocationUpdate = data[LastLocationUpdate].ToObject<DateTime?>()?.ToLocalTime(),
                HomeLocationID = data[HomelocationId].ToObject<int>(),
                Sex = data[Sex].ToObject<services.livestock.Sex>(),
                Name = data[Name].ToObject<string>()
            };
            {
                // Loops over the stored slot count, so the data decides how many responder keys
                // are read and which slot indexes SetResponder receives.
                var max = data[MaxResponders].ToObject<int>();
                for (var r = 0; r < max; r++)
                {
                    var responderString = data[$"{Responder}{r + 1}"].ToObject<string>();
                    // Treats null, empty and the literal text "null" alike as an empty slot,
                    // clearing it with SetResponder(r, null).
                    if (!string.IsNullOrEmpty(responderString) && responderString != "null")
                    {
                        animal.SetResponder(r, new identifier.Responder(responderString));
                    }
                    else
                    {
                        animal.SetResponder(r, null);
                    }
                }
            }

            // Version picks the optional fields: 5 reads the feed group; 6 and 7 add supply and
            // departure dates; 8 and 9 read feed group and dates; 10 adds the uuid. E.g. data at
            // version 8 goes through ReadVersion5, ReadVersion6And7 and ReadVersion8.
            switch (version)
            {
                case 5:
                    ReadPreVersion5(ref animal, ref data, serializer);
                    ReadVersion5(ref animal, ref data, serializer);
                    break;
                case 6:
                case 7:
                    ReadPreVersion5(ref animal, ref data, serializer);
                    ReadVersion5(ref animal, ref data, serializer);
                    ReadVersion6And7(ref animal, ref data, serializer);
                    break;
                case 8:
                case 9:
                    ReadVersion5(ref animal, ref data, serializer);
                    ReadVersion6And7(ref animal, ref data, serializer);
                    ReadVersion8(ref animal, ref data, serializer);
                    break;
                case 10:
                    ReadVersion5(ref animal, ref data, serializer);
                    ReadVersion6And7(ref animal, ref data, serializer);
                    ReadVersion8(ref animal, ref data, serializer);
                    ReadVersion10(ref animal, ref data, serializer);
                    break;
                // Versions below 5 read only the feed group; any other unlisted version, such as
                // 11, reads only the uuid.
                default:
                    if (version < 5)
                        ReadPreVersion5(ref animal, ref data, serializer);
                    else
                        ReadVersion10(ref animal, ref data, serializer);
                    break;
            }
            return animal;
        }

        /// <summary>
        /// Reads the uuid string; reached for version 10 and every version above it.
        /// </summary>
        static void ReadVersion10(ref T animal, ref JObject data, JsonSerializer serializer)
        {
            animal.AnimalUuid = data[Uuid].ToObject<string>();
        }
        /// <summary>
        /// Reads the feed group for versions 8, 9 and 10; it uses the same key as ReadPreVersion5,
        /// and no branch calls both.
        /// </summary>
        static void ReadVersion8(ref T animal, ref JObject data, JsonSerializer serializer)
        {
            animal.FeedGroup = data[FeedgroupId].ToObject<int>();
        }
        /// <summary>
        /// Reads supply and departure dates, kept null when the stored value is null and otherwise
        /// converted to local time; used for versions 6 through 10.
        /// </summary>
        static void ReadVersion6And7(ref T animal,ref JObject data, JsonSerializer serializer)
        {
            animal.SupplyDate = data[SupplyDatetime].ToObject<DateTime?>()?.ToLocalTime();
            animal.DepartureDate = data[DepartureDatetime].ToObject<DateTime?>()?.ToLocalTime();
        }
        
        /// <summary>
        /// Reads nothing; version 5 adds no field beyond what the calls beside it read.
        /// </summary>
        static void ReadVersion5(ref T animal, ref JObject data, JsonSerializer serializer) { }

        /// <summary>
        /// Reads the feed group for versions 5, 6 and 7 and for every version below 5.
        /// </summary>
        static void ReadPreVersion5(ref T animal, ref JObject data, JsonSerializer serializer)
        {
            animal.FeedGroup = data[FeedgroupId].ToObject<int>();
        }
    }

    /// <summary>
    /// Cow layout uses offset 1, so cows are written at version 8.
    /// </summary>
    internal class CowConverter : AnimalConverter<services.livestock.Cow>
    {
        protected override short ExtendedVersion()
        {
            return 1;
        }
    }
}
