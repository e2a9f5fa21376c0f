/*
 * Lists drawing categories, numbered in spaced groups.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
  public enum DrawingType
  {
    Drawing,
    FloorPlan,
    CeilingPlan,
    EngineeringPlan,
    AreaPlan,
    Elevation,
    /// <summary>
    /// Numbering restarts at 20 here, so Detail is 21, Sheet is 30 and Document is 40.
    /// </summary>
    Section = 20,
    Detail,
    Sheet = 30,
    Document = 40
  }
}
