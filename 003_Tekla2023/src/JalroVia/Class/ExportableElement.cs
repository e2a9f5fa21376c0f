/// <summary>
/// A named file reference whose PDF XML export is the base class's output for the same offset, and
/// whose kind name is looked up from the string table by a fixed key.
/// </summary>
internal sealed class ExportableElement : FileReference2
{
    private readonly bool firstOption;
    private readonly bool secondOption;
    public ExportableElement(string name, bool firstOption = false, bool secondOption = false)
        : base(name)
    {
        this.firstOption = firstOption;
        this.secondOption = secondOption;
    }
    public override System.Xml.Linq.XElement ToPurePdfXml(Vector3D offset)
    {
        return base.ToPurePdfXml(offset);
    }
    public override string GetKindName()
    {
        return StringTable.GetString(-260659771);
    }
}
