/*
 * Converts a livestock Group to and from JSON at format version 3, writing its id, herd id,
 * number, type, name and home location.
 */
using com.obrovan.dweb.Contracts.Serializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using com.obrovan.agri.Serializer.Services.Livestock;
#pragma warning disable 1591

namespace com.obrovan.agri.Serializer.Services.Livestock
{
    internal class GroupConverter : BaseJsonConverter<services.livestock.Group>
    {
        const string Groupid = "id";
        const string HerdId = "herd_id";

        const string Number = "number";
        const string GroupType = "type";
        const string Name = "name";
        const string HomeLocationId = "home_location_id";
        protected override short Version()
        {
            return 3;
        }
        protected override void WriteJson(ref JObject o, ref services.livestock.Group value, JsonSerializer serializer)
        {
            o.Add(Groupid, value.GroupID);
            o.Add(HerdId, value.HerdID);
            o.Add(Number, value.UserNumber);
            // TypeOfGroup is written as its int value; GroupType has 0 for feeding and 1 for
            // livestock.
            o.Add(GroupType, (int) value.TypeOfGroup);
            o.Add(Name, value.Name);
            o.Add(HomeLocationId, value.HomeLocationID);
        }
        protected override services.livestock.Group ReadJson(ref JObject data, short version, JsonSerializer serializer)
        {
            var group = new services.livestock.Group();
            // Versions 1 and 2 carry no herd id or type, so those keep the values of a fresh
            // Group; every other version, including 3, reads both keys.
            switch (version)
            {
                case 1:
                case 2:
                    break;
                default:
                    group.HerdID = data[HerdId].ToObject<int>();
                    group.TypeOfGroup = data[GroupType].ToObject<services.livestock.GroupType>();
                    break;                
            }
            // These four keys are read for every version; a missing one makes ToObject throw on
            // the null token.
            group.GroupID = data[Groupid].ToObject<int>();
            group.UserNumber = data[Number].ToObject<int>();
            group.Name = data[Name].ToObject<string>();
            group.HomeLocationID = data[HomeLocationId].ToObject<int>();
            return group;
        }
    }
}
