/*
 * Describes one CAD file as an XML element holding the file's name, its program and an id. The
 * constructor rejects a blank path, an undefined program value, a null id and an id that is blank
 * or matches Guid.Empty's string. ToXElement adds the three values as attributes to the element
 * the base class builds.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;

internal sealed class CadFileReference : XmlElementNode
{
    private readonly CadProgram _cadProgram;
    private readonly string _fileId;
    private readonly string _fileName;

    public CadFileReference(string filePath, CadProgram cadProgram, string fileId)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentNullException(StringPool.GetString(744388726), StringPool.GetString(744388717));
        }

        // Enum.IsDefined rejects values cast from integers that name no member. Such a value still
        // raises ArgumentNullException here.
        if (!Enum.IsDefined(typeof(CadProgram), cadProgram))
        {
            throw new ArgumentNullException(StringPool.GetString(744388740),
                string.Format(StringPool.GetString(744388795), cadProgram));
        }

        if (fileId == null)
        {
            throw new ArgumentNullException(StringPool.GetString(744388827), StringPool.GetString(744388814));
        }

        if (fileId == Guid.Empty.ToString() || fileId.Trim() == string.Empty)
        {
            throw new ArgumentException(StringPool.GetString(744388846), StringPool.GetString(744388895) + fileId);
        }

        // Only the name is kept: Path.GetFileName("C:\\models\\a.ifc") gives "a.ifc", so the
        // directory never reaches the XML.
        _fileName = Path.GetFileName(filePath);
        _cadProgram = cadProgram;
        _fileId = fileId;
    }

    public override string GetElementName()
    {
        return StringPool.GetString(744388456);
    }

    public override XElement ToXElement()
    {
        // Attributes are added after the base builds the element, so they join whatever the base
        // already sets.
        XElement element = base.ToXElement();
        element.SetAttributeValue(StringPool.GetString(744418640), _fileName);
        element.SetAttributeValue(StringPool.GetString(744388509), _cadProgram);
        element.SetAttributeValue(StringPool.GetString(744388418), _fileId);
        return element;
    }
}
