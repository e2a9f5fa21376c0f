/*
 * ExportJob is a ProjectGroup that also carries export settings: a kind, a destination, the output
 * features, several on/off switches, a title and a file name. It is built either from an existing
 * group or from a plugin item. LoadFromRequest or LoadFromSource then fills the settings from a
 * plugin item or an ExportRecord, and both make sure Items is not null. RequiresUpload and
 * RequiresPreview read the flags in Items. QueryExtensions adds filters and projections to
 * IQueryable and IEnumerable sources that apply only when a condition holds.
 */
using System;
using System.Collections.Generic;

public sealed class ExportJob : ProjectGroup
{
    private LongId? kind;
    private string destination;
    private List<PluginFeature> outputs;
    private bool isEnabled;
    private string title;
    private bool overwriteExisting;
    private bool keepHistory;
    private string fileName;
    private bool isLocked;

    /// <summary>
    /// Copies the group's identity, revision and description. Items takes the same list reference
    /// as the group, so changes to one list show in the other. Outputs starts with just Upload.
    /// </summary>
    public ExportJob(ProjectGroup group)
    {
        Id = group.Id;
        Name = group.Name;
        Items = group.Items;
        Revision = group.Revision;
        Description = group.Description;
        Outputs = new List<PluginFeature> { PluginFeature.Upload };
    }

    /// <summary>
    /// Id becomes 0 when the item has no linked id. Outputs and Items are not set here, so a later
    /// LoadFromRequest takes the item's features as Outputs unchanged.
    /// </summary>
    public ExportJob(IPluginItem item)
    {
        Name = item.Name;
        Revision = (long)item.GetItemContext();
        Id = item.GetLinkedId() ?? 0;
    }

    public LongId? Kind
    {
        get
        {
            return kind;
        }
        set
        {
            kind = value;
        }
    }

    public string Destination
    {
        get
        {
            return destination;
        }
        set
        {
            destination = value;
        }
    }

