/*
 * Builds generated source text for one context by joining a header and a body that subclasses
 * supply, and gives subclasses a helper that turns member names into formatted accessor lines.
 * Generate calls BuildHeader, then BuildBody, and pairs the joined text with the context key.
 * CollectMemberNames takes one descriptor per distinct field type from the relations and report
 * rows, skips long-typed fields, and passes each member alias to AddMemberInstruction.
 * AddMemberInstruction drops names already seen and throws on reserved type names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal abstract class
SchemaBuilder
{
    public sealed class MessageCollector
    {
        /// <summary>
        /// Starts empty, and each non-keyword member name that is seen for the first time adds one
        /// line.
        /// </summary>
        public List<string> Items = new List<string>();
    }

    /// <summary>
    /// Report rows whose argument types and field type are scanned after Relations in
    /// CollectFieldDescriptors.
    /// </summary>
    protected readonly List<ReportRow> Entries;
    /// <summary>
    /// Scanned first in CollectFieldDescriptors, so these descriptors are kept when a report row
    /// repeats one of their types.
    /// </summary>
    protected readonly List<MemberArgument> Relations;
    
    private readonly PathRewriter      context;
    /// <summary>
    /// Type names that EnsureNotReserved refuses, matched against the part of the name before the
    /// separator.
    /// </summary>
    private readonly HashSet<string>   reservedNames = new HashSet<string>
    {
        ResourceStrings.LookupString(-337297099),
    };

    public SchemaBuilder(PathRewriter pythonGenerationHelper, List<ReportRow> pythonFormFacets, List<MemberArgument> pythonPrimitives)
    {
        context = pythonGenerationHelper;
        Entries = pythonFormFacets;
        Relations = pythonPrimitives;
    }

    public PathRewriter GetContext()
    {
        return context;
    }

    protected abstract StringBuilder BuildHeader(bool isTopLevelEngine);

    /// <summary>
    /// The header is appended before the body, and the third value of the triple is always empty.
    /// </summary>
    public StringTriple Generate(bool isTopLevelEngine)
    {
        StringBuilder nestedSites = BuildHeader(isTopLevelEngine);
        StringBuilder currentSite = BuildBody();

        StringBuilder whole = new StringBuilder();
        whole.Append(nestedSites);
        whole.Append(currentSite);
            
        return new StringTriple(GetContext().GetKey(), whole.ToString(), string.Empty);
    }

    protected abstract StringBuilder BuildBody();

    protected MessageCollector CollectMemberNames()
    {
        MessageCollector visitor = new MessageCollector
        {
            Items = new List<string>()
        };

        // Shared across every field type, so a member name is emitted once for the first type that
        // has it, even when later types repeat it.
        var mmm = new HashSet<string>();

        foreach (FieldDescriptor yo in CollectFieldDescriptors())
        {
            // LongId and long fields add no member lines.
            if (yo.GetFieldType() == typeof(LongId) || yo.GetFieldType() == typeof(long))
            {
                continue;
            }
            
            Type           type = yo.IsGeneric ? ContractWriter.ResolveDictionaryValue(yo.GetFieldType()) : yo.GetFieldType();
            // Generic fields contribute the type returned by
            // ContractWriter.ResolveDictionaryValue, not their own type, and one alias is filtered
            // out here.
            List<string>   colorMembers = SchemaTypeFactory.CreateContract(type, FilterFlags.Fields | FilterFlags.Properties).Aliases().Where(x => x != ResourceStrings.LookupString(-337295663)).ToList();

            foreach (string colorMember in colorMembers)
            {
                if (colorMember != ResourceStrings.LookupString(-337295675))
                {
                    AddMemberInstruction(mmm, colorMember, type, visitor.Items);
                }
            }
        }

        return visitor;
    }

    private void EnsureNotReserved(string name)
    {
        // Cuts the name at the first separator: if the separator is at index 3, only the first
        // three characters are checked.
        int indexOfParenthesis = name.IndexOf(ResourceStrings.LookupString(-337285252));
        string typeName = indexOfParenthesis != -1 ? name.Substring(0, indexOfParenthesis) : name;

        if (reservedNames.Contains(typeName))
        {
            // Throwing here aborts the whole CollectMemberNames call, so no partial list is
            // returned.
            throw new InvalidCastException(ResourceStrings.LookupString(-337297113) + typeName + ResourceStrings.LookupString(-337297125));
        }
    }

    private void AddMemberInstruction(HashSet<string> visited, string colorMember, Type typeWithColor, List<string> instructions)
    {
        // The visited check runs before the keyword check, so a keyword name also blocks later
        // occurrences.
        if (visited.Contains(colorMember))
        {
            return;
        }
        
        visited.Add(colorMember);

        if (!SchemaTypeFactory.IsKeyword(colorMember))
        {
            // The type's name is checked, not the member's name.
            EnsureNotReserved(typeWithColor.Name);

            string @namespace = SchemaTypeFactory.GetNamespacePath(typeWithColor);
            string accessor = ResourceStrings.LookupString(-337373106);
                
            // The scheme prefix is added only when the context does not already hold this raw
            // namespace.
            if (!GetContext().ContainsKeyIn(@namespace))
            {
                accessor += ResourceStrings.LookupString(-337296941) + GetContext().GetScheme() + ResourceStrings.LookupString(-337367521);
            }

            // Replacements are applied after the lookup, so the lookup uses the namespace before
            // rewriting.
            @namespace = GetContext().ApplyReplacements(@namespace);
            accessor += @namespace + ResourceStrings.LookupString(-337367521) + SchemaTypeFactory.ResolvePropertyName(colorMember, false) + ResourceStrings.LookupString(-337373106);
            // The braces are passed as format arguments, so the format string does not need to
            // escape them.
            instructions.Add(string.Format(ResourceStrings.LookupString(-337296956), '{', colorMember, '}', accessor));
        }
    }

    private List<FieldDescriptor> CollectFieldDescriptors()
    {
        Dictionary<string, FieldDescriptor> collected = new Dictionary<string, FieldDescriptor>();
        foreach (MemberArgument primitive in Relations)
        {
            // Keyed by full type name, so the first descriptor seen for a type is kept.
            if (collected.ContainsKey(primitive.ValueType.GetFieldType().FullName))
            {
                continue;
            }
                
                
            collected.Add(primitive.ValueType.GetFieldType().FullName, primitive.ValueType);
        }

        foreach (ReportRow facet in Entries)
        {
            foreach (MemberArgument primitive in facet.Arguments)
            {
                if (!collected.ContainsKey(primitive.ValueType.GetFieldType().FullName))
                {
                    collected.Add(primitive.ValueType.GetFieldType().FullName, primitive.ValueType);
                }
            }

            // Field types are null-checked here, unlike argument types.
            if ((facet.Field.GetFieldType() != null) && !collected.ContainsKey(facet.Field.GetFieldType().FullName))
            {
                collected.Add(facet.Field.GetFieldType().FullName, facet.Field);
            }
        }

        return collected.Values.ToList();
    }
}
