/*
 * Builds XML elements describing a referenced file, tagged with names that subclasses supply
 * through GetKindName and its overridable variants. Each element records either the full path or a
 * fixed linked marker, and linked files also carry their bare file name.
 */
using System.IO;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Config;

public abstract class FileReference2
{
    public string FilePath;
    public bool IsLinked;

    public abstract string GetKindName();

    protected FileReference2(string filePath)
    {
        FilePath = filePath;
    }

    public virtual string GetPrimaryName()
    {
        return GetKindName();
    }

    public virtual string GetSimpleName()
    {
        return GetKindName();
    }

    public virtual XElement ToPurePdfXml(Vector3D offset)
    {
        XElement element = new XElement(GetKindName());
        // True only when the flag holds and the runtime type is exactly PdfFile; subclasses of
        // PdfFile do not count.
        bool isPdfOnly = Flags2.dna() && GetType() != typeof(LegacyFile) && GetType() == typeof(PdfFile);
        PdfState state = (PdfState)ConfigStore.rug(PluginConfigKey.PurePdfState);
        if ((state == PdfState.Required || state == PdfState.Enabled) && !isPdfOnly)
        {
            // In these states a matching extension forces the linked marker even when IsLinked is
            // false, yet the file-name attribute below still depends on IsLinked alone.
            bool useLinkedValue = IsLinked || Path.GetExtension(FilePath) == StringTable.GetString(-260654358);
            element.SetAttributeValue(StringTable.GetString(-260654442), useLinkedValue ? StringTable.GetString(-260654463) : FilePath);
        }
        else
        {
            element.SetAttributeValue(StringTable.GetString(-260654442), IsLinked ? StringTable.GetString(-260654463) : FilePath);
        }

        if (IsLinked)
        {
            element.SetAttributeValue(StringTable.GetString(-260654406), Path.GetFileName(FilePath));
        }

        return element;
    }

    public virtual XElement ToSimpleXml(Vector3D offset)
    {
        XElement element = new XElement(GetSimpleName());
        element.SetAttributeValue(StringTable.GetString(-260654442), IsLinked ? StringTable.GetString(-260654463) : FilePath);
        // One particular simple name gets no file-name attribute even when linked.
        if (IsLinked && GetSimpleName() != StringTable.GetString(-260654419))
        {
            element.SetAttributeValue(StringTable.GetString(-260654406), Path.GetFileName(FilePath));
        }

        return element;
    }

    public virtual XElement ToXmlWithValue(string value)
    {
        XElement element = new XElement(GetPrimaryName());
        // Unlike the other builders, this one writes the file name regardless of IsLinked.
        element.SetAttributeValue(StringTable.GetString(-260654500), Path.GetFileName(FilePath));
        element.SetAttributeValue(StringTable.GetString(-260654517), value);
        return element;
    }
}
