/*
 * Upload exchange models: an export status code, a building paired with its model file, and
 * discipline and subdiscipline choices.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// Values skip 7 to 9, so SUCCESS is 10 and CRITICAL_FAILURE is 11; an integer in the gap casts
    /// to an unnamed status.
    /// </summary>
    public enum ExportStatus
    {
        None = 0,
        FAILED = 1,
        PROCESSING = 2,
        EXPORTING = 3,
        SERVER_REJECTED_AUTHENTICATION = 4,
        CONNECTION_ERROR = 5,
        REFILL_OPTIONS = 6,
        SUCCESS = 10,
        CRITICAL_FAILURE = 11,
    }

    internal struct PluginWeb_BuildingCommitData
    {
        public PluginWeb_Building Building;
        public PluginWeb_BuildingModel BuildingModelFile;
    }

    public class PluginWeb_DisciplineSelection
    {
        public string Discipline;
        public string SubDiscipline;
        public bool BlankDiscipline;
        public bool BlankSubDiscipline;
        public bool ConstantDiscipline;
        public bool ConstantSubDiscipline;
        public string ConstantValueDiscipline;
        public string ConstantValueSubDiscipline;
    }
}
