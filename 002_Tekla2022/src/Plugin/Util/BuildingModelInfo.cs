/*
 * Carries a building model's id, folder id, name, model-file flag and metadata entries, with no
 * behavior.
 */
using System.Collections.Generic;

internal sealed class BuildingModelInfo
{
    public long BuildingModelId { get; set; }
    public long FolderId { get; set; }
    public string Name { get; set; }
    public bool ModelFile { get; set; }
    public List<MetadataEntry> Metadata { get; set; }
}
