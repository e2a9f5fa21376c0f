/*
 * Holds a model's settings (version, model name, generation, disciplines, privileges, group ids)
 * and converts them to and from an XML string. SerializeToXml builds a root element through the
 * Write helpers and puts the project GUID text in front of it. LoadFromXml finds the root tag in
 * such text, parses it and fills the fields through the Read helpers. Privilege elements are
 * loaded into parameterMap and copied over customProperties, which the writer emits.
 * PrivilegeGroup ids go through loadedNames into selectedNames. Disciplines are read into the
 * primary selection and written from the secondary one.
 */
using Calbedex.Plugins.Core.Upload.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

public partial class UploadSettingsDocument
{
    /// <summary>
    /// Set from the ProjectVersionAtUpdate attribute on load and written back as is on save; it is
    /// 0 when the attribute is missing or rejected.
    /// </summary>
    private int projectVersion;
    public Dictionary<string, SourceLevel> uploadItems;
    /// <summary>
    /// LoadFromXml fills this selection, while WriteDisciplineAttributes reads secondaryDiscipline;
    /// the constructor gives each its own empty instance.
    /// </summary>
    private Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_DisciplineSelection primaryDiscipline;
    private Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_DisciplineSelection secondaryDiscipline;
    private string modelName;
    private Calbedex.Plugins.Core.Upload.Models.ModelGeneration generation;

    /// <summary>
    /// Holds GroupId to GroupName pairs from the last load's Privilege elements; ReadPrivileges
    /// copies them into customProperties.
    /// </summary>
    private Dictionary<string, string> parameterMap = new Dictionary<string, string>();
    private Dictionary<string, string> customProperties = new Dictionary<string, string>();
    /// <summary>
    /// Holds the distinct PrivilegeGroup ids of the last load; selectedNames receives a copy, so
    /// later Add/Remove calls on the selection leave this list unchanged.
    /// </summary>
    private List<string> loadedNames = new List<string>();
    private List<string> selectedNames = new List<string>();

    /// <summary>
    /// Starts at version 0 with two separate empty discipline selections and a null model name;
    /// generation keeps its default until a load sets it.
    /// </summary>
    public UploadSettingsDocument()
    {
        SetVersion(0);
        SetPrimaryDiscipline(new PluginWeb_DisciplineSelection());
        SetSecondaryDiscipline(new PluginWeb_DisciplineSelection());
        SetModelName(null);
        uploadItems = new Dictionary<string, SourceLevel>();
    }

    public int GetVersion()
    {
        return projectVersion;
    }

    private void SetVersion(int version)
    {
        this.projectVersion = version;
    }

    private PluginWeb_DisciplineSelection GetPrimaryDiscipline()
    {
        return primaryDiscipline;
    }

    private void SetPrimaryDiscipline(PluginWeb_DisciplineSelection selection)
    {
        this.primaryDiscipline = selection;
    }

    public PluginWeb_DisciplineSelection GetSecondaryDiscipline()
    {
        return secondaryDiscipline;
    }

    public void SetSecondaryDiscipline(PluginWeb_DisciplineSelection selection)
    {
        this.secondaryDiscipline = selection;
    }

    private Dictionary<string, string> GetParameterMap()
    {
        return parameterMap;
    }

    private void SetParameterMap(Dictionary<string, string> map)
    {
        this.parameterMap = map;
    }

    private Dictionary<string, string> GetCustomProperties()
    {
        return customProperties;
    }

    private void SetCustomProperties(Dictionary<string, string> properties)
    {
        this.customProperties = properties;
    }

    private List<string> GetLoadedNames()
    {
        return loadedNames;
    }

    private void SetLoadedNames(List<string> names)
    {
        this.loadedNames = names;
    }

    private List<string> GetSelectedNames()
    {
        return selectedNames;
    }

    private void SetSelectedNames(List<string> names)
    {
        this.selectedNames = names;
    }

    public string GetModelName()
    {
        return modelName;
    }

    public void SetModelName(string name)
    {
        this.modelName = name;
    }

    public ModelGeneration GetGeneration()
    {
        return generation;
    }

    private void SetGeneration(ModelGeneration value)
    {
        this.generation = value;
    }

    /// <summary>
    /// LoadFromXml searches for "&lt;" plus this name, so an override must match the stored text;
    /// ParseItemCount uses a hard-coded tag instead.
    /// </summary>
    protected virtual string GetRootElementName()
    {
        return "CloudTransferModelRootElement";
    }

