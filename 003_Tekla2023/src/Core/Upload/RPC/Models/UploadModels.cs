/*
 * Upload models: a building paired with its model file for committing, discipline and
 * subdiscipline choices, and one export preview option.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    // ExportStatus: declared in 001_Garmeza/src/Core/Upload/RPC/Models/ExportStatus.cs (same values)

    internal struct PluginWeb_BuildingCommitData
    {
        public PluginWeb_Building Building;
        public PluginWeb_BuildingModel BuildingModelFile;
    }

    public class PluginWeb_DisciplineSelection
    {
        public string Discipline;
        public string SubDiscipline;
        /// <summary>
        /// Discipline and subdiscipline each carry their own Blank and Constant flags and constant
        /// text, so the two are set independently.
        /// </summary>
        public bool BlankDiscipline;
        public bool BlankSubDiscipline;
        public bool ConstantDiscipline;
        public bool ConstantSubDiscipline;
        public string ConstantValueDiscipline;
        public string ConstantValueSubDiscipline;
    }

    public class PluginWeb_PreviewSelection
    {
        public ExportType Id;
        /// <summary>
        /// Enabled and Selected are separate flags, so an option can be selected while disabled.
        /// </summary>
        public bool IsEnabled;
        public bool Selected;
        public string DisplayText;
    }
}
