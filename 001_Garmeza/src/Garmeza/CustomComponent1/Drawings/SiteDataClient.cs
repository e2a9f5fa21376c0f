/*
 * Wraps a set of remote commands as typed methods, each sending one XML command through the
 * inherited SendCommandXml and, for queries, turning the XML reply into a typed value. Every call
 * starts from BuildRequest, which opens a command builder with the command name and schemaVersion
 * and adds the ownerName and cadProgram fixed at construction. Each method then chains its own
 * arguments onto that builder. Query methods read the reply with the inherited serializer, always
 * passing the same two key strings and Serializer.GetDBNull(), and cast the result to the declared
 * return type. Methods returning void discard the reply.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PririLorExport
{
    internal partial class SiteDataClient : BaseClient
    {
        /// <summary>
        /// Set by the constructor and sent as the first argument of every request built by
        /// BuildRequest.
        /// </summary>
        protected string ownerName;
        protected CADServiceCommandsCADProgramEnum cadProgram;
        /// <summary>
        /// BuildRequest reads this on each call rather than copying it at construction, so a new
        /// value here takes effect for every later request; it starts at 1.
        /// </summary>
        protected int schemaVersion = 1;

        /// <summary>
        /// Passes baseAddress and identifier to the base client together with a fixed false, and
        /// identifier may be left null by callers. Stores ownerName and cadProgram for use by
        /// BuildRequest.
        /// </summary>
        public SiteDataClient(string ownerName, CADServiceCommandsCADProgramEnum cadProgram, string baseAddress, string identifier = null)
            : base(baseAddress, identifier, false)
        {
            this.ownerName = ownerName;
            this.cadProgram = cadProgram;
        }

        /// <summary>
        /// Returns a fresh builder for each command, so arguments from one call never carry into
        /// another. The owner and CAD program arguments always come first, ahead of anything the
        /// caller chains on.
        /// </summary>
        protected BaseClient.CommandBuilder BuildRequest(string command)
        {
            BaseClient.CommandBuilder request = new BaseClient.CommandBuilder(command, schemaVersion);
            request.AddArgumentSimple(Localizer.GetString(-587894901), ownerName);
            request.AddArgument<CADServiceCommandsCADProgramEnum>(Localizer.GetString(-587894896), cadProgram);
            return request;
        }

        /// <summary>
        /// Sends a capture record without reading the reply, so a caller learns nothing back beyond
        /// whatever SendCommandXml itself raises. The enum, date and bounds go through
        /// AddArgument&lt;T&gt;, while the strings and the int use AddArgumentSimple.
        /// </summary>
        public void AddCapture(string captureName, int groupId, string groupName, CaptureElementTypeEnum elementType, DateTime captureDate, AppAABB bounds)
        {
            SendCommandXml(BuildRequest(Localizer.GetString(-587894878))
                .AddArgumentSimple(Localizer.GetString(-587894849), captureName)
                .AddArgumentSimple<int>(Localizer.GetString(-587894835), groupId)
                .AddArgumentSimple(Localizer.GetString(-587894817), groupName)
                .AddArgument<CaptureElementTypeEnum>(Localizer.GetString(-587894798), elementType)
                .AddArgument<DateTime>(Localizer.GetString(-587895293), captureDate)
                .AddArgument<AppAABB>(Localizer.GetString(-587895273), bounds));
        }

        public ViewCaptureGroup GetCaptureGroup(int siteId, string groupName)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895268))
                .AddArgumentSimple<int>(Localizer.GetString(-587895242), siteId)
                .AddArgumentSimple(Localizer.GetString(-587895231), groupName));
            // The cast succeeds only for an object of ViewCaptureGroup type. An object of any
            // other type returned by GetValue raises InvalidCastException here.
            return (ViewCaptureGroup)serializer.GetValue(typeof(ViewCaptureGroup), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Uses the same site argument key as GetCaptureGroup but sends no group name, and reads
        /// the reply as a list.
        /// </summary>
        public List<ViewCaptureGroup> GetCaptureGroups(int siteId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895189))
                .AddArgumentSimple<int>(Localizer.GetString(-587895242), siteId));
            return (List<ViewCaptureGroup>)serializer.GetValue(typeof(List<ViewCaptureGroup>), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Unlike the other site-scoped queries, this one sends the site id under its own argument
        /// key, paired with a building id key that no other method uses.
        /// </summary>
        public List<string> GetGroupNames(int siteId, int buildingId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895162))
                .AddArgumentSimple<int>(Localizer.GetString(-587895138), siteId)
                .AddArgumentSimple<int>(Localizer.GetString(-587895126), buildingId));
            return (List<string>)serializer.GetValue(typeof(List<string>), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// This query and GetBuildingStatus send the building id under one shared key, which
        /// GetDrawingExportSettings, GetLevelMapping and GetSiteRestrictions also use.
        /// </summary>
        public List<ViewBuildingModel> GetBuildingModels(int buildingId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895115))
                .AddArgumentSimple<int>(Localizer.GetString(-587895091), buildingId));
            return (List<ViewBuildingModel>)serializer.GetValue(typeof(List<ViewBuildingModel>), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        public BuildingStatus GetBuildingStatus(int buildingId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895076))
                .AddArgumentSimple<int>(Localizer.GetString(-587895091), buildingId));
            return (BuildingStatus)serializer.GetValue(typeof(BuildingStatus), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// modelId is nullable and goes through AddArgument&lt;int?&gt;, so callers can pass null.
        /// GetLevelMapping uses the same key pair and the same argument order.
        /// </summary>
        public DrawingExportSettings GetDrawingExportSettings(int buildingId, int? modelId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895052))
                .AddArgumentSimple<int>(Localizer.GetString(-587895091), buildingId)
                .AddArgument<int?>(Localizer.GetString(-587895531), modelId));
            return (DrawingExportSettings)serializer.GetValue(typeof(DrawingExportSettings), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Here modelId is a plain int sent with AddArgumentSimple under the same key that
        /// GetDrawingExportSettings uses for its nullable model id, so this command always carries
        /// a model value.
        /// </summary>
        public ExportSettings GetExportSettings(int siteId, string buildingName, string modelName, int modelId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895505))
                .AddArgumentSimple<int>(Localizer.GetString(-587895242), siteId)
                .AddArgumentSimple(Localizer.GetString(-587895481), buildingName)
                .AddArgumentSimple(Localizer.GetString(-587895026), modelName)
                .AddArgumentSimple<int>(Localizer.GetString(-587895531), modelId));
            return (ExportSettings)serializer.GetValue(typeof(ExportSettings), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        public LevelMapping GetLevelMapping(int buildingId, int? modelId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895457))
                .AddArgumentSimple<int>(Localizer.GetString(-587895091), buildingId)
                .AddArgument<int?>(Localizer.GetString(-587895531), modelId));
            return (LevelMapping)serializer.GetValue(typeof(LevelMapping), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Looks a model up by site and an external fragment id string rather than by numeric
        /// building or model ids.
        /// </summary>
        public DrawingModelData GetDrawingModelData(int siteId, string fragmentExternalId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895441))
                .AddArgumentSimple<int>(Localizer.GetString(-587895242), siteId)
                .AddArgumentSimple(Localizer.GetString(-587895419), fragmentExternalId));
            return (DrawingModelData)serializer.GetValue(typeof(DrawingModelData), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        public List<ViewBuilding> GetBuildings(int siteId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895395))
                .AddArgumentSimple<int>(Localizer.GetString(-587895242), siteId));
            return (List<ViewBuilding>)serializer.GetValue(typeof(List<ViewBuilding>), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// siteRightsId is optional, and a null value is passed to AddArgument&lt;int?&gt; like the
        /// other nullable ids.
        /// </summary>
        public SiteRestrictions GetSiteRestrictions(int buildingId, int? siteRightsId)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895370))
                .AddArgumentSimple<int>(Localizer.GetString(-587895091), buildingId)
                .AddArgument<int?>(Localizer.GetString(-587895348), siteRightsId));
            return (SiteRestrictions)serializer.GetValue(typeof(SiteRestrictions), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// This is the only query with no arguments of its own; the request carries just the owner
        /// and CAD program added by BuildRequest.
        /// </summary>
        public List<ViewSite> GetSites()
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895322)));
            return (List<ViewSite>)serializer.GetValue(typeof(List<ViewSite>), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Sends a single string and ignores the reply. SetSecondaryValue has the same shape but
        /// its own command and argument keys.
        /// </summary>
        public void SetPrimaryValue(string value)
        {
            SendCommandXml(BuildRequest(Localizer.GetString(-587895301))
                .AddArgumentSimple(Localizer.GetString(-587895804), value));
        }

        public void SetSecondaryValue(string value)
        {
            SendCommandXml(BuildRequest(Localizer.GetString(-587895790))
                .AddArgumentSimple(Localizer.GetString(-587895769), value));
        }

        /// <summary>
        /// Sends ten arguments in a fixed order: the three lists, then the ids, the surroundings
        /// flag and the five strings. buildingId and modelId use keys of their own here rather than
        /// the ones the query methods share, so copying another method's keys does not match this
        /// command when editing it.
        /// </summary>
        public UploadResult UploadFiles(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> fileIds, int buildingId, int? modelId, bool surroundings, string modelName, string fileName, string externalId, string applicationVersion)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895764))
                .AddArgument<List<LevelInfo>>(Localizer.GetString(-587895745), levels)
                .AddArgument<List<FragmentInfo>>(Localizer.GetString(-587895734), fragments)
                .AddArgument<List<string>>(Localizer.GetString(-587895718), fileIds)
                .AddArgumentSimple<int>(Localizer.GetString(-587895693), buildingId)
                .AddArgument<int?>(Localizer.GetString(-587895678), modelId)
                .AddArgumentSimple<bool>(Localizer.GetString(-587895660), surroundings)
                .AddArgumentSimple(Localizer.GetString(-587895639), modelName)
                .AddArgumentSimple(Localizer.GetString(-587895623), fileName)
                .AddArgumentSimple(Localizer.GetString(-587895598), externalId)
                .AddArgumentSimple(Localizer.GetString(-587895583), applicationVersion));
            return (UploadResult)serializer.GetValue(typeof(UploadResult), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Combines site, building, an optional model, an external id and a model name. modelName
        /// reuses the key that GetExportSettings sends it under.
        /// </summary>
        public BuildingModelSelection GetBuildingModelSelection(int siteId, int buildingId, int? modelId, string externalId, string modelName)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895566))
                .AddArgumentSimple<int>(Localizer.GetString(-587895242), siteId)
                .AddArgumentSimple<int>(Localizer.GetString(-587895091), buildingId)
                .AddArgument<int?>(Localizer.GetString(-587895531), modelId)
                .AddArgumentSimple(Localizer.GetString(-587896043), externalId)
                .AddArgumentSimple(Localizer.GetString(-587895026), modelName));
            return (BuildingModelSelection)serializer.GetValue(typeof(BuildingModelSelection), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Sends only the owner and CAD program arguments from BuildRequest and ignores the reply.
        /// </summary>
        public void ClearCache()
        {
            SendCommandXml(BuildRequest(Localizer.GetString(-587896021)));
        }

        public bool IsEnabled(string feature)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587896008))
                .AddArgumentSimple(Localizer.GetString(-587895982), feature));
            // This is an unboxing cast, so GetValue must return a boxed bool. A null result throws
            // NullReferenceException, and any other type throws InvalidCastException.
            return (bool)serializer.GetValue(typeof(bool), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }

        /// <summary>
        /// Passes the caller's version string unchanged and reads back a ResponseVersionInfo using
        /// the same reply keys as every other query.
        /// </summary>
        public ResponseVersionInfo GetResponseVersionInfo(string version)
        {
            XElement response = SendCommandXml(BuildRequest(Localizer.GetString(-587895962))
                .AddArgumentSimple(Localizer.GetString(-587895937), version));
            return (ResponseVersionInfo)serializer.GetValue(typeof(ResponseVersionInfo), Localizer.GetString(-587895218), Serializer.GetDBNull(), response, Localizer.GetString(-587895206), null);
        }
    }
}
