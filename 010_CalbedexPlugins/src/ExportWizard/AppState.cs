using System.Collections.Generic;
using System.Linq;
using ChangeSummary;
using Tekla.Structures.Model;

namespace ExportWizard
{
    /// <summary>
    /// The options that the pages of the ExportWizard export wizard share (each page holds the same object as Options):
    /// here the members that its base point page ExportPanel reads and writes: the model and the building model of the
    /// export on the CAD service, the basics and drawings to export and the base point to export from.
    /// </summary>
    public sealed class AppState
    {
        /// <summary>The open Tekla model.</summary>
        public Model ModelInfo;

        /// <summary>The address of the CAD service and the user's token on it.</summary>
        public string ServiceUrl;

        public string AccessToken;

        /// <summary>The building and the building model of the export on the CAD service.</summary>
        public int BuildingId;

        public int? ModelId;

        /// <summary>The id of the open model, and that of the model whose basics were uploaded last.</summary>
        public string ModelGuid;

        public string DrawingModelGuid;

        /// <summary>Whether the basic model (grids) and the drawings are exported.</summary>
        public bool GridChecked;

        public bool DrawingChecked;

        public List<Grid> GridElements = new List<Grid>();

        /// <summary>The base point to export from, and its Guid as chosen last.</summary>
        public BasePoint BasePoint;

        public string BasePointGuid;

        /// <summary>Set when a page changed the options since they were saved.</summary>
        public bool Dirty;

        /// <summary>Whether the open model has drawings to export.</summary>
        public bool GetDrawings()
        {
            return BasePointHelper.GetDrawings().Any();
        }

        /// <summary>The client of the CAD service for the user's token.</summary>
        internal UploadClient GetConnector()
        {
            return new UploadClient(AccessToken, UploadClient.CADServiceCommandsCADProgramEnum.Tekla, ServiceUrl);
        }
    }
}
