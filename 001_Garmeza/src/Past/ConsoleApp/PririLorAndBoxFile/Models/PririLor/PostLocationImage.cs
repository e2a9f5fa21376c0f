using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    /// <summary>
    /// An image to be used to as thumbnail or snapshot in the field client when working with the Issue Panel.
    /// </summary>
    /// <remarks>
    /// Image must be uploaded to the server before a BCF instance is allowed to refer to its id.
    /// The image is optional.
    /// </remarks>
    public class PostLocationImage
    {
        /// <summary>
        /// Gets or sets optional meta data tags to be saved with the key/value pairs.
        /// </summary>
        /// <remarks>Maximum limit of key and value 255 / 255</remarks>
        public List<KeyValueStringString> Metadata { get; set; }

        /// <summary>
        /// Gets or sets a value containing the raw image data (e.g. read from a png/jpg/pdf file).
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether data is a png/jpg/pdf/Gif.
        /// </summary>
        public afx Type { get; set; }

        /// <summary>
        /// Gets or sets an optional suggested file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the optional guid to track progress. Progress is written in the Image returned from the POST. The guid should be unique because it is
        /// checked. If the id is not recognized no progress information will be provided.
        /// </summary>
        public string BinaryStoreGuid { get; set; }
    }
}
