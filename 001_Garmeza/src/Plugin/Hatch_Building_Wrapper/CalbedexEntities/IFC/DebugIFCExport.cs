/*
 * Describes one CAD file as a model node that becomes an XML element carrying the file's name, the
 * CAD program and a guid. The constructor checks all three values and fails early, so a built
 * instance always holds a non-blank file name, a defined program value and a usable guid.
 * ToXElement builds on the element from the base class and adds these values as attributes.
 */
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;

internal sealed class CadFileReference : ModelNode
{
    private readonly string filename;
    private readonly CadProgram program;
    private readonly string guid;

    public CadFileReference(string filename, CadProgram program, string guid)
    {
        if (string.IsNullOrWhiteSpace(filename))
            throw new System.ArgumentNullException(nameof(filename),
                $@"[DebugIFCExport]: {nameof(filename)} cannot be null or whitespace");
        // A value cast from an integer that matches no member of the enum is rejected here.
        if (!System.Enum.IsDefined(typeof(CadProgram), program))
            throw new System.ArgumentNullException(nameof(program),
                $@"[DebugIFCExport]: {nameof(program)} ({program}) is not defined in {nameof(CadProgram)} enum ");
        if (guid == null)
            throw new System.ArgumentNullException(ResourceStrings.LookupString(-337333255), ResourceStrings.LookupString(-337333268));
        // Blank guids and the empty guid's text form are rejected; other malformed text passes.
        if (guid == System.Guid.Empty.ToString() || guid.Trim() == string.Empty)
            throw new System.ArgumentException(nameof(guid), $@"[DebugIFCExport]: guid is not valid: {guid}");

        // Only the last path part is kept, so "C:\a\b.dwg" is stored as "b.dwg".
        this.filename = System.IO.Path.GetFileName(filename);
        this.program = program;
        this.guid = guid;
    }

    public override string GetElementName() { return "CalbedexIFCDataExport";}

    public override XElement ToXElement()
    {
        var element = base.ToXElement();
        element.SetAttributeValue("filename", this.filename);
        element.SetAttributeValue("cadApplocation", this.program);
        element.SetAttributeValue("guid", this.guid);
        return element;
    }
}
