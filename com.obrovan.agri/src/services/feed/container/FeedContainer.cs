/*
 * A feed container as a server data object, holding an ID, a feed type ID, a name, the current
 * content and a content warning level, with JSON handled by FeedContainerConverter. The
 * parameterless constructor leaves the ints at 0 and the name null. Equals requires the exact same
 * runtime type and all five properties equal, and GetHashCode XORs the same five properties.
 */
using com.obrovan.dweb.io;
using System;
using Newtonsoft.Json;
using com.obrovan.agri.Serializer.Services.Feed.Container;

namespace com.obrovan.agri.services.feed.container {

    [System.Serializable]
    [JsonConverter(typeof(FeedContainerConverter))]
    public class FeedContainer : AbstractServerDataObject {
        
        public FeedContainer() 
                        : base () {
        }
        
        /// <summary>
        /// CurrentContent and ContentWarningLevel are not set here and stay 0.
        /// </summary>
        public FeedContainer (int containerID, String name, int feedTypeID) 
                        : base () {
            this.ID = containerID;
            this.Name = name;
            this.FeedTypeID = feedTypeID;
        }

        public int ID {
            get;
            set;
        }

        public int FeedTypeID {
            get;
            set;
        }

        public String Name {
            get;
            set;
        }

        public int CurrentContent {
            get;
            set;
        }

        public int ContentWarningLevel {
            get;
            set;
        }

        public override bool Equals (object obj) {
            if(obj == null) {
                return false;
            }
            if(this == obj) {
                return true;
            }
            // The exact type check means an instance of a subclass never equals a FeedContainer.
            if(obj.GetType () != typeof(FeedContainer)) {
                return false;
            }
            FeedContainer other = (FeedContainer)obj;
            return ID.Equals (other.ID) &&
                    FeedTypeID.Equals (other.FeedTypeID) &&
                    Name == other.Name &&
                    CurrentContent.Equals (other.CurrentContent) &&
                    ContentWarningLevel.Equals (other.ContentWarningLevel);
        }

        public override int GetHashCode () {
            // An int hashes to its own value, so the XOR ignores order: ID 3 with FeedTypeID 5 and
            // ID 5 with FeedTypeID 3 both give 3^5 = 6 for that part. A null name contributes 0.
            return ID.GetHashCode () ^
                FeedTypeID.GetHashCode () ^
                (Name != null ? Name.GetHashCode() : 0) ^
                CurrentContent.GetHashCode () ^
                ContentWarningLevel.GetHashCode ();
        }

        public override string ToString () {
            return string.Format ("[FeedContainer: " +
                "ID={0}, " +
                "FeedTypeID={1}, " +
                "Name={2}, " +
                "CurrentContent={3}, " +
                "ContentWarningLevel={4}]",
                ID, 
                FeedTypeID,
                Name,
                CurrentContent,
                ContentWarningLevel);
        }
    }
}
