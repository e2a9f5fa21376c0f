using System.Collections.Generic;
using System.Xml.Linq;
using PluginCore.RPC;

namespace App.Wizard
{
    /// <summary>
    /// The client of the Calbedex Box (PririLor) service that the export wizard's pages call: the Box settings of a
    /// site, the upload data of the drawings to export and the check of the files before the upload. It speaks the
    /// service's XML commands like the other clients of the program (ChangeSummary.UploadClient); the service's
    /// refusals come as <see cref="RemoteXmlClient.ValidationException2"/>, a call that does not get through as
    /// <see cref="RemoteXmlClient.OperationCanceled"/> or <see cref="RemoteXmlClient.ClientException"/>.
    /// </summary>
    internal sealed class BoxClient : RemoteXmlClient
    {
        private readonly string auth;
        private readonly int projectID;
        private readonly int apiVersion = 1;

        public BoxClient(string auth, int projectID, string serviceUrl)
            : base(serviceUrl, null, false)
        {
            this.auth = auth;
            this.projectID = projectID;
        }

        private RequestDescriptor CreateRequest(string command)
        {
            return new RequestDescriptor(command, apiVersion)
                .AddAttribute("auth", auth)
                .AddAttribute("projectID", projectID)
                .AddSerialized("program", CADProgramEnum.Tekla);
        }

        private T Read<T>(XElement response)
        {
            return (T)Deserializer.ReadValue(typeof(T), "Value", XElementSerializer.GetDbNull(), response, "Response", null);
        }

        /// <summary>The Box settings of the site that the admin site right belongs to (GetSettingsFromSiteRightID).</summary>
        public PririLorSettings GetSettingsFromSiteRightID(int adminSiteRightID, int? buildingModelID)
        {
            return Read<PririLorSettings>(ExecuteRequest(CreateRequest("GetSettingsFromSiteRightID")
                .AddAttribute("adminSiteRightID", adminSiteRightID)
                .AddSerialized("buildingModelID", buildingModelID)));
        }

        /// <summary>The columns, folders and files of the upload of the named drawings (GetUploadData2).</summary>
        public PririLorUploadData GetUploadData2(List<KeyValueStringString> drawingExternalAndName, bool include3DFile, string modelName, int? buildingModelID, int buildingBaseID)
        {
            return Read<PririLorUploadData>(ExecuteRequest(CreateRequest("GetUploadData2")
                .AddSerialized("drawingExtenalAndName", drawingExternalAndName)
                .AddAttribute("include3DFile", include3DFile)
                .AddAttribute("modelName", modelName)
                .AddSerialized("buildingModelID", buildingModelID)
                .AddAttribute("buildingBaseID", buildingBaseID)));
        }

        /// <summary>The service's check of the files to upload and of the drawings to delete (ValidateFiles3).</summary>
        public ValidationResult ValidateFiles3(List<PririLorFile> files, List<string> deletedDrawingExternalIDs, int buildingBaseID, bool skipWarnings)
        {
            return Read<ValidationResult>(ExecuteRequest(CreateRequest("ValidateFiles3")
                .AddSerialized("files", files)
                .AddSerialized("deletedDrawingExternalIDs", deletedDrawingExternalIDs)
                .AddAttribute("buildingBaseID", buildingBaseID)
                .AddAttribute("skipWarnings", skipWarnings)));
        }
    }
}
