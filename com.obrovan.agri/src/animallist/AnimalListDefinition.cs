using com.obrovan.agri.Serializer.AnimalList;

using com.obrovan.dweb.io;

using Newtonsoft.Json;

namespace com.obrovan.agri.animallist
{
    /// <summary>
    /// This ADO represents an animal list definition object.
    /// </summary>
    [JsonConverter(typeof(AnimalListDefinitionConverter))]
    public class AnimalListDefinition : AbstractServerDataObject
    {
        /// <summary> Animal list number (===ID) to uniquely identify the animal list. </summary>
        public int Number { get; set; }

        /// <summary> User friendly name for the animal list. </summary>
        public string Name { get; set; }

        /// <summary> Attention class/type of the animals. </summary>
        public int AttentionType { get; set; }

        public AnimalListDefinition()
        {
            Number = 0;
            Name = "";
            AttentionType = 0;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }
            if (obj.GetType() != typeof (AnimalListDefinition))
            {
                return false;
            }

            var animalListDef = (AnimalListDefinition) obj;
            return Number == animalListDef.Number &&
                   Name.Equals(animalListDef.Name) && AttentionType == animalListDef.AttentionType;
        }

        public override int GetHashCode()
        {
            return Number.GetHashCode() ^ Name.GetHashCode() ^ AttentionType.GetHashCode();
        }
    }
}
