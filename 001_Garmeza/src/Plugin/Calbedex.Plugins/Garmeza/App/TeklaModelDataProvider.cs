using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calbedex.Plugins.Core.Shared.Models;

namespace App
{
    /// <summary>
    /// The data that the upload window reads from the open Tekla Structures model: one group for the model
    /// file (its guid is the model path), and the model's and project's properties, each by file guid.
    /// </summary>
    internal sealed class TeklaModelDataProvider : IPluginDataProvider
    {
        private readonly Tekla.Structures.Model.Model Model;

        public TeklaModelDataProvider(Tekla.Structures.Model.Model model)
        {
            this.Model = model;
        }

        public string GetName() => this.Model.GetInfo().ModelName;

        /// <summary>The model's drawings: none are read from the model, the model itself is the upload's group.</summary>
        public List<ProjectSection> GetSections() => new List<ProjectSection>();

        public List<ProjectSection> GetSections(List<string> names) => GetSections().Where(section => names.Contains(section.GetTitle())).ToList();

        public List<Layer> GetLayers() => new List<Layer>();

        public List<ReportSection> GetReportSections()
        {
            ReportSection group = new ReportSection();
            group.Name = GetName();
            group.Title = GetName() + ".db1";
            group.Guid = this.Model.GetInfo().ModelPath;
            group.SetLayers(new List<Layer>());
            group.SetPanels(new List<PluginFlags>());
            group.SetNotes(new List<PluginSettings>());
            return new List<ReportSection> { group };
        }

        /// <summary>
        /// The model's base points (and the default one) as the placements the upload offers, in the terms of
        /// TeklaHelpers.BuildBasePointElements: the point's world position, its location in the model (both in metres, Y up)
        /// and its angle; the project base point is the locked one.
        /// </summary>
        public List<PluginPlacement> GetPlacements() => BasePointHelper.GetBasePoints().OfType<Tekla.Structures.Model.BasePoint>().Select(basePoint => new PluginPlacement
        {
            Name = basePoint.Name,
            Guid = basePoint.Guid.ToString(),
            StartAnchor = GeometryExtensions.ToPoint3d(UnitConverter.ToInternalPoint(new Tekla.Structures.Geometry3d.Point(basePoint.NorthSouth, basePoint.Elevation, basePoint.EastWest))),
            EndAnchor = GeometryExtensions.ToPoint3d(UnitConverter.ToInternalPoint(new Tekla.Structures.Geometry3d.Point(basePoint.LocationInModelY, basePoint.LocationInModelZ, basePoint.LocationInModelX))),
            Weight = -basePoint.AngleToNorth,
            IsLocked = basePoint.IsProjectBasePoint
        }).ToList();

        public List<PluginData2> GetPluginData() => new List<PluginData2>();

        public List<PluginFlags> GetPluginFlags() => new List<PluginFlags>();

        public List<string> GetKeys() => GetProperties().Keys.ToList();

        public Dictionary<string, string> GetValues(string section)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (GetProperties().TryGetValue(section, out string value))
            {
                values.Add(this.Model.GetInfo().ModelPath, value);
            }

            return values;
        }

        private Dictionary<string, string> GetProperties()
        {
            Tekla.Structures.Model.ModelInfo info = this.Model.GetInfo();
            Tekla.Structures.Model.ProjectInfo project = this.Model.GetProjectInfo();
            return new Dictionary<string, string>
            {
                { "ModelName", info.ModelName },
                { "ModelPath", info.ModelPath },
                { "ProjectName", project.Name },
                { "ProjectGUID", project.GUID }
            };
        }

        public string GetValue(string section, string key) => GetValues(section).TryGetValue(key, out string value) ? value : null;

        public string GetText(string key) => GetValue(GetName(), key);

        public byte[] GetBytes(string key)
        {
            string text = GetText(key);
            return text == null ? null : Encoding.UTF8.GetBytes(text);
        }

        public Dictionary<Plugin_AbstractData, string> GetDataMap() => GetReportSections().ToDictionary(group => (Plugin_AbstractData)group, group => group.Guid);
    }
}