    public List<PluginFeature> Outputs
    {
        get
        {
            return outputs;
        }
        set
        {
            outputs = value;
        }
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public bool GetOverwriteExisting()
    {
        return overwriteExisting;
    }

    public void SetOverwriteExisting(bool value)
    {
        overwriteExisting = value;
    }

    public bool GetKeepHistory()
    {
        return keepHistory;
    }

    public void SetKeepHistory(bool value)
    {
        keepHistory = value;
    }

    public string GetFileName()
    {
        return fileName;
    }

    public void SetFileName(string value)
    {
        fileName = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    /// <summary>
    /// The looked-up format string gets Id, Kind, Destination, Name and the file name as arguments
    /// 0 to 4.
    /// </summary>
    public override string ToString()
    {
        return string.Format(ResourceStrings.LookupString(-337352822), Id, Kind, Destination, Name, GetFileName());
    }

    /// <summary>
    /// Overwrites kind, title and the switches from the item and clears Destination to an empty
    /// string. The file name is not touched.
    /// </summary>
    public void LoadFromRequest(IPluginItem item)
    {
        this.Kind = item.GetItemContext();
        this.Destination = string.Empty;
        this.SetTitle(item.GetDescription());
        this.SetOverwriteExisting(item.IsVisible());
        this.SetIsEnabled(item.IsEnabled());
        // Existing outputs keep their order, and the item's features not already present are added
        // once at the end, because Except also drops repeats. For example, [A] merged with [B, A,
        // B] gives [A, B].
        this.Outputs = this.Outputs == null
            ? item.GetPluginFeatures()
            : new List<PluginFeature>(System.Linq.Enumerable.Concat(this.Outputs, System.Linq.Enumerable.Except(item.GetPluginFeatures(), this.Outputs)));

        // An existing Items list is kept as is; only a null one is replaced, and here it gets the
        // Upload flag.
        List<Flag> items = this.Items;
        if (items == null)
        {
            items = new List<Flag>();
            items.Add(Flag.Upload);
        }
        this.Items = items;

        this.SetIsLocked(item.IsSelected());
        this.SetKeepHistory(item.IsLocked());
    }

    /// <summary>
    /// Fills the job from a stored record. Kind is cleared to null, and Outputs is replaced rather
    /// than merged. KeepHistory and the file name keep their values.
    /// </summary>
    public void LoadFromSource(ExportRecord record)
    {
        LongId? kind = null;
        this.Kind = kind;
        this.Destination = record.GetPath();
        this.SetTitle(record.GetCategory());
        this.SetOverwriteExisting(record.GetActive());
        this.SetIsEnabled(record.GetFlagged());
        this.Outputs = new List<PluginFeature> { PluginFeature.Upload };

        // Unlike LoadFromRequest, a missing Items list defaults to the Preview flag here.
        List<Flag> items = this.Items;
        if (items == null)
        {
            items = new List<Flag>();
            items.Add(Flag.Preview);
        }
        this.Items = items;

        this.SetIsLocked(false);
    }

    /// <summary>
    /// Items must not be null, which either Load method ensures. Both the Publish flag and the
    /// Upload flag count as needing an upload.
    /// </summary>
    public bool RequiresUpload()
    {
        if (this.Items.Contains(Flag.Publish))
        {
            return true;
        }
        return this.Items.Contains(Flag.Upload);
    }

    public bool RequiresPreview()
    {
        return this.Items.Contains(Flag.Preview);
    }

    /// <summary>
    /// Stores the caller's list reference itself, so later changes the caller makes to that list
    /// change this job's outputs.
    /// </summary>
    public void ApplyOutputs(List<PluginFeature> outputs, bool overwriteExisting)
    {
        this.Outputs = outputs;
        this.SetOverwriteExisting(overwriteExisting);
    }
}

internal static class QueryExtensions
{
    /// <summary>
    /// Both branches receive the same source, so the caller picks between two whole query shapes
    /// rather than adding a step.
    /// </summary>
    public static System.Linq.IQueryable<U> ConditionalSelect<T, U>(this System.Linq.IQueryable<T> queryable, bool condition, System.Func<System.Linq.IQueryable<T>, System.Linq.IQueryable<U>> query, System.Func<System.Linq.IQueryable<T>, System.Linq.IQueryable<U>> fallback)
    {
        if (condition)
        {
            return query(queryable);
        }
        else
        {
            return fallback(queryable);
        }
    }

    public static System.Linq.IQueryable<T> ConditionalTransform<T>(this System.Linq.IQueryable<T> queryable, bool condition, System.Func<System.Linq.IQueryable<T>, System.Linq.IQueryable<T>> query)
    {
        if (condition)
        {
            return query(queryable);
        }
        else
        {
            return queryable;
        }
    }

    /// <summary>
    /// The filter stays an expression tree, so the query provider translates it along with the rest
    /// of the query.
    /// </summary>
    public static System.Linq.IQueryable<T> WhereIf<T>(this System.Linq.IQueryable<T> queryable, bool condition, System.Linq.Expressions.Expression<Func<T, bool>> filter)
    {

        if (condition)
        {
            return System.Linq.Queryable.Where(queryable, filter);
        }
        else
        {
            return queryable;
        }
    }

    /// <summary>
    /// One of the two filters is always applied; the condition only chooses which.
    /// </summary>
    public static System.Linq.IQueryable<T> WhereEither<T>(this System.Linq.IQueryable<T> queryable, bool condition, System.Linq.Expressions.Expression<Func<T, bool>> thenFilter, System.Linq.Expressions.Expression<Func<T, bool>> elseFilter)
    {

        return System.Linq.Queryable.Where(queryable, condition ? thenFilter : elseFilter);
    }

    /// <summary>
    /// Unlike the other IEnumerable helpers, this overload accepts an IQueryable passed as
    /// IEnumerable, and it then filters in memory.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<T> WhereIf<T>(this System.Collections.Generic.IEnumerable<T> queryable, bool condition, Func<T, bool> filter)
    {
        if (condition)
        {
            return System.Linq.Enumerable.Where(queryable, filter);
        }
        else
        {
            return queryable;
        }
    }

    public static System.Collections.Generic.IEnumerable<T> ConditionalTransform<T>(this System.Collections.Generic.IEnumerable<T> queryable, bool condition, Func<System.Collections.Generic.IEnumerable<T>, System.Collections.Generic.IEnumerable<T>> query)
    {
        // An IQueryable that is statically typed binds to the IQueryable overload. This check
        // therefore only catches queryables passed as plain IEnumerable, which would otherwise run
        // the delegate in memory.
        if (queryable is System.Linq.IQueryable)
        {
            throw new System.Exception(ResourceStrings.LookupString(-337266601));
        }

        if (condition)
        {
            return query(queryable);
        }
        else
        {
            return queryable;
        }
    }

    public static System.Collections.Generic.IEnumerable<U> ConditionalSelect<T, U>(this System.Collections.Generic.IEnumerable<T> queryable, bool condition, Func<System.Collections.Generic.IEnumerable<T>, System.Collections.Generic.IEnumerable<U>> query, Func<System.Collections.Generic.IEnumerable<T>, System.Collections.Generic.IEnumerable<U>> fallback)
    {
        if (queryable is System.Linq.IQueryable)
        {
            throw new System.Exception(ResourceStrings.LookupString(-337266601));
        }

        if (condition)
        {
            return query(queryable);
        }
        else
        {
            return fallback(queryable);
        }
    }
}
