/*
 * Converts drawing entries of a CADClient upload result, aliased as
 * UploadResultDrawingInfoBimEntry, to and from the internal model. The only change is casing: the
 * generated type spells ExternalID and ID, the internal one ExternalId and Id. Null input returns
 * null, which matters because UploadResultMapper passes list elements straight through these
 * methods as ConvertAll delegates.
 */
using UploadResultDrawingInfoBimEntry = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient.UploadResultDrawingInfo;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class UploadResultDrawingInfoMapper
    {
        public static Models.UploadResultDrawingInfo MapToInternal(this UploadResultDrawingInfoBimEntry uploadResultDrawingInfo)
        {
            if (uploadResultDrawingInfo == null)
            {
                return null;
            }

            return new Models.UploadResultDrawingInfo 
            { 
                ExternalId = uploadResultDrawingInfo.ExternalID, 
                Id = uploadResultDrawingInfo.ID, 
            };
        }

        public static UploadResultDrawingInfoBimEntry MapToBimEntry(this Models.UploadResultDrawingInfo uploadResultDrawingInfo)
        {
            if (uploadResultDrawingInfo == null)
            {
                return null;
            }

            return new UploadResultDrawingInfoBimEntry 
            { 
                ExternalID = uploadResultDrawingInfo.ExternalId, 
                ID = uploadResultDrawingInfo.Id,
            };
        }
    }
}
