/*
 * Data contract for a building, carrying integer building and base IDs, a name, a cache path
 * string and an optional free tag. Each property wraps a private field declared at the bottom of
 * the class, with no checks.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
        [DataContract]
        public class ViewBuilding
        {
            [DataMember]
            public int BuildingID
            {
                get { return _buildingId; }
                set { _buildingId = value; }
            }

            [DataMember]
            public int BaseID
            {
                get { return _baseId; }
                set { _baseId = value; }
            }

            [DataMember]
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            [DataMember]
            public string CachePath
            {
                get { return _cachePath; }
                set { _cachePath = value; }
            }

            /// <summary>
            /// Custom user defined tag
            /// </summary>
            [DataMember(IsRequired = false)]
            public string Tag
            {
                // When incoming data leaves Tag out, it stays null.
                get { return _tag; }
                set { _tag = value; }
            }

            /// <summary>
            /// Declaration order here does not set the order on the wire, because data members
            /// without an Order value are serialized alphabetically by name.
            /// </summary>
            private int _buildingId;
            private int _baseId;
            private string _name;
            private string _cachePath;
            private string _tag;

        }
}
