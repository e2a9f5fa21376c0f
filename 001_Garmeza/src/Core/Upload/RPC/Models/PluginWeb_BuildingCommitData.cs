/*
 * Pairs a building with its building model file for a commit.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models {
    internal struct PluginWeb_BuildingCommitData {
        public PluginWeb_Building Building;
        public PluginWeb_BuildingModel BuildingModelFile;
    }
}
