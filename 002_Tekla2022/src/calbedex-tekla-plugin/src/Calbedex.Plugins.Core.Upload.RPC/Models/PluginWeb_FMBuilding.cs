/*
 * Turns a ModelInfo into an upload record for a building. From sets MasterId from GetVersion in
 * the initializer, then fills each other field from the Name property or from one getter, casting
 * the total-bytes value to a nullable LongId. BimBuilding is never set there and stays null.
 */
using System;


namespace Calbedex.Plugins.Core.Upload.RPC.Models;

internal class PluginWeb_FMBuilding
{
    public int      MasterId         { get; set; }
    public Nullable<LongId> BimBuildingBaseId { get; set; }
    public string   Name             { get; set; }
    public string?  Location         { get; set; }
    public string?  Estate           { get; set; }
    public string?  Address          { get; set; }
    public PluginWeb_Building? BimBuilding { get; set; }


    public static PluginWeb_FMBuilding From(ModelInfo fmBuilding)
    {
        var result = new PluginWeb_FMBuilding
        {
            MasterId = fmBuilding.GetVersion()
        };

        result.BimBuildingBaseId = (LongId?)fmBuilding.GetTotalBytes();
        result.Name              = fmBuilding.Name;
        result.Location          = fmBuilding.GetId();
        result.Estate            = fmBuilding.GetCode();
        result.Address           = fmBuilding.GetComment();

        return result;
    }
}
