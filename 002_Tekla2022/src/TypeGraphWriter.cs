/*
 * Writes a type graph for rootType to a stream through ZipTypeWriter. A type set is collected from
 * the root, each type is registered with one shared empty options dictionary, each pending type is
 * included, and then the output is written. A null expander or builder is replaced by a trimmed
 * ReferenceExpander or a ReportFactory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class TypeGraphWriter
{
    public static void WriteTypeGraph(Stream stream, Type rootType, string name, ReferenceExpander expander, IReportBuilder reportBuilder, bool leaveOpen)
    {
        ReferenceExpander referenceExpander = expander;
        if (expander == null)
        {
            referenceExpander = new ReferenceExpander();
            referenceExpander.IsTrimmed = true;
        }
        IReportBuilder builder = reportBuilder;
        if (reportBuilder == null)
        {
            builder = new ReportFactory();
        }
        ZipTypeWriter writer = new ZipTypeWriter(referenceExpander, stream, builder, leaveOpen);
        HashSet<Type> types;
        writer.CollectTypes(name, null, null, rootType, true, out types, 0, null);
        Dictionary<string, string> options = new Dictionary<string, string>();
        // Sorting by Name makes the processing order independent of HashSet enumeration; types
        // sharing a name keep the set's unspecified relative order.
        foreach (Type type in types.OrderBy((Type candidate) => candidate.Name))
        {
            writer.RegisterTypeWithOptions(type, options);
        }
        foreach (Type type in writer.PendingTypes.OrderBy((Type candidate) => candidate.Name))
        {
            writer.IncludeType(type);
        }
        writer.WriteOutput();
    }
}
