/*
 * LinkedFile subclass that keeps two constructor flags, leaves PDF XML output to the base class
 * unchanged, and returns a pooled string as its element name.
 */
using System.Xml.Linq;

internal sealed class XmlElementWriter : LinkedFile
{
    private readonly bool _firstFlag;
    private readonly bool _secondFlag;

    public XmlElementWriter(string aName, bool aFirstFlag = false, bool aSecondFlag = false) : base(aName)
    {
        _firstFlag = aFirstFlag;
        _secondFlag = aSecondFlag;
    }

    public override XElement ToXmlForPdf(Vector32 aOrigin)
    {
        return base.ToXmlForPdf(aOrigin);
    }

    public override string GetElementName()
    {
        return StringPool.GetString(744387593);
    }
}
