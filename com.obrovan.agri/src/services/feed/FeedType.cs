/*
 * Describes a feed type as a server data object and uses FeedTypeConverter for JSON. The
 * constructors chain from no arguments to an id of -1, then to number 0, an empty name and color
 * 0, and they always set the unit to grams and the category to concentrate. Equals requires the
 * exact same runtime type and all six properties equal. GetHashCode combines those same six
 * properties.
 */
using com.obrovan.dweb.io;
using com.obrovan.dweb.unit;
using Newtonsoft.Json;
using com.obrovan.agri.Serializer.Services.Feed;

namespace com.obrovan.agri.services.feed {
    [System.Serializable]
    [JsonConverter(typeof(FeedTypeConverter))]
    public class FeedType : AbstractServerDataObject {
        public int FeedTypeID { get; set; }

        public int Number { get; set; }

        public string Name { get; set; }

        public int Color { get; set; }

        public Weight Unit { get; set; }

        public FeedCategory FeedCategory { get; set; }

        /// <summary>
        /// A default FeedType has FeedTypeID -1.
        /// </summary>
        public FeedType() 
                    : this (-1) {
        }

        public FeedType(int id)
                    : this(id, 0, "", 0) {
        }

        public FeedType(int id, int number, string name, int color) {
            this.FeedTypeID = id;
            this.Number = number;
            this.Name = name;
            this.Color = color;
            // Unit and FeedCategory are not constructor parameters; they start at GRAM and
            // CONCENTRATE and can be changed only through the properties.
            this.Unit = Weight.GRAM;
            this.FeedCategory = FeedCategory.CONCENTRATE;
        }
        
        public override bool Equals(object obj) {
            if(obj == null) { 
                return false; 
            }
            if(this == obj) {
                return true; 
            }
            // This exact type check means an instance of a subclass is never equal to a FeedType.
            if(obj.GetType() != typeof(FeedType)) {
                return false; 
            }
            FeedType other = (FeedType) obj;
            return FeedTypeID.Equals(other.FeedTypeID) &&
                   Number.Equals(other.Number) &&
                   Name == other.Name &&
                   Color.Equals(other.Color) &&
                   Unit.Equals (other.Unit) &&
                   FeedCategory == other.FeedCategory;
        }
        
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so the result is the first four hashes XORed
            // with the product of the Unit hash and the FeedCategory hash.
            return FeedTypeID.GetHashCode() ^
                   Number.GetHashCode() ^
                   (Name != null ? Name.GetHashCode() : 0) ^
                   Color.GetHashCode() ^
                   Unit.GetHashCode() * FeedCategory.GetHashCode();
        }
        
        public override string ToString()
        {
            return string.Format("[FeedType: " +
                "FeedTypeID={0}, " +
                "Number={1}, " +
                "Name={2}, " +
                "Color={3}, " +
                "Unit={4}, " +
                "FeedCategory={5}]",
                FeedTypeID, 
                Number,
                Name,
                Color,
                Unit,
                FeedCategory);
        }
    }
}
