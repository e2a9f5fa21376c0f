using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;

public sealed class PropertyDraft : IProjectSelection
{
    private string name;

    private string label;

    private string code;

    private LongId? version;

    private LongId? endDate;

    private LongId? deadline;

    private string note;

    private bool isActive;

    private string tag;

    private List<IRecordStamp> items;

    private bool isRequired;

    private List<KeyValueRpc_IdString> options;

    private LongId? maxValue;

    private string unit;

    private BoxPropertyDropdown dropdown = null;

    private BoxPropertyDropdown secondaryDropdown = null;

    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    public string Code
    {
        get
        {
            return this.code;
        }
        set
        {
            this.code = value;
        }
    }

    public LongId? GetVersion()
    {
        return this.version;
    }

    public void SetVersion(LongId? value)
    {
        this.version = value;
    }

    public LongId? GetEndDate()
    {
        return this.endDate;
    }

    public void SetEndDate(LongId? value)
    {
        this.endDate = value;
    }

    public LongId? Deadline
    {
        get
        {
            return this.deadline;
        }
        set
        {
            this.deadline = value;
        }
    }

    public string GetNote()
    {
        return this.note;
    }

    public void SetNote(string value)
    {
        this.note = value;
    }

    public bool GetIsActive()
    {
        return this.isActive;
    }

    public void SetIsActive(bool value)
    {
        this.isActive = value;
    }

    public string GetTag()
    {
        return this.tag;
    }

    public void SetTag(string value)
    {
        this.tag = value;
    }

    public List<IRecordStamp> GetItems()
    {
        return this.items;
    }

    public void SetItems(List<IRecordStamp> value)
    {
        this.items = value;
    }

    public bool GetIsRequired()
    {
        return this.isRequired;
    }

    public void SetIsRequired(bool value)
    {
        this.isRequired = value;
    }

    public List<KeyValueRpc_IdString> GetOptions()
    {
        return this.options;
    }

    public void SetOptions(List<KeyValueRpc_IdString> value)
    {
        this.options = value;
    }

    public LongId? GetMaxValue()
    {
        return this.maxValue;
    }

    public void SetMaxValue(LongId? value)
    {
        this.maxValue = value;
    }

    public string GetUnit()
    {
        return this.unit;
    }

    public void SetUnit(string value)
    {
        this.unit = value;
    }

    public BoxPropertyDropdown GetDropdown()
    {
        return this.dropdown;
    }

    public void SetDropdown(BoxPropertyDropdown value)
    {
        this.dropdown = value;
    }

    public BoxPropertyDropdown GetSecondaryDropdown()
    {
        return this.secondaryDropdown;
    }

    public void SetSecondaryDropdown(BoxPropertyDropdown value)
    {
        this.secondaryDropdown = value;
    }

    public List<IRecordStamp> GetTagsOrEmpty()
    {
        return this.GetItems()?.ToList() ?? new List<IRecordStamp>();
    }

    public string GetDisplayName()
    {
        return this.GetLabel();
    }

    // The native file guid that the upload mappers match a selection by; a box draft holds none, so they match it by its version.
    public string GetGuid()
    {
        return null;
    }
}
