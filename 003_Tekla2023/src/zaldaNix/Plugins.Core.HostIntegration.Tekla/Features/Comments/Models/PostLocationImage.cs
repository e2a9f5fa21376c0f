using System.Collections.Generic;

using Calbedex.Api.Objects.Postie;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Comments.Models
{
    public class PostLocationImage
    {
        private List<KeyValueStringString> _metadata;
        private byte[] _data;
        private ImageType _type;
        private string _fileName;
        private string _binaryStoreGuid;

        public List<KeyValueStringString> Metadata
        {
            get { return _metadata; }
            set { _metadata = value; }
        }

        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// What kind of Type does the Image have
        /// </summary>
        public ImageType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// The filename when it is a streamed file
        /// </summary>
        /// <remarks>
        /// Defaults to null
        /// </remarks>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        /// <summary>
        /// The BinaryStore content guid.
        /// </summary>
        /// <remarks>
        /// Defaults to null.
        /// </remarks>
        public string BinaryStoreGuid
        {
            get { return _binaryStoreGuid; }
            set { _binaryStoreGuid = value; }
        }
    }
}
