/*
 * Collects types and a report, then writes generated C# source files. When dvm is set, each file
 * becomes its own entry in an archive. Otherwise all of the text goes to the shared dvl writer.
 * BuildSchema must run before WriteOutput for the report file to be written: it tags the expander
 * with the group and builds the report from the first processing item's requests. WriteOutput then
 * writes one file per element list built from the collected types. Last, it calls the base writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Text;

internal class ZipTypeWriter : ArchiveWriterBase
{
    private IReportBuilder reportBuilder;
    private ReportResult report;
    /// <summary>
    /// Null until RegisterTypeWithOptions is called; each call replaces the previous map, and the
    /// latest one goes to the type collector in WriteOutput.
    /// </summary>
    private Dictionary<string, string> typeNames;

    private readonly ReferenceExpander expander;
    /// <summary>
    /// Filled by AddType, IncludeType and RegisterTypeWithOptions alike; duplicates are kept, since
    /// this is a plain list.
    /// </summary>
    private readonly List<Type> types = new List<Type>();

    public ZipTypeWriter(ReferenceExpander ctx, Stream stream, IReportBuilder visitor, bool leaveOpen = false) : base(stream, leaveOpen)
    {
        this.dvh = true;
        this.expander = ctx;
        this.reportBuilder = visitor;
    }

    public void AddType(Type type)
    {
        types.Add(type);
    }

    protected override void BuildSchema(
        string group,
        IEnumerable<UploadRequest> properties,
        List<ProcessingItem> items,
        HashSet<string> excludedNames)
    {
        expander.SetTag(group);
        // Only a single processing item is handled; a list of two or more throws before the report
        // is built.
        if (items.Count > 1)
        {
            throw new NotImplementedException();
        }

        List<LoadRequest> requests = items.FirstOrDefault().ieb;
        report = reportBuilder.BuildReport(this.expander, properties.ToList(), requests, this.dvk);
    }

    public override void IncludeType(Type type)
    {
        GetTypes().Add(type);
    }

    public override void RegisterTypeWithOptions(Type type, Dictionary<string, string> names = null)
    {
        types.Add(type);
        typeNames = names;
    }

    protected override bool ShouldIncludeMember(MemberInfo info)
    {
        // Members carrying SwizzleAttribute are included whatever the base rules decide; all other
        // members fall through to the base check.
        if (HasSwizzleAttribute(info))
            return true;

        bool result = base.ShouldIncludeMember(info);
        return result;
    }

    private static bool HasSwizzleAttribute(MemberInfo info)
    {
        MemberInfo memberInfo = info;
        Attribute customAttribute = memberInfo.GetCustomAttribute(typeof(SwizzleAttribute));
        if (customAttribute != null)
        {
            return true;
        }

        return false;
    }

    public override void WriteOutput()
    {
        if (report != null)
        {
            LabelSet labels = this.report.lyl(this.dvm != null);
            WriteGeneratedFile(labels.GetSecondaryText(), this.expander.GetEmptyText(), labels.GetPrimaryText());
        }

        bool hasArchive = this.dvm != null;
        TypeCollector generator = new TypeCollector();
        generator.irt(hasArchive);
        List<Type> list = GetTypes();
        ElementLists result = generator.isa(expander, list, typeNames);
        foreach (LabelSet entry in result.GetSecondaryItems())
        {
            // Secondary items go under the open tag, the tertiary text and the close tag; for
            // example, tags "A" and "B" with tertiary "X" give the folder "A/X/B".
            WriteGeneratedFile(entry.GetSecondaryText(), expander.GetOpenTag() + '/' + entry.GetTertiaryText() + '/' + expander.GetCloseTag(), entry.GetPrimaryText());
        }

        foreach (LabelSet entry in result.GetPrimaryItems())
        {
            // Primary items leave out the close tag, so the same values give "A/X".
            WriteGeneratedFile(entry.GetSecondaryText(), expander.GetOpenTag() + '/' + entry.GetTertiaryText(), entry.GetPrimaryText());
        }

        // Runs after every generated file has been written, so the base output comes last.
        base.WriteOutput();
    }

    private List<Type> GetTypes()
    {
        return this.types;
    }

    private void WriteGeneratedFile(string el, string elementName, string className)
    {
        // In archive mode each file gets a fresh writer over a new MemoryStream; otherwise every
        // file is appended in turn to the shared dvl writer.
        StreamWriter writer = CreateWriter();
        StringBuilder builder = new StringBuilder();
        builder.AppendLine("/**************************************************************");
        builder.AppendLine("******** THIS CODE IS GENERATED! DO NOT MODIFY BY HAND ********");
        builder.AppendLine("***************************************************************/");
        builder.AppendLine();
        builder.Append(el);
        builder.AppendLine();
        builder.AppendLine("/**************************************************************");
        builder.AppendLine("******** THIS CODE IS GENERATED! DO NOT MODIFY BY HAND ********");
        builder.AppendLine("***************************************************************/");
        writer.Write(builder.ToString());
        WriteEntry(writer, elementName, className);
    }

    private StreamWriter CreateWriter()
    {
        if (this.dvm != null)
            return new StreamWriter(new MemoryStream());
        else
            return this.dvl;
    }

    private void WriteEntry(StreamWriter writer, string elementName, string className)
    {
        // Without dvm the text stays in dvl, so there is nothing to copy into an entry.
        if (dvm == null)
            return;

        // Flushing pushes the buffered text into the MemoryStream, and rewinding lets CopyTo read
        // it from the start; without these, the copy would find the position at the end and copy
        // nothing.
        writer.Flush();
        writer.BaseStream.Seek(0, SeekOrigin.Begin);

        try
        {
            var entry = dvm.CreateEntry(Path.Combine(elementName, NameFormatter.lze(className, false) + ".cs"), CompressionLevel.Optimal);
            Stream entryStream = entry.Open();
            using (entryStream)
            {
                writer.BaseStream.CopyTo(entryStream);
            }
        }
        catch (Exception)
        {
        }
    }
}
