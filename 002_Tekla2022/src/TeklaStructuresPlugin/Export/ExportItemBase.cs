/*
 * Base for items written to an XML export: a subclass supplies the source object and the abstract
 * getters, and ToXml turns them into one element.
 */
using System.Xml.Linq;

internal abstract class ExportItemBase<T> where T : class
{
    private readonly T source;

    protected abstract string GetKind();

    protected abstract long GetSize();

    protected abstract string GetTitle();

    protected abstract string GetDescription();

    protected abstract int GetCount();

    protected ExportItemBase(T source)
    {
        this.source = source;
    }

    protected T GetSource()
    {
        return source;
    }

    /// <summary>
    /// Builds one element with four attributes in the order title, kind, count and description;
    /// subclasses can override it to add more.
    /// </summary>
    public virtual XElement ToXml()
    {
        XElement element = new XElement(StringPool.GetString(744369929));
        element.Add(new XAttribute(StringPool.GetString(744369921), GetTitle()));
        element.Add(new XAttribute(StringPool.GetString(744369975), GetKind()));
        element.Add(new XAttribute(StringPool.GetString(744369967), GetCount()));
        element.Add(new XAttribute(StringPool.GetString(744388418), GetDescription()));
        return element;
    }
}
