/*
 * Negative property ids for plugin-defined properties, running consecutively from -998 to -986;
 * DisciplineProperty hard-codes -994, the Discipline value, as its master id.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public enum CustomPropertyId
    {
        IfcModelPropertyConfig = -998, 

        ActiveViewPropertyId = -997,

        BoxFolderPropertyConfig = -996,

        CalbedexLevel = -995,

        Discipline = -994,

        Subdiscipline = -993,

        DrawingNumber = -992,

        FileName = -991,

        FileVersion = -990,

        UploadDate = -989,

        BoxStatus = -988,

        Title = -987,

        CalbedexLevelCreation = -986
    }
}
