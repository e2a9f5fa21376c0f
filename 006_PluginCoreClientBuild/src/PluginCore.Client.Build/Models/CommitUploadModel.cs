/*
 * The model part of a CommitUpload call: its file plus three boolean options, mapped by
 * CommitUploadModelMapper.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class CommitUploadModel
    {
        public CommitUploadFile File { get; set; }
        public bool OnlySurroundings { get; set; }
        public bool EnableGridlines { get; set; }
        public bool EnableRooms { get; set; }
    }
}
