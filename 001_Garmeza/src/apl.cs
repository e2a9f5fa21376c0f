/*
 * Holds the data and validation pieces for model upload items and building-model records, plus a
 * text annotation element for drawings. ModelRecord is a plain property bag. ItemValidator2 picks
 * rule groups by the item's strict-mode flag and by whether upload settings are present, and
 * caches its predicate and message delegates in static fields of a nested singleton.
 * PropertyChangeValidator limits string values of two specific property keys. LabelAnnotation
 * stores a label with an anchor, a scale, an alignment and a start and end point, and converts
 * itself to and from a delimited string and an XML element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using FluentValidation;
using FluentValidation.Validators;

/// <summary>
/// Mutable record for a building model inside a folder; every property reads and writes its backing
/// field directly with no checks, so Name and Metadata can stay null.
/// </summary>
internal sealed class ModelRecord
{
    private long buildingModelId;

    private long folderId;

    private string? name;

    private bool modelFile;

    private List<MetadataValue>? metadata;

    public long BuildingModelId
    {
        get
        {
            return buildingModelId;
        }

        set
        {
            buildingModelId = value;
        }
    }

    public long FolderId
    {
        get
        {
            return folderId;
        }

        set
        {
            folderId = value;
        }
    }

    public string? Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public bool ModelFile
    {
        get
        {
            return modelFile;
        }

        set
        {
            modelFile = value;
        }
    }

    public List<MetadataValue>? Metadata
    {
        get
        {
            return metadata;
        }

        set
        {
            metadata = value;
        }
    }
}

internal sealed partial class ItemValidator2 : EntityValidator2<AssetItem>
{
    /// <summary>
    /// Class-level Stop cascade means that once one rule fails, the remaining rules for that item
    /// are skipped. The rule groups added below are guarded independently, so a strict-mode item
    /// also gets one of the last two groups.
    /// </summary>
    public ItemValidator2()
    {
        base.ClassLevelCascadeMode = FluentValidation.CascadeMode.Stop;
        // Each predicate is built once and then stored in a static cache, so later validator
        // instances reuse the same delegate instead of allocating a new one.
        Func<AssetItem, bool> isFlagged = ItemRuleCache.IsFlaggedCache;

        if (isFlagged == null)
        {
            isFlagged = new Func<AssetItem, bool>(ItemRuleCache.Instance.IsFlagged);
            ItemRuleCache.IsFlaggedCache = isFlagged;
        }

        base.When(isFlagged, new Action(AddStrictModeRules));
        // Reads the same null check as ItemRuleCache.IsTezMissing, written here as a lambda.
        Func<AssetItem, bool> isTezMissing = ItemRuleCache.IsTezMissingCache;

        if (isTezMissing == null)
        {
            isTezMissing = (AssetItem item) => item.modelUploadSettings == null;
            ItemRuleCache.IsTezMissingCache = isTezMissing;
        }

        // These two conditions test modelUploadSettings for null and for non-null, so exactly one
        // of the two rule groups applies to any item.
        base.When(isTezMissing, new Action(AddVersionAndCountRules));
        base.When((AssetItem item) => item.modelUploadSettings != null, new Action(AddPlacementRules));
    }

    /// <summary>
    /// Returns the text before the first separator: empty when the text starts with it, and the
    /// whole text when it is absent. For example, with the separator at index 4, it returns the
    /// first four characters.
    /// </summary>
    private static string GetPrefix(string text)
    {
        int index = text.IndexOf(ResourceStrings.LookupString(-337319102), StringComparison.Ordinal);
        if (index == 0)
        {
            return string.Empty;
        }
        if (index == -1)
        {
            return text;
        }
        return text.Substring(0, index);
    }

    /// <summary>
    /// Falls back to a second marker when the first is absent. The result starts at the marker, so
    /// the marker is included, and it is empty when neither marker occurs. Ordinal search avoids
    /// culture-dependent matching.
    /// </summary>
    private static string GetSuffix(string text)
    {
        int index = text.IndexOf(ResourceStrings.LookupString(-337319102), StringComparison.Ordinal);
        if (index < 0)
        {
            index = text.IndexOf(ResourceStrings.LookupString(-337318993), StringComparison.Ordinal);
        }
        return index < 0 ? string.Empty : text.Substring(index);
    }

    /// <summary>
    /// Reports whether the text parses as an XML document. Only XmlException is caught, so any
    /// other exception from parsing still reaches the caller.
    /// </summary>
    private static bool IsValidXml(string text)
    {
        try
        {
            XDocument.Parse(text);
            return true;
        }
        catch (XmlException)
        {
            return false;
        }
    }

    [Serializable]
    private sealed class ItemRuleCache
    {
        public static Func<AssetItem, bool> IsFlaggedCache;

        public static Func<AssetItem, string> DefaultMessageCache;

        public static Func<byte[], bool> MinimumLengthCache;

        public static Func<AssetItem, string> TerLabelCache;

        public static Func<AssetItem, string> TerLengthCache;

        public static Func<AssetItem, bool> HasTetCache;

        public static Func<AssetItem, string> TerNoteCache;

        public static Func<AssetItem, bool> IsTezMissingCache;

        public static Func<AssetItem, bool> HasTeuCache;

        public static Func<AssetItem, string> TerCodeCache;

        public static Func<AssetItem, bool> IsTezMissingAltCache;

        public static Func<AssetItem, string> TerTitleCache;

        public static Func<AssetItem, string> TerSummaryCache;

        public static Func<AssetItem, string> TerDetailCache;

        public static Func<AssetItem, bool> HasTezCache;

        public static Func<AssetItem, string> TerRefCache;

        public static Func<AssetItem, string> TerStatusCache;

        public static Func<AssetItem, string> TerKindCache;

        public static Func<AssetItem, string> TerOwnerCache;

        public static Func<AssetItem, string> TerDateCache;

        public static Func<AssetItem, string> TerPathCache;

        public static Func<AssetItem, bool> HasQwqCache;

        public static Func<AssetItem, string> TerRevisionCache;

        public static Func<AssetItem, string> TerAuthorCache;

        public static Func<AssetItem, string> TerCommentCache;

        public static readonly ItemValidator2.ItemRuleCache Instance = new ItemValidator2.ItemRuleCache();

        internal bool IsFlagged(AssetItem item)
        {
            return item.GetStrictMode();
        }

        internal string GetDefaultMessage(AssetItem item)
        {
            return ResourceStrings.LookupString(-337318006);
        }

        /// <summary>
        /// Strictly greater than 8, so a 9-byte array passes and an 8-byte array fails. A null
        /// array throws.
        /// </summary>
        internal bool HasMinimumLength(byte[] data)
        {
            return data.Length > 8;
        }

        internal string BuildTerLabel(AssetItem item)
        {
            return ResourceStrings.LookupString(-337317919) + item.schemaFileName + ResourceStrings.LookupString(-337317935);
        }

        /// <summary>
        /// Includes the character count of schemaFileContent in the message, so that content must
        /// be non-null when this runs.
        /// </summary>
        internal string FormatTerWithLength(AssetItem item)
        {
            return string.Format(ResourceStrings.LookupString(-337318374), item.schemaFileName, item.schemaFileContent.Length);
        }

        internal bool HasTetValue(AssetItem item)
        {
            return item.pluginDirectory != null;
        }

        internal string BuildTerNote(AssetItem item)
        {
            return ResourceStrings.LookupString(-337317919) + item.schemaFileName + ResourceStrings.LookupString(-337318320);
        }

        internal bool IsTezMissing(AssetItem item)
        {
            return item.modelUploadSettings == null;
        }

        internal bool HasTeuValue(AssetItem item)
        {
            return !string.IsNullOrEmpty(item.schemaFileVersion);
        }

        internal string BuildTerCode(AssetItem item)
        {
            return ResourceStrings.LookupString(-337318226) + item.schemaFileName + ResourceStrings.LookupString(-337318247);
        }

        internal bool IsTezMissingAlt(AssetItem item)
        {
            return item.modelUploadSettings == null;
        }

        internal string FormatTerWithDate(AssetItem item)
        {
            return string.Format(ResourceStrings.LookupString(-337318195), item.schemaFileName, item.typeCompositions);
        }

        internal string FormatTerWithRange(AssetItem item)
        {
            return string.Format(ResourceStrings.LookupString(-337319670), item.schemaFileName, item.typeExtensions);
        }

        internal string FormatTerWithCount(AssetItem item)
        {
            return string.Format(ResourceStrings.LookupString(-337319491), item.schemaFileName, item.typeMain);
        }

        internal bool HasTez(AssetItem item)
        {
            return item.modelUploadSettings != null;
        }

        internal string BuildTerRef(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319479);
        }

        internal string BuildTerStatus(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319895);
        }

        internal string BuildTerKind(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319838);
        }

        internal string BuildTerOwner(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319861);
        }

        internal string BuildTerDate(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319779);
        }

        internal string BuildTerPath(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319689);
        }

        /// <summary>
        /// Reads through modelUploadSettings without a null check, so it relies on being used only
        /// where the settings are already known to be present, as in the non-null branch above.
        /// </summary>
        internal bool HasQwq(AssetItem item)
        {
            return item.modelUploadSettings.GetRatio() != null;
        }

        internal string BuildTerRevision(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319733) + item.schemaFileName + ResourceStrings.LookupString(-337319120);
        }

        internal string BuildTerAuthor(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319163);
        }

        internal string BuildTerComment(AssetItem item)
        {
            return ResourceStrings.LookupString(-337319452) + item.schemaFileName + ResourceStrings.LookupString(-337319067);
        }
    }
}

internal sealed class PropertyChangeValidator : EntityValidator2<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PropertyChanges>
{
    /// <summary>
    /// Every property passes except a string value on one of the two checked keys. That value must
    /// be under 256 characters, so 255 passes and 256 fails, and it must contain no control
    /// character. Non-string values on those keys pass.
    /// </summary>
    private bool IsValidPropertyValue(Calbedex.Plugins.Core.Client.Shared.Models.KeyValueRpc_IdObject property)
    {
        bool isValid = true;
        // Cast to long so that the key compares against both identifiers numerically.
        if ((long)property.Key == PropertiesConfig_Discipline.fixedDefinitionId || (long)property.Key == DisciplinePropertyProvider.PropertyId)
        {
            string? text = property.Value as string;
            if (text != null)
            {
                isValid &= text.Length < 256;
                isValid &= !FileNameHelper.ContainsControlChar(text);
            }
        }

        return isValid;
    }

    [Serializable]
    private sealed class InstanceHolder
    {
        public static readonly PropertyChangeValidator.InstanceHolder Instance = new PropertyChangeValidator.InstanceHolder();
    }
}

/// <summary>
/// A drawing element with its text and placement. Only startPoint and endPoint take part in
/// translation, rotation and layout bounds; anchor and scale change only when the element is
/// rescaled.
/// </summary>
internal sealed class LabelAnnotation : FormElement
{
    public string label;

    public Vector2D anchor;

    public double scale;

    public Alignment textAlignment;

    public Vector3D startPoint;

    public Vector3D endPoint;

    public enum Alignment
    {
        Left,
        Right,
        Center,
        Baseline
    }

    public LabelAnnotation(string text, Vector2D anchorPoint, double labelScale, LabelAnnotation.Alignment alignment, Vector3D start, Vector3D end, int depth)
    {
        label = text;
        anchor = anchorPoint;
        scale = labelScale;
        textAlignment = alignment;
        startPoint = start;
        endPoint = end;
        base.Depth = depth;
    }

    /// <summary>
    /// Joins the fields in the order FromStrings reads them: label, anchor X and Y, scale,
    /// alignment, start X Y Z, end X Y Z. Numbers use the invariant format so that they parse back
    /// the same on any culture.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(new string[]
        {
            ResourceStrings.LookupString(-337312007),
            label,
            ResourceStrings.LookupString(-337367599),
            anchor.X.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337367599),
            anchor.Y.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337367599),
            scale.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337367599),
            textAlignment.ToString(),
            ResourceStrings.LookupString(-337367599),
            startPoint.X.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337327200),
            startPoint.Y.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337327200),
            startPoint.Z.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337367599),
            endPoint.X.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337327200),
            endPoint.Y.ToString(NumberFormats.Invariant),
            ResourceStrings.LookupString(-337327200),
            endPoint.Z.ToString(NumberFormats.Invariant)
        });
    }

    /// <summary>
    /// Shifts only the XY parts of both points; Z and the anchor stay as they are.
    /// </summary>
    public override void AddAssembly(Vector2D offset)
    {
        startPoint.XY = startPoint.XY + offset;
        endPoint.XY = endPoint.XY + offset;
    }

    /// <summary>
    /// Multiplies both points, the anchor and the label scale by the same factor. The anchor takes
    /// a float factor, so very precise factors are rounded for it. Depth is unchanged.
    /// </summary>
    public override void SetScale(double factor)
    {
        startPoint = startPoint * factor;
        endPoint = endPoint * factor;
        anchor = anchor * (float)factor;
        scale = scale * factor;
    }

    /// <summary>
    /// Rotates the XY parts of both points by the given angle around the center; Z is kept.
    /// </summary>
    public override void ScaleAssembly(double angle, Vector2D center)
    {
        startPoint.XY = startPoint.XY.RotatedAround(angle, center);
        endPoint.XY = endPoint.XY.RotatedAround(angle, center);
    }

    /// <summary>
    /// Widens the bounds by the two points' XY positions only; the anchor is not included.
    /// </summary>
    public override void CalculateLayout(BoundingBox2 bounds)
    {
        bounds.Include(startPoint.XY);
        bounds.Include(endPoint.XY);
    }

    /// <summary>
    /// Adds nothing to the point or index lists.
    /// </summary>
    public override void CollectItems(ref List<Vector2D> points, ref List<int> indices, BoundingBox2 bounds)
    {
    }

    /// <summary>
    /// Returns false for every instance, whatever its fields hold.
    /// </summary>
    public override bool IsValid()
    {
        return false;
    }

    /// <summary>
    /// Needs at least 12 entries: parts[1] is the label, parts[2] to parts[11] hold the numbers and
    /// the alignment, and parts[0] is not read. Depth is derived from a hash of the text of the
    /// start point and the end X, masked with a fixed constant, so equal inputs give equal depths.
    /// Enum.Parse is case-sensitive and throws on an unknown alignment name.
    /// </summary>
    public static LabelAnnotation FromStrings(string[] parts)
    {
        int depth = StringHasher.ComputeHash(parts[6] + parts[7] + parts[8] + parts[9]) & 15790320;
        return new LabelAnnotation(parts[1], new Vector2D(double.Parse(parts[2], NumberFormats.Invariant), double.Parse(parts[3], NumberFormats.Invariant)), double.Parse(parts[4], NumberFormats.Invariant), (Alignment)Enum.Parse(typeof(Alignment), parts[5]), new Vector3D(double.Parse(parts[6], NumberFormats.Invariant), double.Parse(parts[7], NumberFormats.Invariant), double.Parse(parts[8], NumberFormats.Invariant)), new Vector3D(double.Parse(parts[9], NumberFormats.Invariant), double.Parse(parts[10], NumberFormats.Invariant), double.Parse(parts[11], NumberFormats.Invariant)), depth);
    }

    /// <summary>
    /// The seventh entry is null when includeOrder is false, and XElement skips null content, so
    /// the order attribute is simply left out. The indent text is passed to the vector formatting
    /// calls.
    /// </summary>
    public override XElement ToXml(bool includeOrder, int indent = 5)
    {
        string indentText = FormElement.BuildIndent(indent);
        return new XElement(ResourceStrings.LookupString(-337310865), new object[7]
        {
            new XAttribute(ResourceStrings.LookupString(-337312019), label),
            new XAttribute(ResourceStrings.LookupString(-337302555), startPoint.ToString2(indentText)),
            new XAttribute(ResourceStrings.LookupString(-337302567), endPoint.ToString2(indentText)),
            new XAttribute(ResourceStrings.LookupString(-337332568), anchor.ToString3(indentText)),
            new XAttribute(ResourceStrings.LookupString(-337312032), scale.ToString(NumberFormats.Invariant)),
            new XAttribute(ResourceStrings.LookupString(-337311904), textAlignment.ToString()),
            includeOrder ? new XAttribute(ResourceStrings.LookupString(-337310663), Order.ToString()) : null
        });
    }

    /// <summary>
    /// Reads back the attributes written by ToXml, but not the order attribute, and the new
    /// instance gets depth 0. A missing attribute throws when its Value is read, and an unknown
    /// alignment name throws from Enum.Parse.
    /// </summary>
    internal static LabelAnnotation FromXElement(XElement element, int depth)
    {
        string text = element.Attribute(ResourceStrings.LookupString(-337312019)).Value;
        Vector2D anchorPoint = Vector2D.Parse(element.Attribute(ResourceStrings.LookupString(-337332568)).Value);
        return new LabelAnnotation(text, anchorPoint, double.Parse(element.Attribute(ResourceStrings.LookupString(-337312032)).Value, NumberFormats.Invariant), (Alignment)Enum.Parse(typeof(Alignment), element.Attribute(ResourceStrings.LookupString(-337311904)).Value), Vector3D.Parse(element.Attribute(ResourceStrings.LookupString(-337302555)).Value), Vector3D.Parse(element.Attribute(ResourceStrings.LookupString(-337302567)).Value), 0);
    }
}

internal sealed class ItemNameValidator : EntityValidator2<WebFileRecord>
{
    [Serializable]
    private sealed class DelegateCache
    {
        public static Func<WebFileRecord, string> LabelTextCache;

        public static Func<WebFileRecord, string> DisplayTextCache;

        public static readonly ItemNameValidator.DelegateCache Instance = new ItemNameValidator.DelegateCache();

        /// <summary>
        /// Builds the message from the record's native GUID, a separator and the shared
        /// validation-failed text. GetDisplayText builds the same string.
        /// </summary>
        internal string GetLabelText(WebFileRecord record)
        {
            return record.GetNativeGuid() + ResourceStrings.LookupString(-337367599) + MessageCatalog.ValidationFailedText.ToDisplayText();
        }

        internal string GetDisplayText(WebFileRecord record)
        {
            return record.GetNativeGuid() + ResourceStrings.LookupString(-337367599) + MessageCatalog.ValidationFailedText.ToDisplayText();
        }
    }

    /// <summary>
    /// Holds the values the rule builders read: isRequired is handed to the title validator, and
    /// source supplies the read-only flag, so source must be set before AddStringRule runs.
    /// </summary>
    private sealed class RuleContext
    {
        public bool isRequired;

        public IFlagsHolder source;

        internal void AddRequiredRule(PolymorphicValidator<WebFileRecord, WebFileRecord> validator)
        {
            validator.Add<WebFileRecord>(new RecordTitleValidator(isRequired));
        }

        /// <summary>
        /// Reads IsReadOnly when the rule is added, so a later change to source does not affect the
        /// rule that was already added.
        /// </summary>
        internal void AddStringRule(PolymorphicValidator<WebFileRecord, string> validator)
        {
            validator.Add<string>(new NonBlankFilter(source.IsReadOnly));
        }
    }
}