    public virtual string GetDefaultContent()
    {
        return string.Empty;
    }

    /// <summary>
    /// Returns the text before the first occurrence of the declaration marker; null, or text
    /// without the marker, comes back unchanged. Example: "abc" followed by the marker and more
    /// text gives "abc".
    /// </summary>
    public static string TrimAtMarker(string text)
    {
        if (text != null && text.Contains("<?xml encoding=\"utf-8\"?>"))
        {
            text = text.Substring(0, text.IndexOf("<?xml encoding=\"utf-8\"?>"));
        }
        return text;
    }

    /// <summary>
    /// Adds the key or overwrites its value, except when Logger.IsExcluded returns true for the
    /// current map and the looked-up entry, in which case nothing changes.
    /// </summary>
    public void SetCustomProperty(string key, string value)
    {
        if (Logger.IsExcluded(GetCustomProperties(), StringTable.Get(-260637242)))
            return;
        if (GetCustomProperties().ContainsKey(key))
            GetCustomProperties()[key] = value;
        else
            GetCustomProperties().Add(key, value);
    }

    /// <summary>
    /// Returns the saved version only when it parses as an int and is not above the number of files
    /// FileRegistry.GetFiles returns; otherwise it returns 0, and it logs an error in the too-high
    /// case. Example: saved 5 with 3 files gives 0.
    /// </summary>
    private static int ReadProjectVersion(XDocument document)
    {
        XAttribute attribute = document?.Root?.Attribute("ProjectVersionAtUpdate");
        if (attribute == null || !int.TryParse(attribute.Value, out int savedVersion))
            return 0;
        int currentVersion = FileRegistry.GetFiles(StringTable.Get(-260667873), StringTable.Get(-260677672)).Count;
        if (currentVersion < savedVersion)
        {
            Logger.Error(string.Format("Failed to synchronize model. Project version saved on cloud ({0}) should not be higher than current version ({1}).", currentVersion, savedVersion), null);
            return 0;
        }
        return savedVersion;

    }

    /// <summary>
    /// Stores a copy, so later changes to the caller's dictionary do not reach this document.
    /// </summary>
    public void CopyCustomProperties(Dictionary<string, string> properties)
    {
        SetCustomProperties(new Dictionary<string, string>(properties));
    }

    /// <summary>
    /// Replaces all custom properties with a copy of the loaded Privilege map, dropping any entries
    /// set earlier.
    /// </summary>
    public void PromoteParameterMap()
    {
        SetCustomProperties(new Dictionary<string, string>(GetParameterMap()));
    }

    public Dictionary<string, string> GetCustomPropertiesCopy()
    {
        return new Dictionary<string, string>(GetCustomProperties());
    }

    /// <summary>
    /// Returns false with value null when the map is null or the key is missing.
    /// </summary>
    public bool TryGetCustomProperty(string key, out string value)
    {
        value = null;

        if (GetCustomProperties() == null)
            return false;

        return GetCustomProperties().TryGetValue(key, out value);
    }

    /// <summary>
    /// The GUID text is left out when it is null, empty or equal to Guid.Empty's string form; when
    /// present, the XML follows it directly with no separator.
    /// </summary>
    public virtual string SerializeToXml(string generator, UploadContext context, ExportOptions3 options)
    {
        Guid emptyGuid = Guid.Empty;
        string result = string.Empty;
        if (!string.IsNullOrEmpty((context?.GetProjectGuid())))
        {
            if ((context?.GetProjectGuid()) != emptyGuid.ToString())
                result += context.GetProjectGuid();
        }

        // Writes the header first, then the discipline attributes, then one Privilege element per
        // custom property and one PrivilegeGroup per selected name.
        XElement root = new XElement(GetRootElementName());
        WriteHeaderAttributes(root, generator);
        WriteDisciplineAttributes(root);
        WriteCustomProperties(root);
        WriteSelectedNames(root);

        result += root.ToString();
        return result;
    }


    /// <summary>
    /// Returns the project version read from the text starting at the hard-coded root tag, or 0
    /// when the tag is absent. Null text throws at IndexOf, and text after the tag that is not
    /// well-formed makes XDocument.Parse throw.
    /// </summary>
    public static int ParseItemCount(string text)
    {
        string marker = "<CloudTransferModelRootElement";
        int index = text.IndexOf(marker, StringComparison.Ordinal);
        if (index >= 0)
        {
            text = text.Substring(index);
            return ReadProjectVersion(XDocument.Parse(text));
        }
        return 0;
    }

