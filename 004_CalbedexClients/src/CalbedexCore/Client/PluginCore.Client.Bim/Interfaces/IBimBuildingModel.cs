/*
 * Contract for a stored building model with an ID, an optional building link and an upload time.
 */
using System;

namespace Calbedex.Plugins.Core.Client.Bim.Interfaces
{
  public interface IBimBuildingModel
  {
    int Id { get; set; }
    int? BuildingId { get; set; }
    DateTime UploadDate { get; set; }
  }
}
