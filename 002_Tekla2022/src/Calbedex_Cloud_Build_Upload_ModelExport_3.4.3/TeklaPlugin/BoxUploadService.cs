using System.Collections.Generic;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Build.GeneratedClients;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.RPC;
using PageModels = Calbedex.Plugins.Core.RPC;
using Calbedex.Shared.RPC;
using Calbedex.Shared.Xml;
using CalbedexShared.RPC;
using BoxClientModels = Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;

namespace Wizard
{
    // Inside the class the model names are the inherited client models, hence PageModels for the page's ones.
    /// <summary>
    /// The Box client of the upload page of the older export wizard (PopUp): the built BoxService (the Box service
    /// commands of the project, with its retries and error handling), whose upload data and file checks the page reads
    /// as the Calbedex.Plugins.Core.RPC models that the wizard options (DrawingExportJob) hold.
    /// </summary>
    internal sealed class BoxUploadService : BoxService
    {
        public BoxUploadService(string auth, EntityId projectId, string serviceUrl)
            : base(auth, projectId, serviceUrl, BoxClientModels.CADProgramEnum.Tekla)
        {
        }

        /// <summary>The Box files, folders, columns and packages for the drawings (external id, title) and the model.</summary>
        public PageModels.PririLorUploadData GetUploadData(List<PageModels.KeyValueStringString> drawingExternalAndName, bool include3DFile, string modelName, int? buildingModelId, int buildingBaseId)
        {
            XElement response = SendCommandXml(NewCommand("GetUploadData2")
                .AddArgument<List<PageModels.KeyValueStringString>>("drawingExtenalAndName", drawingExternalAndName)
                .AddArgumentSimple<bool>("include3DFile", include3DFile)
                .AddArgumentSimple("modelName", modelName)
                .AddArgument<int?>("buildingModelID", buildingModelId)
                .AddArgumentSimple<int>("buildingBaseID", buildingBaseId));
            return (PageModels.PririLorUploadData)serializer.GetValue(typeof(PageModels.PririLorUploadData), "Value", Serializer.GetDBNull(), response, "Response", (IBinaryHandler)null);
        }

        /// <summary>The service's errors and warnings for the files to upload and the drawings to delete.</summary>
        public BoxClientModels.ValidationResult ValidateFiles(List<PageModels.PririLorFile> files, List<string> deletedDrawingExternalIds, int buildingBaseId, bool skipWarnings)
        {
            XElement response = SendCommandXml(NewCommand("ValidateFiles3")
                .AddArgument<List<PageModels.PririLorFile>>("files", files)
                .AddArgument<List<string>>("deletedDrawingExternalIDs", deletedDrawingExternalIds)
                .AddArgumentSimple<int>("buildingBaseID", buildingBaseId)
                .AddArgumentSimple<bool>("skipWarnings", skipWarnings));
            return (BoxClientModels.ValidationResult)serializer.GetValue(typeof(BoxClientModels.ValidationResult), "Value", Serializer.GetDBNull(), response, "Response", (IBinaryHandler)null);
        }

        /// <summary>An unknown sign-in is its own error (the page asks the user to sign in again); others as BoxService.</summary>
        public override bool HandleServerError(string result, string message, XElement command, string url)
        {
            if (result == "UnknownAuthentication")
            {
                throw new UnknownAuthenticationException(message, command, url);
            }
            return base.HandleServerError(result, message, command, url);
        }
    }
}