    /// <summary>
    /// Null or empty text, and text without the root tag, leave the document untouched. Otherwise
    /// anything before the tag, such as a GUID prefix from SerializeToXml, is dropped, and the rest
    /// must parse as XML.
    /// </summary>
    public virtual void LoadFromXml(string text)
    {
        if (string.IsNullOrEmpty(text))
            return;

        string marker = "<" + GetRootElementName();
        int index = text.IndexOf(marker, StringComparison.Ordinal);
        if (index < 0)
            return;
        text = text.Substring(index);
        XDocument document = XDocument.Parse(text);
        SetVersion(ReadProjectVersion(document));
        XAttribute timeStamp = document.Root.Attribute("TimeStamp");
        if (timeStamp != null)
        {
            // The model name is replaced only when TimeStamp exists, so an earlier value survives
            // a load without it.
            SetModelName(timeStamp.Value);
        }
        ReadDisciplineAttributes(document);
        ReadPrivileges(document);
        ReadSelectedNames(document);
        XAttribute generationAttribute = document.Root.Element("Generation")?.Attribute("ModelGeneration");
        // A missing Generation element or attribute gives ModelGeneration.None; a name Enum.Parse
        // does not know makes it throw.
        SetGeneration(generationAttribute == null ? Calbedex.Plugins.Core.Upload.Models.ModelGeneration.None : (Calbedex.Plugins.Core.Upload.Models.ModelGeneration)Enum.Parse(typeof(Calbedex.Plugins.Core.Upload.Models.ModelGeneration), generationAttribute.Value));
    }

    /// <summary>
    /// A root DisciplineAttribute wins over a root ConstantDisciplineValue. The nested Discipline
    /// element is read only when neither exists, and then all four fields are overwritten, with
    /// null for missing attributes. Root sub-discipline attributes are applied afterwards and
    /// override a SubDiscipline taken from the nested element.
    /// </summary>
    private void ReadDisciplineAttributes(XDocument document)
    {
        XAttribute disciplineAttribute = document.Root.Attribute("DisciplineAttribute");
        XAttribute constantDiscipline = document.Root.Attribute("ConstantDisciplineValue");
        if (disciplineAttribute != null)
        {
            GetPrimaryDiscipline().Discipline = disciplineAttribute.Value;
        }
        else if (constantDiscipline != null)
        {
            GetPrimaryDiscipline().ConstantDiscipline = true;
            GetPrimaryDiscipline().ConstantValueDiscipline = constantDiscipline.Value;
        }
        else
        {
            XElement disciplineElement = document.Root.Element("Discipline");
            XAttribute constantValue = disciplineElement?.Attribute("ConstantDisciplineValue");
            XAttribute discipline = disciplineElement?.Attribute("DisciplineAttribute");
            XAttribute subDiscipline = disciplineElement?.Attribute("SubDisciplineAttribute");
            GetPrimaryDiscipline().ConstantValueDiscipline = constantValue?.Value;
            GetPrimaryDiscipline().ConstantDiscipline = constantValue != null;
            GetPrimaryDiscipline().Discipline = discipline?.Value;
            GetPrimaryDiscipline().SubDiscipline = subDiscipline?.Value;
        }

        XAttribute subDisciplineAttribute = document.Root.Attribute("SubDisciplineAttribute");
        XAttribute constantSubDiscipline = document.Root.Attribute("ConstantSubDisciplineValue");
        if (subDisciplineAttribute != null)
        {
            GetPrimaryDiscipline().SubDiscipline = subDisciplineAttribute.Value;
        }
        else if (constantSubDiscipline != null)
        {
            GetPrimaryDiscipline().ConstantSubDiscipline = true;
            GetPrimaryDiscipline().ConstantValueSubDiscipline = constantSubDiscipline.Value;
        }
        // Called only after both the discipline and the sub-discipline values are set.
        OnDisciplineLoaded();
    }

