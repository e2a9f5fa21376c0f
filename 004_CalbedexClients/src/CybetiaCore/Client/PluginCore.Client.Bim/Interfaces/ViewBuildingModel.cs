/*
 * Read-only model view exposing only an ID, unlike the settable Id in IBimBuildingModel.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
  public interface ViewBuildingModel
  {
    int Id { get; }
  }
}
