using System.Collections.Generic;

/// <summary>
/// The settings that the constructor of the custom file guid property sets and the overrides give back.
/// </summary>
internal sealed partial class PropertiesConfig_Custom_CalbedexFileGuid
{
    private readonly string lookupKey;

    private readonly LongId definitionId;

    private readonly PropertyKind propertyType;

    private readonly List<ViewKind> assetTypes;

    private readonly int columnWidth;

    private readonly int sortOrder;

    private readonly bool isVisible;

    private readonly bool isFontSubtle;
}