    /// <summary>
    /// ProjectVersionAtUpdate is always written, TimeStamp and Generator only when non-empty.
    /// Generation is added as a child element carrying the enum's name (for example None), which
    /// LoadFromXml parses back with Enum.Parse.
    /// </summary>
    protected void WriteHeaderAttributes(XElement element, string generator)
    {
        element.SetAttributeValue("ProjectVersionAtUpdate", GetVersion().ToString());
        if (!string.IsNullOrEmpty(GetModelName()))
        {
            element.SetAttributeValue("TimeStamp", GetModelName());
        }

        if (!string.IsNullOrEmpty(generator))
        {
            element.SetAttributeValue("Generator", generator);
        }

        XElement generationElement = new XElement("Generation");
        generationElement.SetAttributeValue("ModelGeneration", GetGeneration());

        element.Add(generationElement);
    }

    /// <summary>
    /// A set constant flag takes priority: the constant attribute is written and the plain
    /// attribute is skipped, even when a plain value exists.
    /// </summary>
    protected void WriteDisciplineAttributes(XElement element)
    {
        if (GetSecondaryDiscipline().ConstantDiscipline)
        {
            element.SetAttributeValue("ConstantDisciplineValue", GetSecondaryDiscipline().ConstantValueDiscipline);
        }
        else if (!string.IsNullOrEmpty(GetSecondaryDiscipline().Discipline))
        {
            element.SetAttributeValue("DisciplineAttribute", GetSecondaryDiscipline().Discipline);
        }

        if (GetSecondaryDiscipline().ConstantSubDiscipline)
        {
            element.SetAttributeValue("ConstantSubDisciplineValue", GetSecondaryDiscipline().ConstantValueSubDiscipline);
        }
        else if (!string.IsNullOrEmpty(GetSecondaryDiscipline().SubDiscipline))
        {
            element.SetAttributeValue("SubDisciplineAttribute", GetSecondaryDiscipline().SubDiscipline);
        }

    }

    /// <summary>
    /// Rebuilds the map from Privilege elements, keeping the first entry for a repeated GroupId; an
    /// element lacking GroupId or GroupName throws. It ends by copying the map into custom
    /// properties, so loaded privileges replace any existing ones.
    /// </summary>
    private void ReadPrivileges(XDocument document)
    {
        this.SetParameterMap(new Dictionary<string, string>());
        GetParameterMap().Clear();

        foreach (var privilege in document.Root.Elements("Privilege"))
        {
            if (GetParameterMap().ContainsKey(privilege.Attribute("GroupId").Value))
                continue;
            GetParameterMap().Add(privilege.Attribute("GroupId").Value, privilege.Attribute("GroupName").Value);
        }

        PromoteParameterMap();
    }

    /// <summary>
    /// Each custom property becomes one Privilege element with the same GroupId/GroupName shape
    /// that ReadPrivileges reads back.
    /// </summary>
    protected void WriteCustomProperties(XElement element)
    {
        foreach (var property in GetCustomProperties())
        {
            XElement privilege = new XElement("Privilege");
            privilege.SetAttributeValue("GroupId", property.Key);
            privilege.SetAttributeValue("GroupName", property.Value);
            element.Add(privilege);
        }

    }
    /// <summary>
    /// Duplicates are allowed here, although a later load collapses repeated ids.
    /// </summary>
    public void AddSelectedName(string name)
    {
        this.GetSelectedNames().Add(name);
    }

    /// <summary>
    /// When the same name appears more than once, only its first entry is removed.
    /// </summary>
    public void RemoveSelectedName(string name)
    {
        if (this.GetSelectedNames().Contains(name))
        {
            this.GetSelectedNames().Remove(name);
        }
    }

    public List<string> GetSelectedNamesCopy()
    {
        return new List<string>(this.GetSelectedNames());
    }

    protected void WriteSelectedNames(XElement element)
    {
        foreach (var name in this.GetSelectedNames())
        {
            XElement group = new XElement("PrivilegeGroup");
            group.SetAttributeValue("GroupId", name);
            element.Add(group);
        }
    }

    /// <summary>
    /// Collects distinct GroupId values in document order, then gives the selection its own copy; a
    /// PrivilegeGroup without GroupId throws.
    /// </summary>
    private void ReadSelectedNames(XDocument document)
    {
        GetLoadedNames().Clear();

        foreach (XElement group in document.Root.Elements("PrivilegeGroup"))
        {
            if (GetLoadedNames().Contains(group.Attribute("GroupId").Value))
                continue;
            GetLoadedNames().Add(group.Attribute("GroupId").Value);
        }

        SetSelectedNames(new List<string>(GetLoadedNames()));
    }
}
