/*
 * Packages an image for posting against a location: raw bytes, a type, a file name, metadata pairs
 * and an optional binary-store key, all held in plain settable fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PluginCore.RPC;
using LocationImageTypeEnum = Calbedex.Plugins.Core.RPC.LocationImageTypeEnum;

namespace PluginCore.JALVERA
{
    public class PostLocationImage
    {
        #region Private Variables
        private List<KeyValueShared> mMetadata;
        /// <summary>
        /// Data returns the stored array itself, not a copy, so a change made through either
        /// reference shows up in the other.
        /// </summary>
        private byte[] mData;
        private LocationImageTypeEnum mType;
        private string mFileName;
        private string mBinaryStoreGuid;
        #endregion
        #region Public Properties
        public List<KeyValueShared> Metadata { get => mMetadata; set => mMetadata = value; }
        public byte[] Data { get => mData; set => mData = value; }
        public LocationImageTypeEnum Type { get => mType; set => mType = value; }
        public string FileName { get => mFileName; set => mFileName = value; }
        [DataMember(IsRequired = false)]
        public string BinaryStoreGuid { get => mBinaryStoreGuid; set => mBinaryStoreGuid = value; }
        #endregion
    }

}
