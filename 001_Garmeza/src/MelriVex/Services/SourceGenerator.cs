using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class SourceGenerator : SchemaBuilder
{
    private bool enabled = true;
    private int count = 1;

    public SourceGenerator(PathRewriter rewriter, List<ReportRow> entries, List<MemberArgument> relations)
        : base(rewriter, entries, relations)
    {
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public int GetCount()
    {
        return this.count;
    }

    public void SetCount(int value)
    {
        this.count = value;
    }

    public StringTriple BuildSource(bool includeExtensions)
    {
        StringBuilder header = this.BuildHeader(includeExtensions);
        StringBuilder body = this.BuildBody();
        StringBuilder source = new StringBuilder();
        source.Append(header);
        source.Append(body);
        return new StringTriple(this.GetContext().GetKey(), source.ToString(), string.Empty);
    }

    protected override StringBuilder BuildHeader(bool includeExtensions)
    {
        StringBuilder header = new StringBuilder();
        header.AppendLine(ResourceStrings.LookupString(-337297406));
        if (this.GetContext().IsTrusted)
        {
            header.AppendLine(ResourceStrings.LookupString(-337297327));
            header.AppendLine(ResourceStrings.LookupString(-337297155));
        }
        else if (this.GetContext().IsCached)
        {
            string language = this.GetContext().IsSecure ? ResourceStrings.LookupString(-337296599) : ResourceStrings.LookupString(-337296582);
            header.AppendLine(ResourceStrings.LookupString(-337296610) + language + ResourceStrings.LookupString(-337296523));
            header.AppendLine(ResourceStrings.LookupString(-337296559) + language + ResourceStrings.LookupString(-337296468));
        }
        else if (this.GetContext().IsSecure)
        {
            header.AppendLine(ResourceStrings.LookupString(-337296494));
            header.AppendLine(ResourceStrings.LookupString(-337296442));
        }
        else
        {
            header.AppendLine(ResourceStrings.LookupString(-337296494));
            header.AppendLine(ResourceStrings.LookupString(-337296442));
        }

        if (includeExtensions)
        {
            SchemaBuilder.MessageCollector names = this.CollectMemberNames();
            if (this.UsesLongIdTypes())
            {
                header.AppendLine(ResourceStrings.LookupString(-337296771));
            }

            if (this.UsesLongTypes())
            {
                header.AppendLine(ResourceStrings.LookupString(-337296821));
            }

            if (names.Items.Any())
            {
                header.AppendLine(ResourceStrings.LookupString(-337296759));
                foreach (string name in names.Items)
                {
                    header.AppendLine(name);
                }
            }

            header.AppendLine();
        }

        return header;
    }

    private bool UsesLongIdTypes()
    {
        if (this.Relations.Any(
                relation => SourceGenerator.IsLongIdType(relation.ValueType)))
        {
            return true;
        }

        return this.Entries.Where(
                entry => string.IsNullOrEmpty(entry.Description))
            .Any(
                entry => SourceGenerator.IsLongIdType(entry.ReturnType) || entry.Parameters.Any(
                    member => SourceGenerator.IsLongIdType(
                        member.ValueType)));
    }

    private bool UsesLongTypes()
    {
        if (this.Relations.Any(
                relation => SourceGenerator.IsLongType(relation.ValueType)))
        {
            return true;
        }

        return this.Entries.Where(
                entry => string.IsNullOrEmpty(entry.Description))
            .Any(
                entry => SourceGenerator.IsLongType(entry.ReturnType) || entry.Parameters.Any(
                    member => SourceGenerator.IsLongType(
                        member.ValueType)));
    }

    private static bool IsLongIdType(FieldDescriptor descriptor)
    {
        if (descriptor == null)
        {
            return false;
        }

        if (descriptor.GetFieldType() == typeof(LongId) || descriptor.GetFieldType() == typeof(LongId?) || descriptor.ElementType == typeof(LongId) || descriptor.ElementType == typeof(LongId?))
        {
            return true;
        }

        if (descriptor.IsGeneric && descriptor.GetGenericArgumentTypes() != null)
        {
            Type[] argumentTypes = descriptor.GetGenericArgumentTypes();

            return argumentTypes.Any(
                type => type == typeof(LongId) || type == typeof(LongId?));
        }

        return false;
    }

    private static bool IsLongType(FieldDescriptor descriptor)
    {
        if (descriptor == null)
        {
            return false;
        }

        if (descriptor.GetFieldType() == typeof(long) || descriptor.GetFieldType() == typeof(long?) || descriptor.ElementType == typeof(long) ||
            descriptor.ElementType == typeof(long?))
        {
            return true;
        }

        if (descriptor.IsGeneric && descriptor.GetGenericArgumentTypes() != null)
        {
            Type[] argumentTypes = descriptor.GetGenericArgumentTypes();

            return argumentTypes.Any(
                type => type == typeof(long) || type == typeof(long?));
        }

        return false;
    }

    protected override StringBuilder BuildBody()
    {
        SourceGenerator.MemberWriter writer = new SourceGenerator.MemberWriter();
        writer.Output = new StringBuilder();
        writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337296657), this.GetContext().GetKey(), '{'));
        writer.Output.AppendLine();
        if (!this.GetContext().IsTrusted)
        {
            if (!this.GetContext().IsCached)
            {
                writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337296686), this.GetCount()));
                writer.Output.AppendLine(ResourceStrings.LookupString(-337289952));
                this.Relations.ForEach(writer.WriteTypedMember);
                writer.Output.AppendLine(ResourceStrings.LookupString(-337289866));
            }
        }

        if (!string.IsNullOrEmpty(this.GetContext().Target))
        {
            writer.Output.AppendLine(ResourceStrings.LookupString(-337289880) + this.GetContext().Target + ResourceStrings.LookupString(-337289795));
        }

        writer.Output.AppendLine();
        List<string> parameters = (from relation in this.Relations
                                   let propertyName = SchemaTypeFactory.ResolvePropertyName(relation.Name, false)
                                   let typeName = SchemaTypeFactory.CreateContract(relation.ValueType.GetFieldType(), FilterFlags.All).Name()
                                   select string.Format(ResourceStrings.LookupString(-337346260), propertyName, typeName)).ToList();
        string prefix = ResourceStrings.LookupString(-337289802);
        string suffix;
        if (this.GetContext().IsTrusted)
        {
            suffix = ResourceStrings.LookupString(-337289752);
        }
        else if (!this.GetContext().IsCached)
        {
            suffix = ResourceStrings.LookupString(-337289830);
        }
        else
        {
            suffix = ResourceStrings.LookupString(-337289855);
        }

        parameters.Add(prefix + suffix);
        writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337289778), string.Join(ResourceStrings.LookupString(-337375690), parameters), '{'));
        if (!this.GetContext().IsTrusted && !this.GetContext().IsCached)
        {
            writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337290190), '{'));
            this.Relations.ForEach(writer.WriteNamedMember);
            writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337290232), '}'));
        }

        writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337290116), '}'));
        writer.Output.AppendLine();
        string runner = this.GetContext().IsTrusted || this.GetContext().IsCached ? ResourceStrings.LookupString(-337290145) : ResourceStrings.LookupString(-337290121);
        writer.Output.AppendLine(ResourceStrings.LookupString(-337290171) + runner + ResourceStrings.LookupString(-337290109));
        writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337289993), '{'));
        if (!this.GetContext().IsTrusted)
        {
            if (!this.GetContext().IsCached)
            {
                writer.Output.AppendLine(ResourceStrings.LookupString(-337290014) + this.GetContext().GetKey() + ResourceStrings.LookupString(-337290035));
            }
        }

        if (!string.IsNullOrEmpty(this.GetContext().Target))
        {
            writer.Output.AppendLine(ResourceStrings.LookupString(-337289411) + this.GetContext().GetKey() + ResourceStrings.LookupString(-337289430));
        }

        writer.Output.AppendLine(ResourceStrings.LookupString(-337289452));
        if (!this.GetContext().IsTrusted && !this.GetContext().IsCached)
        {
            writer.Output.AppendLine(ResourceStrings.LookupString(-337289349));
            writer.Output.AppendLine(ResourceStrings.LookupString(-337289394));
        }

        writer.Output.AppendLine(ResourceStrings.LookupString(-337289315));
        writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337289218), '}'));
        writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337290116), '}'));
        writer.Output.AppendLine();
        string[] sources = this.BuildEntrySources().ToArray();
        for (int index = 0; index < sources.Length; index++)
        {
            string source = sources[index];
            writer.Output.AppendLine(source);
        }

        writer.Output.AppendLine(string.Format(ResourceStrings.LookupString(-337315853), '}'));
        writer.Output.AppendLine();
        return writer.Output;
    }

    private IEnumerable<string> BuildEntrySources()
    {
        List<string> sources = new List<string>();
        foreach (ReportRow entry in this.Entries)
        {
            SourceGenerator.MethodWriter method = new SourceGenerator.MethodWriter();
            if (string.IsNullOrEmpty(entry.Description))
            {
                method.Writer = new StringBuilder();
                method.IsKeyed = entry.Parameters.Any(
                    member => member.ValueType.GetFormatName().ToLower() == ResourceStrings.LookupString(-337297371));
                if (method.IsKeyed)
                {
                    string[] keys = entry.Parameters.Where(member => member.ValueType.GetFormatName().ToLower() == ResourceStrings.LookupString(-337297371))
                        .Select(member => member.Name)
                        .ToArray();
                    method.keys = keys;
                }
                else
                {
                    method.keys = new string[0];
                }

                method.Writer.AppendLine(ResourceStrings.LookupString(-337289229));
                method.Writer.AppendLine(ResourceStrings.LookupString(-337289242) + entry.Name);
                if (SchemaTypeFactory.IsDecimal(entry.ReturnType.GetFieldType()))
                {
                    method.Writer.AppendLine(ResourceStrings.LookupString(-337289255));
                }

                if (entry.Parameters.Any(
                        member => SchemaTypeFactory.IsDecimal(member.ValueType.GetFieldType())))
                {
                    method.Writer.AppendLine(ResourceStrings.LookupString(-337289636));
                }

                method.Writer.AppendLine(ResourceStrings.LookupString(-337289497));
                string methodName = SchemaTypeFactory.ResolvePropertyName(entry.Name, false);
                string parameterList = BuildParameterList(entry.Parameters);
                if (entry.IsOneWay)
                {
                    method.Writer.AppendLine(string.Format(ResourceStrings.LookupString(-337289510), methodName, parameterList, '{'));
                }
                else
                {
                    method.Writer.AppendLine(string.Format(ResourceStrings.LookupString(-337290949), new object[]
                    {
                        methodName, parameterList, SchemaTypeFactory.CreateContract(entry.ReturnType, FilterFlags.Qualified).Name(), '{'
                    }));
                }

                List<Tuple<bool, MemberArgument>> arguments = entry.Parameters.Select(
                        member => new Tuple<bool, MemberArgument>(false, member))
                    .ToList();
                method.Writer.AppendLine(string.Format(ResourceStrings.LookupString(-337290998), '{'));
                if (arguments.Any())
                {
                    arguments.ForEach(method.WriteParameter);
                }

                method.Writer.AppendLine(string.Format(ResourceStrings.LookupString(-337289218), '}'));
                string target;
                if (this.GetContext().IsTrusted || this.GetContext().IsCached)
                {
                    if (entry.IsOneWay)
                    {
                        target = ResourceStrings.LookupString(-337290903);
                    }
                    else
                    {
                        target = ResourceStrings.LookupString(-337290923);
                    }
                }
                else if (method.IsKeyed)
                {
                    target = ResourceStrings.LookupString(-337290939);
                }
                else
                {
                    target = ResourceStrings.LookupString(-337290837);
                }

                if (method.IsKeyed)
                {
                    method.Writer.AppendLine(ResourceStrings.LookupString(-337290859));
                    method.Writer.AppendLine(ResourceStrings.LookupString(-337290766));
                    foreach (string key in method.keys)
                    {
                        method.Writer.AppendLine(ResourceStrings.LookupString(-337290803) + key +
                            ResourceStrings.LookupString(-337291205) + key + ResourceStrings.LookupString(-337293955));
                    }

                    method.Writer.AppendLine(
                        ResourceStrings.LookupString(-337291219) + target + ResourceStrings.LookupString(-337291256)
                                                                 + entry.Name + ResourceStrings.LookupString(-337291168));
                }
                else
                {
                    method.Writer.AppendLine(ResourceStrings.LookupString(-337291219) + target + ResourceStrings.LookupString(-337291256)
                                                  + entry.Name + ResourceStrings.LookupString(-337291183));
                }

                method.Writer.AppendLine(ResourceStrings.LookupString(-337293507));
                sources.Add(method.Writer.ToString());
            }
        }

        return sources;
    }

    private static string BuildParameterList(List<MemberArgument> members)
    {
        List<string> parameters = new List<string>();
        foreach (MemberArgument member in members)
        {
            string typeName = SchemaTypeFactory.CreateContract(member.ValueType, FilterFlags.None).Name();
            string propertyName = SchemaTypeFactory.ResolvePropertyName(member.Name, false);
            if (member.IsOptional)
            {
                string defaultValue = BuildDefaultValue(member);
                parameters.Add(propertyName + ResourceStrings.LookupString(-337372626) + typeName + ResourceStrings.LookupString(-337293503) + defaultValue);
            }
            else
            {
                parameters.Add(propertyName + ResourceStrings.LookupString(-337372626) + typeName);
            }
        }

        return string.Join(ResourceStrings.LookupString(-337375690), parameters);
    }

    private static string BuildDefaultValue(MemberArgument member)
    {
        if (member.Value == null)
        {
            return ResourceStrings.LookupString(-337322950);
        }

        Type valueType = member.Value.GetType();
        if (valueType == typeof(bool))
        {
            if (!(bool)member.Value)
            {
                return ResourceStrings.LookupString(-337291196);
            }

            return ResourceStrings.LookupString(-337302338);
        }

        if (valueType == typeof(string))
        {
            return string.Format(ResourceStrings.LookupString(-337295712), member.Value);
        }

        if (!valueType.IsEnum)
        {
            return ContractWriter.GetDefaultValueLiteral(member);
        }

        string typeName = SchemaTypeFactory.CreateContract(valueType, FilterFlags.All).Name();
        string valueName = SchemaTypeFactory.ResolvePropertyName(member.Value.ToString(), false);
        string literal = typeName + ResourceStrings.LookupString(-337364304) + valueName;

        return literal;
    }

    private sealed class MemberWriter
    {
        public StringBuilder Output;

        internal void WriteTypedMember(MemberArgument member)
        {
            this.Output.AppendLine(
                ResourceStrings.LookupString(-337295246) + member.Name + ResourceStrings.LookupString(-337372626)
                                   + SchemaTypeFactory.CreateContract(member.ValueType.GetFieldType(), FilterFlags.All).Name()
                                   + ResourceStrings.LookupString(-337327200));
        }

        internal void WriteNamedMember(MemberArgument member)
        {
            this.Output.AppendLine(
                ResourceStrings.LookupString(-337293694) + member.Name + ResourceStrings.LookupString(-337372626)
                                                      + SchemaTypeFactory.ResolvePropertyName(member.Name, false) +
                                                      ResourceStrings.LookupString(-337327200));
        }
    }

    private sealed class MethodWriter
    {
        public bool IsKeyed;
        public string[] keys;
        public StringBuilder Writer;

        internal void WriteParameter(Tuple<bool, MemberArgument> argument)
        {
            string name = argument.Item2.Name;
            string value;
            if (this.IsKeyed && this.keys.Contains(name))
            {
                value = ResourceStrings.LookupString(-337297387) + name +
                        ResourceStrings.LookupString(-337373106);
            }
            else
            {
                value = (argument.Item1 ? ResourceStrings.LookupString(-337297394) : string.Empty) + SchemaTypeFactory.ResolvePropertyName(name, false);
            }

            this.Writer.AppendLine(
                ResourceStrings.LookupString(-337293694) + name + ResourceStrings.LookupString(-337372626) + value +
                ResourceStrings.LookupString(-337327200));
        }
    }
}
