/*
 * Emits the text of a Python script for Blender's bpy module. BuildHeader writes the imports and,
 * when asked, a queue of vertex tuples. BuildBody writes a create_ifc_raw_object function that
 * creates a mesh, adds an optional raw target line and one block per visible entry, then returns
 * create_raw_object. The field blocks come from the base builder's Entries and SchemaTypeFactory,
 * and their fixed text pieces come from ResourceStrings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

sealed class DocumentationBuilder : SchemaBuilder
{
    /// <summary>
    /// Passes an empty member-argument list to the base builder, so only the rewriter and rows
    /// shape the output.
    /// </summary>
    public DocumentationBuilder(PathRewriter rewriter, List<ReportRow> rows)
        : base(rewriter, rows, new List<MemberArgument>())
    {
    }

    /// <summary>
    /// With meshes included, a vertices queue is always declared. One tuple is put into it only
    /// when the collected member names are non-empty, so an empty collection leaves an empty queue.
    /// </summary>
    protected override StringBuilder BuildHeader(bool shouldIncludeMeshes)
    {
        var sb = new StringBuilder();

        sb.AppendLine(@"import bpy");
        sb.AppendLine(@"print(""Height1"")");
        sb.AppendLine(@"from queue import Queue");

        if (shouldIncludeMeshes)
        {
            var verticesArrays = CollectMemberNames();
            sb.AppendLine(@"vertices = Queue()");
            if (verticesArrays.Items.Any())
            {
                sb.AppendLine(@"vertices.put((");

                foreach (var verticesArrayString in verticesArrays.Items)
                {
                    sb.AppendLine(verticesArrayString);
                }

                sb.AppendLine(@"))");
            }

            sb.AppendLine();
        }

        return sb;
    }

    protected override StringBuilder BuildBody()
    {
        var fileContent = new StringBuilder();

        fileContent.AppendLine();
        fileContent.AppendLine(@"def create_ifc_raw_object(sp_serial):");
        // The mesh is named from the sp_serial entry whose key the context supplies. Every line
        // emitted inside the def is indented two spaces to stay in the function body.
        fileContent.AppendLine(string.Format(@"  mesh = bpy.data.meshes.new(sp_serial['{0}'])", GetContext().GetKey(), '{'));
        // The target is written verbatim as a body line, so it must already be valid
        // indented-neutral Python.
        if (!string.IsNullOrEmpty(GetContext().Target))
        {
            fileContent.AppendLine();
            fileContent.AppendLine($@"  {GetContext().Target}");
            fileContent.AppendLine();
        }

        foreach (var loopField in BuildFieldBlocks())
        {
            fileContent.AppendLine($@"{loopField}");
        }

        fileContent.AppendLine(string.Format(@"  return create_raw_object(mesh, private_attributes, material_name, material_color)", '}'));
        fileContent.AppendLine();

        return fileContent;
    }

    /// <summary>
    /// Builds one multi-line block per entry and skips hidden ones. The result keeps the entries'
    /// order, so an all-hidden list gives no blocks.
    /// </summary>
    private IEnumerable<string> BuildFieldBlocks()
    {
        var result = new List<string>();

        foreach (var field in Entries)
        {
            if (field.IsHidden)
            {
                continue;
            }

            var sb = new StringBuilder();

            sb.AppendLine(ResourceStrings.LookupString(-337289229));
            sb.AppendLine(ResourceStrings.LookupString(-337289242) + field.Name);

            if (SchemaTypeFactory.IsDecimal(field.Field.GetFieldType()))
            {
                sb.AppendLine(ResourceStrings.LookupString(-337289255));
            }

            // This adds at most one line per field, however many of its arguments are decimal.
            if (field.Arguments.Any(p => SchemaTypeFactory.IsDecimal(p.ValueType.GetFieldType())))
            {
                sb.AppendLine($"  mesh.IfcAttributes.SetVolumeFaceAttribSimple()");
            }

            sb.AppendLine(ResourceStrings.LookupString(-337289497));

            var propertyName = SchemaTypeFactory.ResolvePropertyName(field.Name, false);
            // Each argument becomes its resolved name, a separator and its type's contract name,
            // joined with commas. For example, two arguments give "a<sep>T1, b<sep>T2", and none
            // gives an empty string.
            var fieldsProperties = string.Join(", ", field.Arguments.Select(p => SchemaTypeFactory.ResolvePropertyName(p.Name, false) + ResourceStrings.LookupString(-337372626) + SchemaTypeFactory.CreateContract(p.ValueType, FilterFlags.None).Name()));

            // Array fields end with one fixed suffix. Single fields end with a different suffix
            // that also carries the field type's contract name built with FilterFlags.All.
            if (field.IsArray)
            {
                sb.AppendLine(ResourceStrings.LookupString(-337292868) + propertyName + ResourceStrings.LookupString(-337355847) + fieldsProperties + ResourceStrings.LookupString(-337292892));
            }
            else
            {
                sb.AppendLine(ResourceStrings.LookupString(-337292868) + propertyName + ResourceStrings.LookupString(-337355847) + fieldsProperties + ResourceStrings.LookupString(-337292901) + SchemaTypeFactory.CreateContract(field.Field.GetFieldType(), FilterFlags.All).Name() + ResourceStrings.LookupString(-337292923));
            }

            result.Add(sb.ToString());
        }

        return result;
    }
}
