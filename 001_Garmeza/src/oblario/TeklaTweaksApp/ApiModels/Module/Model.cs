/*
 * Holds per-model upload settings and wraps a plugin data provider so that callers get lists
 * instead of nulls. ModelUploadSettings only stores values, some behind properties and some behind
 * Get/Set method pairs, and it checks none of them. DataGateway forwards each read to the provider
 * it was built with. GetValidSections also runs every section through ValidatorRegistry2 and
 * splits the sections into those that pass and the failures of those that don't.
 */
using System;
using System.Collections.Generic;
using FluentValidation.Results;

/// <summary>
/// Every member is a plain store: setters accept any value, including null strings and null levels,
/// and getters return that value unchanged.
/// </summary>
public sealed class ModelUploadSettings
{
    private string title;
    private string description;
    private string note;
    private string name;
    private bool enabled;
    private double? weight;
    private Vector3D? primaryLevel;
    private Vector3D? secondaryLevel;
    private Vector3D? tertiaryLevel;
    private string code;
    private string remark;

    private PlanType context;
    private double? ratio;

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string Description
    {
        get => this.description;
        set => this.description = value;
    }

    public string Note
    {
        get => this.note;
        set => this.note = value;
    }

    public string Name
    {
        get => name;
        set => name = value;
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public double? GetWeight()
    {
        return this.weight;
    }

    public void SetWeight(double? value)
    {
        this.weight = value;
    }

    public Vector3D? PrimaryLevel
    {
        get => this.primaryLevel;
        set => this.primaryLevel = value;
    }

    public Vector3D? SecondaryLevel
    {
        get => this.secondaryLevel;
        set => this.secondaryLevel = value;
    }

    public Vector3D? TertiaryLevel
    {
        get => this.tertiaryLevel;
        set => this.tertiaryLevel = value;
    }

    public string Code
    {
        get => this.code;
        set => this.code = value;
    }

    public string GetRemark()
    {
        return this.remark;
    }

    public void SetRemark(string value)
    {
        this.remark = value;
    }

    public PlanType GetContext()
    {
        return this.context;
    }

    public void SetContext(PlanType value)
    {
        this.context = value;
    }

    public double? GetRatio()
    {
        return this.ratio;
    }

    public void SetRatio(double? value)
    {
        this.ratio = value;
    }
}

public sealed class DataGateway
{
    /// <summary>
    /// Set once in the constructor and used by every method, so each read goes to the same provider
    /// instance.
    /// </summary>
    private readonly IPluginDataProvider provider;

    public DataGateway(IPluginDataProvider provider)
    {
        this.provider = provider;
    }

    public IPluginDataProvider GetGateway()
    {
        return this.provider;
    }

    public string ResolveValue()
    {
        return this.provider.GetName();
    }

    // What ImportResult.Create reads from the plugin's data: the sections that pass their validation (the others
    // come back with their failures), the report sections, the placements, the flags (warnings), the data links
    // and the layers (rows).

    public List<ProjectSection> GetValidSections(out List<Tuple<ValidationFailure, ProjectSection>> failures)
    {
        // The out list is created before any work, so callers get an empty list, not null, even
        // when there are no sections.
        failures = new List<Tuple<ValidationFailure, ProjectSection>>();
        List<ProjectSection> valid = new List<ProjectSection>();
        ValidatorRegistry2 validator = new ValidatorRegistry2();
        // A null section list from the provider is treated as empty, so the method then returns
        // two empty lists.
        foreach (ProjectSection section in this.provider.GetSections() ?? new List<ProjectSection>())
        {
            ValidationResult result = validator.Validate(section);
            if (result.IsValid)
            {
                valid.Add(section);
                continue;
            }
            // A failing section is left out of the result and appears once per failure: a section
            // with three errors adds three tuples, each pairing one failure with that same
            // section.
            foreach (ValidationFailure failure in result.Errors)
            {
                failures.Add(Tuple.Create(failure, section));
            }
        }
        return valid;
    }

    public List<ReportSection> GetReportSections()
    {
        // Like the getters below, this replaces a null from the provider with a new empty list, so
        // callers can iterate without checking for null.
        return this.provider.GetReportSections() ?? new List<ReportSection>();
    }

    public List<PluginPlacement> GetPlacements()
    {
        return this.provider.GetPlacements() ?? new List<PluginPlacement>();
    }

    public List<PluginFlags> GetPluginFlags()
    {
        return this.provider.GetPluginFlags() ?? new List<PluginFlags>();
    }

    public List<PluginData2> GetPluginData()
    {
        return this.provider.GetPluginData() ?? new List<PluginData2>();
    }

    public List<Layer> GetLayers()
    {
        return this.provider.GetLayers() ?? new List<Layer>();
    }
}
