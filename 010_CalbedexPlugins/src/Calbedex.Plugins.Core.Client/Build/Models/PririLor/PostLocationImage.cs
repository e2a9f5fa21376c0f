/*
 * A public mutable holder for one image: its raw bytes, an ImageType value, a file name, a
 * binary-store GUID string and a list of string key/value metadata pairs, each exposed through a
 * plain get/set property with no validation.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class PostLocationImage
    {
        private List<KeyValueStringString> metadata;
        /// <summary>
        /// The array is stored by reference, not copied, so later writes into the caller's array
        /// show through Data, and an unset Data is null rather than empty.
        /// </summary>
        private byte[] data;
        /// <summary>
        /// Until it is set, Type holds the default value of ImageType.
        /// </summary>
        private ImageType type;
        private string fileName;
        private string binaryStoreGuid;
        public List<KeyValueStringString> Metadata
        {
            get
            {
                return metadata;
            }
            set
            {
                metadata = value;
            }
        }
        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
        public ImageType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }
        public string BinaryStoreGuid
        {
            get
            {
                return binaryStoreGuid;
            }
            set
            {
                binaryStoreGuid = value;
            }
        }
    }
}
