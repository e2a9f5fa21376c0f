/*
 * Builds an XML report of model objects and saves it as Data.xml. Write makes a fresh writer,
 * BuildDocument puts a MetaData section and then an Elements section under a Data root, and the
 * document is saved into the given directory. Element attributes carry indexes from the shared
 * TeklaAttributeExporter dictionaries, and MetaData lists those same dictionaries so the indexes
 * can be resolved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Tekla.Structures.Model;

internal sealed class ReportWriter
{
    /// <summary>
    /// Set after the first build, so a second BuildDocument call on the same instance throws; Write
    /// avoids this by creating a new writer each time.
    /// </summary>
    private bool _built;

    public XDocument BuildDocument(ModelIdRegistry idRegistry, List<ModelObject> modelObjects)
    {
        if (_built)
            throw new Exception("");

        // Elements are built before the metadata because element export calls GetOrAddIndex on
        // ObjectTypeIndexes, and the metadata is read from that dictionary afterwards.
        var elements = CreateElementsXml(idRegistry, modelObjects);
        var metadataRoot = CreateMetaData();
        var document = new XDocument();

        var xmlRoot = new XElement("Data");
        document.Add(xmlRoot);

        xmlRoot.Add(metadataRoot);
        xmlRoot.Add(elements);

        _built = true;
        return document;
    }

    private XElement CreateMetaData()
    {
        var metaDataXml = new XElement("MetaData");

        metaDataXml.Add(CreateDictionaryXml(TeklaAttributeExporter.ObjectTypeIndexes, "ObjectTypes"));
        metaDataXml.Add(CreateDictionaryXml(TeklaAttributeExporter.DataTypeIndexes, "DeleteUpdateReasons"));
        metaDataXml.Add(CreateDictionaryXml(TeklaAttributeExporter.DisplayUnitIndexes, "ReportPropertyTypes"));
        metaDataXml.Add(CreateDictionaryXml(TeklaAttributeExporter.UnitLabelIndexes, "GUIDs"));

        return metaDataXml;
    }

    private static XElement CreateDictionaryXml<T>(Dictionary<T, int> dictionary, string dictionaryName)
    {
        var dictXml = new XElement("DictionaryXml");
        dictXml.Add(new XAttribute("name", dictionaryName));

        // Each entry becomes an Element whose Name is the key's ToString and whose dictIndex is
        // the value, so a key Beam with value 3 gives Name="Beam" dictIndex="3".
        foreach (var kvp in dictionary)
        {
            var linkXml = new XElement("Element");
            linkXml.Add(new XAttribute("Name", kvp.Key.ToString()));
            linkXml.Add(new XAttribute("dictIndex", kvp.Value.ToString()));
            dictXml.Add(linkXml);
        }

        return dictXml;
    }

    private static XElement
        CreateElementsXml(ModelIdRegistry idRegistry, IReadOnlyList<ModelObject> modelObjects)
    {
        var elements = new XElement("Elements");

        for (var i = 0; i < modelObjects.Count; i++)
        {
            var name = string.Empty;
            var modelObject = modelObjects[i];
            // When the NAME report property comes back empty, the runtime type name is used
            // instead.
            modelObject.GetReportProperty("NAME", ref name);
            if (string.IsNullOrEmpty(name))
                name = modelObject.GetType().Name;

            var modelObjectXml = new XElement("Element");
            modelObjectXml.Add(new XAttribute("ObjectType",
                TeklaAttributeExporter.GetOrAddIndex<ModelObject>(TeklaAttributeExporter.ObjectTypeIndexes, modelObject)));
            modelObjectXml.Add(new XAttribute("Name", name));
            modelObjectXml.Add(new XAttribute("ObjectID",
                idRegistry.GetOrAssignId(modelObject.Identifier.ID, false)));
            modelObjectXml.Add(new XAttribute("ObjectGuid",
                modelObject.Identifier.GUID.ToString()));

            // If attribute export throws, the object is logged and left out of Elements. Its
            // ObjectType index and registry ID were already requested by then, so the report can
            // hold fewer elements than modelObjects.
            try
            {
                TeklaAttributeExporter.BuildAttributeXml(modelObject, ref modelObjectXml);
                elements.Add(modelObjectXml);
            }
            catch (Exception ex)
            {
                Logger.LogDebug(
                    string.Format(
                        "Export cancelled. Unable to export '{0}' (ID {1}) because: {2}",
                        name, modelObject?.Identifier?.GUID, ex.Message), null);
            }
        }

        return elements;
    }

    public static DocumentReference Write(
        Model model,
        string directory, ModelIdRegistry idRegistry, List<ModelObject> modelObjects)
    {
        var path = Path.Combine(directory, "Data.xml");
        var dataExport = new ReportWriter();
        var xml = dataExport.BuildDocument(idRegistry, modelObjects);
        xml.Save(path);

        // The returned reference holds only the file name and not the full path.
        return new DocumentReference("Data.xml");
    }
}
