using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;
namespace Calbedex.Plugins.Core.Comments.Models
{
    public class PostLocationImage
    {
        /// <summary>
        /// Meta data for the image.
        /// </summary>
        public List<KeyValueStringString> Metadata { get; set; }

        public byte[] Data { get; set; }

        /// <summary>
        /// Type of image.
        /// </summary>
        public ImageType Type { get; set; }

        public string FileName { get; set; }
        
        public string BinaryStoreGuid { get; set; }
    }
}
