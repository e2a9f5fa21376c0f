/*
 * Converts a BoundedItem into a ModelRecord by copying its name and bounds and mapping each child
 * through ValueMappingExtensions.ToWireValue.
 */
using System;
using Tekla.Structures.Model;

#nullable disable
internal static class ModelExtensions2
{
  internal static ModelRecord ToBuildingModel(this BoundedItem item)
  {
    // A null item gives null, and null children leave Metadata null.
    if (item == null)
      return null;
    return new ModelRecord()
    {
      Name = item.Name,
      BuildingModelId = item.GetLowerBound(),
      FolderId = item.GetUpperBound(),
      Metadata = item.GetChildren()?.ConvertAll<MetadataValue>(new Converter<ProjectRecord2, MetadataValue>(ValueMappingExtensions.ToWireValue)),
      ModelFile = item.GetIsEnabled()
    };
  }
}
