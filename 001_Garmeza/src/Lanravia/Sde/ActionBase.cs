/*
 * Serializes an action's wrapped source object to XML: subclasses supply the kind, title, page
 * number and display name, and ToXml writes them as attributes of one element.
 */
using System.Xml.Linq;

internal abstract class ActionBase<A> where A : class
{
    protected ActionBase(A data)
    {
        _data = data;
    }

    private readonly A _data;

    protected A GetSource() { return this._data; }

    protected abstract string Title();
    protected abstract long Offset();
    protected abstract string Kind();
    protected abstract string DisplayName();
    protected abstract int PageNumber();

    /// <summary>
    /// Element and attribute names come from ResourceStrings lookups; an override can call this and
    /// add attributes to the returned element.
    /// </summary>
    public virtual XElement ToXml()
    {
        var xElement = new XElement(ResourceStrings.LookupString(-337320917));
        xElement.Add(new XAttribute(ResourceStrings.LookupString(-337320925), Kind()));
        xElement.Add(new XAttribute(ResourceStrings.LookupString(-337320939), Title()));
        xElement.Add(new XAttribute(ResourceStrings.LookupString(-337320947), PageNumber()));
        var displayname = DisplayName();
        xElement.Add(new XAttribute(ResourceStrings.LookupString(-337331104), displayname));
        return xElement;
    }
}
