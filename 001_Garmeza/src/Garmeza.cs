/*
 * Holds several loosely related helpers: a generic immutable pair with value equality, plain
 * mutable data holders, a FluentValidation rule set for plugin data, an XML-serialised file node
 * with counts and spacing, and extension methods that refill a scene or map export options onto
 * settings objects. The types do not call one another. BuildProperty is the one with internal
 * links: its interface methods read back its own fields, picking which field to expose from its
 * data kind. MeasureSetting relies on its AddChild check so that its serialisation can cast every
 * child.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Models;
using FluentValidation;

/// <summary>
/// Immutable pair of two values; equality and hashing compare both components with their default
/// equality comparers.
/// </summary>
internal sealed class Pair<TFirst, TSecond> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TFirst first;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TSecond second;

    [System.Diagnostics.DebuggerHidden]
    public Pair(TFirst first, TSecond second) {
        this.first = first;
        this.second = second;
    }

    public TFirst First() {
        return first;
    }

    public TSecond Second() {
        return second;
    }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object obj) {
        Pair<TFirst, TSecond> other = obj as Pair<TFirst, TSecond>;
        // Pair declares no == operator, so this is a reference check. When obj is not a Pair of
        // the same type arguments, other is null and the method falls through to false.
        if (this == other)
            return true;
        if (other != null && EqualityComparer<TFirst>.Default.Equals(first, other.first))
            return EqualityComparer<TSecond>.Default.Equals(second, other.second);
        return false;
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode() {
        // Combines the two component hashes as (seed * m + h1) * m + h2, all unchecked so overflow
        // wraps. A null component hashes to 0 under the default comparer.
        int hash = unchecked(-1133920907 * -1521134295);
        hash = unchecked((hash + EqualityComparer<TFirst>.Default.GetHashCode(first)) * -1521134295);
        return unchecked(hash + EqualityComparer<TSecond>.Default.GetHashCode(second));
    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString() {
        // Null components reach the format as null arguments rather than as their text.
        string firstText = first != null ? first.ToString() : null;
        string secondText = second != null ? second.ToString() : null;
        return string.Format(null, ResourceStrings.LookupString(-337367752), new object[] { firstText, secondText });
    }
}

/// <summary>
/// Mutable record with no checks. Any value, including null or a negative weight, is stored as
/// given.
/// </summary>
public sealed class ItemData {
    private string title;
    private string name;
    private double weight;
    private bool isActive;
    private string code;
    private Layer2 owner;

    public string GetTitle() {
        return title;
    }

    public void SetTitle(string value) {
        title = value;
    }

    public string Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }

    public double GetWeight() {
        return weight;
    }

    public void SetWeight(double value) {
        weight = value;
    }

    public bool GetIsActive() {
        return isActive;
    }

    public void SetIsActive(bool value) {
        isActive = value;
    }

    public string GetCode() {
        return code;
    }

    public void SetCode(string value) {
        code = value;
    }

    public Layer2 GetOwner() {
        return owner;
    }

    public void SetOwner(Layer2 value) {
        owner = value;
    }
}

/// <summary>
/// Each of the first two rules stops at the first failing check, so a null Guid or Name yields one
/// message, not two. Each message appends the other identifier to help locate the record.
/// </summary>
internal sealed class PluginDataValidator : EntityValidator2<Plugin_AbstractData> {

    public PluginDataValidator() {
        RuleFor(data => data.Guid)
            .Cascade(CascadeMode.Stop)
            .NotNull()
            .NotEmpty()
            .WithMessage(data => ResourceStrings.LookupString(-337323532) + (data != null ? data.Name : null));

        RuleFor(data => data.Name)
            .Cascade(CascadeMode.Stop)
            .NotNull()
            .NotEmpty()
            .WithMessage(data => ResourceStrings.LookupString(-337323549) + (data != null ? data.Guid : null));

        // This rule has no cascade setting and runs apart from the rule above. It fails whenever
        // FileNameHelper.ContainsControlChar returns true for the name.
        RuleFor(data => data.Name)
            .Must(name => !FileNameHelper.ContainsControlChar(name))
            .WithMessage(data => MessageCatalog.FromDescription(data.Name).ToDisplayText());
    }
}

/// <summary>
/// Pairs two lists by reference without copying them. The primary list is kept as passed and may be
/// null, while the secondary defaults to a fresh empty list.
/// </summary>
internal sealed class DualListHolder {
    private readonly List<StringTriple> primaryItems;

    private readonly List<StringTriple> secondaryItems;

    public DualListHolder(List<StringTriple> primary, List<StringTriple> secondary = null) {
        primaryItems = primary;
        secondaryItems = secondary ?? new List<StringTriple>();
    }

    public List<StringTriple> GetPrimaryItems() {
        return primaryItems;
    }

    public List<StringTriple> GetSecondaryItems() {
        return secondaryItems;
    }
}

/// <summary>
/// File-backed XML node carrying two counts and a spacing value. The constructor rejects a path
/// with the wrong suffix, either count below 1, or a negative spacing.
/// </summary>
internal sealed class MeasureSetting : FileSource {
    private readonly int firstCount;
    private readonly int secondCount;
    private readonly double distance;

    public MeasureSetting(string path, int first, int second, double spacing) : base(path) {
        if (!path.EndsWith(ResourceStrings.LookupString(-337333871))) {
            throw new ArgumentException(ResourceStrings.LookupString(-337333884));
        }
        if (first < 1) {
            throw new ArgumentException(string.Format(ResourceStrings.LookupString(-337333783), ResourceStrings.LookupString(-337334213), first));
        }
        if (second < 1) {
            throw new ArgumentException(ResourceStrings.LookupString(-337334225));
        }
        // Zero spacing is allowed: 0.0 passes, while -0.1 throws.
        if (spacing < 0.0) {
            throw new ArgumentException(ResourceStrings.LookupString(-337334270));
        }
        firstCount = first;
        secondCount = second;
        distance = spacing;
    }

    public override string GetElementName() {
        return ResourceStrings.LookupString(-337338226);
    }

    /// <summary>
    /// Only RotationBetween children are accepted, and any other node type throws. This is what
    /// lets ToXElement cast every child without failing.
    /// </summary>
    public override void AddChild(ModelNode child) {
        if (!(child is RotationBetween)) {
            throw new global::System.InvalidCastException(string.Format(ResourceStrings.LookupString(-337334184), ResourceStrings.LookupString(-337334093), typeof(RotationBetween), child.GetType().Name));
        }
        base.AddChild(child);
    }

    public override XElement ToXElement() {
        XElement element = base.ToXElement();
        element.SetAttributeValue((XName)ResourceStrings.LookupString(-337338115), firstCount);
        element.SetAttributeValue((XName)ResourceStrings.LookupString(-337338127), secondCount);
        // Uses the invariant culture so the decimal separator in the attribute does not depend on
        // the machine's locale.
        element.SetAttributeValue((XName)ResourceStrings.LookupString(-337338143), distance.ToString(ResourceStrings.LookupString(-337334111), CultureInfo.InvariantCulture));
        // Child elements are appended after the three attributes, in the order GetChildren returns
        // them.
        foreach (RotationBetween child in GetChildren().Cast<RotationBetween>()) {
            element.Add(child.ToXElement());
        }
        return element;
    }
}

internal sealed class IndexResolver {
    /// <summary>
    /// Passes its arguments straight to VertexIndexer.ComputeIndices and returns that array
    /// unchanged.
    /// </summary>
    public static int[] ResolveIndices(List<List<Vector3D>> polygons, ComparisonOp op, MeshSettings settings) {
        return VertexIndexer.ComputeIndices(polygons, op, settings);
    }
}

/// <summary>
/// Mutable property record whose interface methods expose its fields. Each typed value accessor
/// answers only when the data kind matches.
/// </summary>
public sealed class BuildProperty : IProjectEntry, IContextProvider, IRecordStamp {
    private LongId content;

    private PropertyKind dataKind;

    private string text;

    private DateTime? dateValue;

    private BoxPropertyDropdown dropdown;

    private List<string> options;

    private string label;

    private bool isHidden;

    private bool isReadOnly;

    private List<ViewKind> children;

    public LongId GetContent() {
        return content;
    }

    public void SetContent(LongId value) {
        content = value;
    }

    public PropertyKind GetDataKind() {
        return dataKind;
    }

    public void SetDataKind(PropertyKind value) {
        dataKind = value;
    }

    public string GetText() {
        return text;
    }

    public void SetText(string value) {
        text = value;
    }

    public DateTime? GetDateValue() {
        return dateValue;
    }

    public void SetDateValue(DateTime? value) {
        dateValue = value;
    }

    public BoxPropertyDropdown GetDropdown() {
        return dropdown;
    }

    public void SetDropdown(BoxPropertyDropdown value) {
        dropdown = value;
    }

    public List<string> GetOptions() {
        return options;
    }

    public void SetOptions(List<string> value) {
        options = value;
    }

    public string GetLabel() {
        return label;
    }

    public void SetLabel(string value) {
        label = value;
    }

    public bool GetIsHidden() {
        return isHidden;
    }

    public void SetIsHidden(bool value) {
        isHidden = value;
    }

    public bool GetIsReadOnly() {
        return isReadOnly;
    }

    public void SetIsReadOnly(bool value) {
        isReadOnly = value;
    }

    public List<ViewKind> GetChildren() {
        return children;
    }

    public void SetChildren(List<ViewKind> value) {
        children = value;
    }

    public string GetEntryName() {
        return GetLabel();
    }

    public LongId GetContext() {
        return GetContent();
    }

    public string TitleValue() {
	    // For example, a property of kind Date that also has text set returns null here.
	    if (GetDataKind() != PropertyKind.Text) {
            return null;
	    }

	    return GetText();
    }

    public DateTime? ModifiedDateValue() {
        if (GetDataKind() != PropertyKind.Date) {
            return null;
        }
        return GetDateValue();
    }

    public KeyValueStringString OwnerValue() {
        if (GetDataKind() != PropertyKind.List) {
            return null;
        }

        // Returns null when there is no dropdown or no selected entry. Otherwise the entry's key
        // and display value are copied into a new pair.
        BoxPropertyDropdownEntry selectedEntry = GetDropdown()?.SelectedEntry;
        return (selectedEntry != null) ? new KeyValueStringString(selectedEntry.Key, selectedEntry.DisplayValue) : null;
    }

    public List<ViewKind> GetEntryItems() {
        return GetChildren();
    }

    public PropertyKind GetEntryOptions() {
        return GetDataKind();
    }

    public bool IsEntryEnabled() {
        return GetIsHidden();
    }

    public List<KeyValueStringString> GetEntryProperties() {
        // The result is null when the dropdown or its Entries is null. A null entry yields a pair
        // whose key and display value are both null.
        return GetDropdown()?.Entries?.Select((BoxPropertyDropdownEntry entry) => new KeyValueStringString(entry?.Key, entry?.DisplayValue))?.ToList();
    }
}

internal static class ContentExtensions {
    // The drawing file at path: the entities and layers of its first sheet.
    private static List<FormElement> LoadEntities(string path, out List<DrawingLoader.Layer> layers, Dictionary<string, string[]> attributes, bool collectEndpoints) {
        // Only the first document returned is used. An empty result gives null, so both the layers
        // and the entities fall back to new empty lists.
        DrawingLoader.DrawingDocument document = DrawingLoader.LoadDrawing(path, collectEndpoints, false, false, attributes).FirstOrDefault();
        layers = document?.Layers ?? new List<DrawingLoader.Layer>();
        return document?.Entities ?? new List<FormElement>();
    }

    public static void ReplaceContents(this SceneState scene, string source, Dictionary<string, string[]> lookup) {
        // The old lists are emptied in place, so any other holder of those list objects also sees
        // them cleared. The layers are written straight into scene.Connections through the out
        // argument.
        scene.Parts?.Clear();
        scene.Connections?.Clear();
        scene.Parts = LoadEntities(source, out scene.Connections, lookup, false);
        // Reverses the layer order in place after loading.
        scene.Connections.Reverse();
    }

    public static void ReplaceContents(this SceneState scene, List<FormElement> parts, List<DrawingLoader.Layer> connections) {
        scene.Parts?.Clear();
        scene.Connections?.Clear();
        // The given lists are adopted by reference, not copied. Passing in the scene's own current
        // lists would empty them at the Clear calls above before they are assigned back.
        scene.Parts = parts;
        scene.Connections = connections;
        // Reverses the caller's list object itself, and throws if connections is null.
        scene.Connections.Reverse();
    }

    /// <summary>
    /// Copies the template, its dirty flag and the metadata into new viewer settings. The scale is
    /// the same constant whatever the options hold.
    /// </summary>
    internal static ViewerSettings BuildLayout(this ExportOptions options) {
        ViewerSettings settings = new ViewerSettings();
        settings.SetOrigin(options.GetTemplate());
        settings.SetEnabled(options.IsTemplateDirty);
        settings.SetScale(1.16);
        settings.SetLabels(options.GetMetadata());
        return settings;
    }

    /// <summary>
    /// Maps the title, subtitle and header flag onto a new ProjectData. The header flag goes into
    /// IsActive.
    /// </summary>
    internal static ProjectData BuildMetadata(this ExportOptions options) {
        ProjectData data = new ProjectData();
        data.Title = options.GetTitle();
        data.Description = options.GetSubtitle();
        data.IsActive = options.GetIncludeHeader();
        return data;
    }
}
