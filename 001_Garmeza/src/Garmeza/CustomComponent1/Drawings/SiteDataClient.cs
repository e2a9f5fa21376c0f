using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PririLorExport
{
    internal partial class SiteDataClient : ko
    {
        protected string ownerName;
        protected CADServiceCommandsCADProgramEnum cadProgram;
        protected int schemaVersion = 1;

        public SiteDataClient(string ownerName, CADServiceCommandsCADProgramEnum cadProgram, string baseAddress, string identifier = null)
            : base(baseAddress, identifier, false)
        {
            this.ownerName = ownerName;
            this.cadProgram = cadProgram;
        }

        protected ko.la BuildRequest(string command)
        {
            ko.la request = new ko.la(command, schemaVersion);
            request.ehm(Localizer.GetString(-587894901), ownerName);
            request.ehl<CADServiceCommandsCADProgramEnum>(Localizer.GetString(-587894896), cadProgram);
            return request;
        }

        public void AddCapture(string captureName, int groupId, string groupName, CaptureElementTypeEnum elementType, DateTime captureDate, AppAABB bounds)
        {
            __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587894878))
                .ehm(Localizer.GetString(-587894849), captureName)
                .ehm<int>(Localizer.GetString(-587894835), groupId)
                .ehm(Localizer.GetString(-587894817), groupName)
                .ehl<CaptureElementTypeEnum>(Localizer.GetString(-587894798), elementType)
                .ehl<DateTime>(Localizer.GetString(-587895293), captureDate)
                .ehl<AppAABB>(Localizer.GetString(-587895273), bounds));
        }

        public ViewCaptureGroup GetCaptureGroup(int siteId, string groupName)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895268))
                .ehm<int>(Localizer.GetString(-587895242), siteId)
                .ehm(Localizer.GetString(-587895231), groupName));
            return (ViewCaptureGroup)eec.fce(typeof(ViewCaptureGroup), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public List<ViewCaptureGroup> GetCaptureGroups(int siteId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895189))
                .ehm<int>(Localizer.GetString(-587895242), siteId));
            return (List<ViewCaptureGroup>)eec.fce(typeof(List<ViewCaptureGroup>), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public List<string> GetGroupNames(int siteId, int buildingId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895162))
                .ehm<int>(Localizer.GetString(-587895138), siteId)
                .ehm<int>(Localizer.GetString(-587895126), buildingId));
            return (List<string>)eec.fce(typeof(List<string>), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public List<ViewBuildingModel> GetBuildingModels(int buildingId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895115))
                .ehm<int>(Localizer.GetString(-587895091), buildingId));
            return (List<ViewBuildingModel>)eec.fce(typeof(List<ViewBuildingModel>), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public BuildingStatus GetBuildingStatus(int buildingId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895076))
                .ehm<int>(Localizer.GetString(-587895091), buildingId));
            return (BuildingStatus)eec.fce(typeof(BuildingStatus), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public DrawingExportSettings GetDrawingExportSettings(int buildingId, int? modelId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895052))
                .ehm<int>(Localizer.GetString(-587895091), buildingId)
                .ehl<int?>(Localizer.GetString(-587895531), modelId));
            return (DrawingExportSettings)eec.fce(typeof(DrawingExportSettings), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public ExportSettings GetExportSettings(int siteId, string buildingName, string modelName, int modelId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895505))
                .ehm<int>(Localizer.GetString(-587895242), siteId)
                .ehm(Localizer.GetString(-587895481), buildingName)
                .ehm(Localizer.GetString(-587895026), modelName)
                .ehm<int>(Localizer.GetString(-587895531), modelId));
            return (ExportSettings)eec.fce(typeof(ExportSettings), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public LevelMapping GetLevelMapping(int buildingId, int? modelId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895457))
                .ehm<int>(Localizer.GetString(-587895091), buildingId)
                .ehl<int?>(Localizer.GetString(-587895531), modelId));
            return (LevelMapping)eec.fce(typeof(LevelMapping), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public DrawingModelData GetDrawingModelData(int siteId, string fragmentExternalId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895441))
                .ehm<int>(Localizer.GetString(-587895242), siteId)
                .ehm(Localizer.GetString(-587895419), fragmentExternalId));
            return (DrawingModelData)eec.fce(typeof(DrawingModelData), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public List<ViewBuilding> GetBuildings(int siteId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895395))
                .ehm<int>(Localizer.GetString(-587895242), siteId));
            return (List<ViewBuilding>)eec.fce(typeof(List<ViewBuilding>), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public SiteRestrictions GetSiteRestrictions(int buildingId, int? siteRightsId)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895370))
                .ehm<int>(Localizer.GetString(-587895091), buildingId)
                .ehl<int?>(Localizer.GetString(-587895348), siteRightsId));
            return (SiteRestrictions)eec.fce(typeof(SiteRestrictions), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public List<ViewSite> GetSites()
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895322)));
            return (List<ViewSite>)eec.fce(typeof(List<ViewSite>), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public void SetPrimaryValue(string value)
        {
            __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895301))
                .ehm(Localizer.GetString(-587895804), value));
        }

        public void SetSecondaryValue(string value)
        {
            __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895790))
                .ehm(Localizer.GetString(-587895769), value));
        }

        public UploadResult UploadFiles(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> fileIds, int buildingId, int? modelId, bool surroundings, string modelName, string fileName, string externalId, string applicationVersion)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895764))
                .ehl<List<LevelInfo>>(Localizer.GetString(-587895745), levels)
                .ehl<List<FragmentInfo>>(Localizer.GetString(-587895734), fragments)
                .ehl<List<string>>(Localizer.GetString(-587895718), fileIds)
                .ehm<int>(Localizer.GetString(-587895693), buildingId)
                .ehl<int?>(Localizer.GetString(-587895678), modelId)
                .ehm<bool>(Localizer.GetString(-587895660), surroundings)
                .ehm(Localizer.GetString(-587895639), modelName)
                .ehm(Localizer.GetString(-587895623), fileName)
                .ehm(Localizer.GetString(-587895598), externalId)
                .ehm(Localizer.GetString(-587895583), applicationVersion));
            return (UploadResult)eec.fce(typeof(UploadResult), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public BuildingModelSelection GetBuildingModelSelection(int siteId, int buildingId, int? modelId, string externalId, string modelName)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895566))
                .ehm<int>(Localizer.GetString(-587895242), siteId)
                .ehm<int>(Localizer.GetString(-587895091), buildingId)
                .ehl<int?>(Localizer.GetString(-587895531), modelId)
                .ehm(Localizer.GetString(-587896043), externalId)
                .ehm(Localizer.GetString(-587895026), modelName));
            return (BuildingModelSelection)eec.fce(typeof(BuildingModelSelection), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public void ClearCache()
        {
            __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587896021)));
        }

        public bool IsEnabled(string feature)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587896008))
                .ehm(Localizer.GetString(-587895982), feature));
            return (bool)eec.fce(typeof(bool), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }

        public ResponseVersionInfo GetResponseVersionInfo(string version)
        {
            XElement response = __nd3ad16e5e0313cf76c3a0018(BuildRequest(Localizer.GetString(-587895962))
                .ehm(Localizer.GetString(-587895937), version));
            return (ResponseVersionInfo)eec.fce(typeof(ResponseVersionInfo), Localizer.GetString(-587895218), pm.fbl(), response, Localizer.GetString(-587895206), null);
        }
    }
}
