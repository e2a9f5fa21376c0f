/*
 * Base for file references that serialize to XElement nodes, where subclasses supply the asset
 * type used as the default element, link and document tag. Each node records either the path or,
 * for linked files, a placeholder string in textContent, and adds the file name when the file is
 * linked.
 */
using System.IO;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Config;

public abstract class FileReference2
{
    public string FilePath;
    public bool IsLinked;

    public abstract string GetAssetType();

    protected FileReference2(string assetPath)
    {
        FilePath = assetPath;
    }

    public virtual string GetDocumentTag()
    {
        return GetAssetType();
    }

    public virtual string GetLinkTag()
    {
        return GetAssetType();
    }

    public virtual XElement ToXmlElement(Vector3D context)
    {
        XElement env = new XElement(GetAssetType());
        // True only when the HTML renderer is available and the runtime type is exactly
        // GraphicElement, so subclasses of it do not qualify.
        bool useHtmlRenderer = PluginProvider.CanUseHtmlRenderer() && GetType() != typeof(GeoLayer) && GetType() == typeof(GraphicElement);
        PdfStateMode pdfState = (PdfStateMode)RemoteConfigProvider.GetInt(PluginConfigKey.PurePdfState);
        if ((pdfState == PdfStateMode.Reroute || pdfState == PdfStateMode.ParseToPng) && !useHtmlRenderer)
        {
            // In these PDF modes an .ast file is treated like a linked one. The extension check is
            // case-sensitive, so .AST keeps its path.
            bool isEmbedded = IsLinked || Path.GetExtension(FilePath) == ".ast";
            env.SetAttributeValue("textContent", isEmbedded ? ResourceStrings.LookupString(-337338257) : FilePath);
        }
        else
        {
            env.SetAttributeValue("textContent", IsLinked ? ResourceStrings.LookupString(-337338257) : FilePath);
        }

        if (IsLinked)
        {
            env.SetAttributeValue("name", Path.GetFileName(FilePath));
        }

        return env;
    }

    public virtual XElement ToLinkXml(Vector3D context)
    {
        XElement env = new XElement(GetLinkTag());
        env.SetAttributeValue("textContent", IsLinked ? ResourceStrings.LookupString(-337338257) : FilePath);
        // Link nodes skip the name attribute when the link tag equals one specific lookup string.
        if (IsLinked && GetLinkTag() != ResourceStrings.LookupString(-337338301))
        {
            env.SetAttributeValue("name", Path.GetFileName(FilePath));
        }

        return env;
    }

    public virtual XElement ToXmlWithSource(string serializedSettings)
    {
        XElement env = new XElement(GetDocumentTag());
        env.SetAttributeValue("name", Path.GetFileName(FilePath));
        env.SetAttributeValue("value", serializedSettings);
        return env;
    }
}
