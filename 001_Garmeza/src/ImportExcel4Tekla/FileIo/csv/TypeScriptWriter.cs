/*
 * Writes declaration text for report rows and reflected types to the base ContractWriter's
 * TextWriter, steered by SettingsStore flags and texts. WriteService writes the import header,
 * then builds the service body: client fields, one constructor and one factory per element list,
 * and each row's methods in three parallel builders gated by GetFlagOne, GetFlagTwo and
 * GetFlagTwelve. WriteType renders enum values and WriteTypeMapped renders data members, and flags
 * or namespace prefixes from GetTextThree can skip either. GetTypeReference reads
 * importedNamespaces, which only WriteImports assigns, so WriteService must run before
 * WriteTypeMapped or any type reference.
 */
using System;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

internal sealed class TypeScriptWriter : ContractWriter {
    private readonly SettingsStore settings;
    private PropertyXmlFile propertyFile;
    /// <summary>
    /// Reassigned by every WriteImports call; defaultImport is appended after the header loop, so
    /// it counts for GetTypeReference's namespace match without being written twice.
    /// </summary>
    private List<string> importedNamespaces;
    /// <summary>
    /// Copies GetFlagThirteen into the base's ValidateMemberNames once; propertyFile may be null,
    /// and then no property entries are added to any method.
    /// </summary>
    public TypeScriptWriter(SettingsStore settings, System.IO.Stream stream, PropertyXmlFile propertyFile) : base(stream, false) {
        this.settings = settings;
        ValidateMemberNames = settings.GetFlagThirteen();
        this.propertyFile = propertyFile;
    }
    /// <summary>
    /// Writes closing lines, then lets the base finish; the first line is dropped under
    /// GetFlagFive, the same flag under which WriteService writes nothing but the import header.
    /// </summary>
    public override void Finish() {
        if (!settings.GetFlagFive()) {
            TextWriter.WriteLine(ResourceStrings.LookupString(-337284713));
        }
        TextWriter.WriteLine(ResourceStrings.LookupString(-337312244));
        base.Finish();
    }
    /// <summary>
    /// Empty override, so type-resolution notifications from the base have no effect in this
    /// writer.
    /// </summary>
    protected override void OnTypeResolved(HashSet<string> names, string name, Type type, bool resolved) {
    }
    protected override void WriteService(string serviceName, IEnumerable<ReportRow> rows, List<ElementListKey> elementLists, HashSet<string> namespaces) {
        // With GetFlagFive only the header is written, with null namespaces, and no service body
        // appears.
        if (settings.GetFlagFive()) {
            WriteImports(null);
            return;
        }
        WriteImports(namespaces);
        StringBuilder code = new StringBuilder();
        // The suffixed name is reused in the header line and in every constructor built by
        // BuildConstructors.
        serviceName += ResourceStrings.LookupString(-337284735);
        // GetFlagNine only changes the ending of the header line; Depth is then embedded in the
        // following line.
        if (settings.GetFlagNine()) {
            code.AppendLine(ResourceStrings.LookupString(-337284618) + serviceName + ResourceStrings.LookupString(-337284637));
        } else {
            code.AppendLine(ResourceStrings.LookupString(-337284618) + serviceName + ResourceStrings.LookupString(-337285088));
        }
        code.AppendLine(ResourceStrings.LookupString(-337284993) + Depth.ToString() + ResourceStrings.LookupString(-337285031));
        string clientName = ResourceStrings.LookupString(-337285038);
        // With one element list the default client name, the same text GetInstanceName(0) returns,
        // is used and not declared; with two or more, an alternate name is declared here and each
        // constructor writes a line pairing it with its list's instance name.
        if (elementLists.Count > 1) {
            clientName = ResourceStrings.LookupString(-337285053);
            code.AppendLine(ResourceStrings.LookupString(-337284951) + clientName + ResourceStrings.LookupString(-337320316));
        }
        WriteClientSetup(code, serviceName, elementLists, clientName);
        // Three alternative method renderings are built in step; only those enabled by GetFlagOne,
        // GetFlagTwo and GetFlagTwelve reach the output.
        StringBuilder firstMethods = new StringBuilder();
        StringBuilder secondMethods = new StringBuilder();
        StringBuilder thirdMethods = new StringBuilder();
        foreach (ReportRow row in rows) {
            // An aliased row produces just one class-body line pairing its name with the alias,
            // and no methods.
            if (row.Alias != null) {
                code.AppendLine(ResourceStrings.LookupString(-337284871) + row.Name + ResourceStrings.LookupString(-337284887) + row.Alias + ResourceStrings.LookupString(-337367624));
            } else {
                // isVoid compares the result's format name with a fixed looked-up name; for void
                // rows genericSuffix stays empty in the second and third renderings.
                bool isVoid = row.ResultType.GetFormatName() == ResourceStrings.LookupString(-337284911);
                string returnType = GetTypeReference(row.ResultType);
                string genericSuffix = isVoid ? string.Empty : ResourceStrings.LookupString(-337320144) + returnType + ResourceStrings.LookupString(-337310613);
                // A blank line goes before each method in the first and third renderings only.
                firstMethods.AppendLine();
                thirdMethods.AppendLine();
                int argumentCount;
                string entry;
                // Property entries need GetFlagFourteen and a propertyFile. The lookup counts only
                // arguments without a default, so a row with three arguments, one of them
                // defaulted, asks for count 2; a null entry adds nothing.
                if (settings.GetFlagFourteen() && propertyFile != null) {
                    argumentCount = row.Arguments.Count(argument => argument.DefaultValue == null);
                    entry = propertyFile.FormatEntry(row.Name, argumentCount);
                    if (entry != null) {
                        if (settings.GetFlagTwelve()) {
                            thirdMethods.Append(entry);
                        }
                        if (settings.GetFlagOne()) {
                            firstMethods.Append(entry);
                        }
                    }
                }
                // Collects the per-argument fragments that string.Format later places into the
                // call.
                StringBuilder arguments = new StringBuilder();
                // IsNotImplemented or GetFlagThree inserts the same extra fragment into all three
                // signatures.
                firstMethods.Append(ResourceStrings.LookupString(-337284924) + (row.IsNotImplemented || settings.GetFlagThree() ? ResourceStrings.LookupString(-337284300) : string.Empty) + returnType + ResourceStrings.LookupString(-337367599) + row.Name + ResourceStrings.LookupString(-337355847));
                thirdMethods.Append(ResourceStrings.LookupString(-337284309) + (row.IsNotImplemented || settings.GetFlagThree() ? ResourceStrings.LookupString(-337284300) : string.Empty) + ResourceStrings.LookupString(-337284335) + genericSuffix + ResourceStrings.LookupString(-337367599) + row.Name + ResourceStrings.LookupString(-337284348));
                secondMethods.Append(ResourceStrings.LookupString(-337284231) + (row.IsNotImplemented || settings.GetFlagThree() ? ResourceStrings.LookupString(-337284300) : string.Empty) + ResourceStrings.LookupString(-337284246) + row.Name + ResourceStrings.LookupString(-337355847));
                bool first = true;
                // Arguments with a DefaultValue never become parameters or call fragments; each
                // instead writes a class-body line combining its name, the row name and that
                // default.
                foreach (MemberArgument argument in row.Arguments) {
                    if (argument.DefaultValue != null) {
                        code.AppendLine(ResourceStrings.LookupString(-337284261) + argument.Name + ResourceStrings.LookupString(-337318070) + row.Name + ResourceStrings.LookupString(-337284163) + argument.DefaultValue + ResourceStrings.LookupString(-337367624));
                    } else {
                        // A separator goes before every parameter but the first. first stays true
                        // when no parameter was written, and that later picks the option text and
                        // the second rendering's separator.
                        if (!first) {
                            firstMethods.Append(ResourceStrings.LookupString(-337375690));
                            secondMethods.Append(ResourceStrings.LookupString(-337375690));
                            thirdMethods.Append(ResourceStrings.LookupString(-337375690));
                        }
                        first = false;
                        string argumentType = GetTypeReference(argument.ValueType);
                        firstMethods.Append(argumentType + ResourceStrings.LookupString(-337367599) + argument.Name);
                        secondMethods.Append(argumentType + ResourceStrings.LookupString(-337367599) + argument.Name);
                        thirdMethods.Append(argumentType + ResourceStrings.LookupString(-337367599) + argument.Name);
                        // When NeedsConversion holds, an extra fragment goes in front of the
                        // argument's call fragment.
                        arguments.Append(ResourceStrings.LookupString(-337284185) + (NeedsConversion(argument) ? ResourceStrings.LookupString(-337284209) : string.Empty) + ResourceStrings.LookupString(-337284100) + argument.Name + ResourceStrings.LookupString(-337284107) + argument.Name + ResourceStrings.LookupString(-337355855));
                    }
                }
                // Options add a fragment to the call and, in the first rendering only, a trailing
                // parameter whose text depends on whether other parameters came before.
                if (row.HasOptions) {
                    arguments.Append(ResourceStrings.LookupString(-337284113));
                    firstMethods.Append(first ? ResourceStrings.LookupString(-337284576) : ResourceStrings.LookupString(-337284157));
                }
                firstMethods.AppendLine(ResourceStrings.LookupString(-337284597));
                thirdMethods.AppendLine(ResourceStrings.LookupString(-337284597));
                // The second rendering ends its parameters with a separator whenever any exist,
                // because a fixed tail carrying genericSuffix follows.
                if (!first) {
                    secondMethods.Append(ResourceStrings.LookupString(-337375690));
                }
                secondMethods.AppendLine(ResourceStrings.LookupString(-337284481) + genericSuffix + ResourceStrings.LookupString(-337284538));
                // Unimplemented rows get the same one-line body naming the row in all three
                // renderings, and no call.
                if (row.IsNotImplemented) {
                    string msg = ResourceStrings.LookupString(-337284429) + row.Name + ResourceStrings.LookupString(-337284473);
                    firstMethods.AppendLine(msg);
                    thirdMethods.AppendLine(msg);
                    secondMethods.AppendLine(msg);
                } else {
                    // Placeholders 0, 1 and 2 take the client name, the row name and the collected
                    // argument fragments; modifier is empty unless GetFlagEight is set.
                    string call = string.Format(ResourceStrings.LookupString(-337284386), clientName, row.Name, arguments);
                    string modifier = settings.GetFlagEight() ? ResourceStrings.LookupString(-337284406) : string.Empty;
                    // Async rows wrap the call differently in the first and third renderings and
                    // add a result line only when non-void; sync rows always add a return line
                    // with returnType.
                    if (row.IsAsync) {
                        firstMethods.AppendLine(ResourceStrings.LookupString(-337294026) + call + ResourceStrings.LookupString(-337293955));
                        thirdMethods.AppendLine(ResourceStrings.LookupString(-337293962) + modifier + call + ResourceStrings.LookupString(-337293955));
                        if (!isVoid) {
                            firstMethods.AppendLine(ResourceStrings.LookupString(-337293904) + returnType + ResourceStrings.LookupString(-337293918) + returnType + ResourceStrings.LookupString(-337293827));
                            thirdMethods.AppendLine(ResourceStrings.LookupString(-337293904) + returnType + ResourceStrings.LookupString(-337293918) + returnType + ResourceStrings.LookupString(-337293827));
                        }
                    } else {
                        firstMethods.AppendLine(ResourceStrings.LookupString(-337294287) + call + ResourceStrings.LookupString(-337320316));
                        thirdMethods.AppendLine(ResourceStrings.LookupString(-337294287) + call + ResourceStrings.LookupString(-337320316));
                        firstMethods.AppendLine(ResourceStrings.LookupString(-337294311) + returnType + ResourceStrings.LookupString(-337294210));
                        // GetFlagEight also threads modifier into the third rendering's sync
                        // return line.
                        if (settings.GetFlagEight()) {
                            thirdMethods.AppendLine(ResourceStrings.LookupString(-337294232) + returnType + ResourceStrings.LookupString(-337294272) + modifier + ResourceStrings.LookupString(-337294151));
                        } else {
                            thirdMethods.AppendLine(ResourceStrings.LookupString(-337294232) + returnType + ResourceStrings.LookupString(-337294210));
                        }
                    }
                    // The second rendering shares one call line for async and sync rows and marks
                    // async only in its return line.
                    secondMethods.AppendLine(ResourceStrings.LookupString(-337294287) + call + ResourceStrings.LookupString(-337320316));
                    secondMethods.AppendLine(ResourceStrings.LookupString(-337294167) + (row.IsAsync ? ResourceStrings.LookupString(-337294189) : string.Empty) + genericSuffix + ResourceStrings.LookupString(-337294201));
                }
                // Each rendering closes its method here, whether the row is implemented or not.
                firstMethods.AppendLine(ResourceStrings.LookupString(-337294120));
                thirdMethods.AppendLine(ResourceStrings.LookupString(-337294120));
                secondMethods.AppendLine(ResourceStrings.LookupString(-337294120));
            }
        }
        // firstMethods is appended as is, while the second and third renderings get a trailing
        // line break.
        if (settings.GetFlagOne()) {
            code.Append(firstMethods.ToString());
        }
        if (settings.GetFlagTwo()) {
            code.AppendLine(secondMethods.ToString());
        }
        if (settings.GetFlagTwelve()) {
            code.AppendLine(thirdMethods.ToString());
        }
        // Closes the body, writes it, then writes two fixed trailing lines.
        code.AppendLine(ResourceStrings.LookupString(-337294126));
        TextWriter.WriteLine(code);
        TextWriter.WriteLine(ResourceStrings.LookupString(-337293507));
        TextWriter.WriteLine(ResourceStrings.LookupString(-337293514));
    }
    /// <summary>
    /// Returns true only for a primitive descriptor that is neither hidden nor a key and whose
    /// decorated name matches neither of two looked-up names; the same rule marks arguments in
    /// calls and elements in factories.
    /// </summary>
    private static bool NeedsConversion(MemberArgument argument) {
        if (argument.ValueType.Category != FieldCategory.Primitive) {
            return false;
        }
        if (argument.ValueType.IsHidden) {
            return false;
        }
        if (argument.ValueType.IsKey) {
            return false;
        }
        if (StringExtensions2.Decorate(argument.ValueType, null) != ResourceStrings.LookupString(-337293547)) {
            return StringExtensions2.Decorate(argument.ValueType, null) != ResourceStrings.LookupString(-337293558);
        }
        return false;
    }
    /// <summary>
    /// Index 0, or any negative index, maps to the default client name; other indexes format
    /// index+1, so index 1 yields number 2 and index 2 yields number 3.
    /// </summary>
    private static string GetInstanceName(int index) {
        if (index <= 0) {
            return ResourceStrings.LookupString(-337285038);
        }
        return string.Format(ResourceStrings.LookupString(-337293447), index + 1);
    }
    /// <summary>
    /// All three parts are built before anything is appended; the output order is fields,
    /// constructors, a fixed line, a blank line, then factories.
    /// </summary>
    private void WriteClientSetup(StringBuilder code, string serviceName, List<ElementListKey> elementLists, string clientName) {
        string fields = BuildFields(elementLists);
        string factories = BuildFactories(elementLists);
        string constructors = BuildConstructors(serviceName, elementLists, clientName);
        code.AppendLine(fields).Append(constructors).AppendLine(ResourceStrings.LookupString(-337293467)).AppendLine().Append(factories);
    }
    /// <summary>
    /// Builds one constructor per element list. Parameters use the decorated element type with no
    /// prefix, and each element adds a matching body line; body is cleared per list while result
    /// accumulates.
    /// </summary>
    private string BuildConstructors(string serviceName, List<ElementListKey> elementLists, string clientName) {
        StringBuilder body = new StringBuilder();
        StringBuilder result = new StringBuilder();
        bool multiple = elementLists.Count > 1;
        for (int index = 0; index < elementLists.Count; index++) {
            ElementListKey elementList = elementLists[index];
            result.Append(ResourceStrings.LookupString(-337284924) + serviceName + ResourceStrings.LookupString(-337355847));
            body.Clear();
            bool first = true;
            foreach (MemberArgument element in elementList.Elements) {
                if (!first) {
                    result.Append(ResourceStrings.LookupString(-337375690));
                }
                first = false;
                result.Append(StringExtensions2.Decorate(element.ValueType, null) + ResourceStrings.LookupString(-337367599) + element.Name);
                body.AppendLine(ResourceStrings.LookupString(-337293490) + element.Name + ResourceStrings.LookupString(-337293503) + element.Name + ResourceStrings.LookupString(-337320316));
            }
            // A separator follows the last parameter when there is one, before the chosen ending.
            if (!first) {
                result.Append(ResourceStrings.LookupString(-337375690));
            }
            // Endings are chosen by precedence: GetFlagTen, then a non-empty GetTextOne, then
            // GetFlagEight, which also adds a body line, and otherwise two fixed lines.
            if (settings.GetFlagTen()) {
                result.AppendLine(ResourceStrings.LookupString(-337293381));
            } else if (!string.IsNullOrEmpty(settings.GetTextOne())) {
                result.AppendLine(ResourceStrings.LookupString(-337293345) + settings.GetTextOne() + ResourceStrings.LookupString(-337293779));
            } else if (settings.GetFlagEight()) {
                result.AppendLine(ResourceStrings.LookupString(-337293790));
                body.AppendLine(ResourceStrings.LookupString(-337293735));
            } else {
                result.AppendLine(ResourceStrings.LookupString(-337293644)).AppendLine(ResourceStrings.LookupString(-337293688));
            }
            // With several lists, each constructor writes a line pairing clientName with its own
            // instance: list 0 gets the default name, list 1 the one numbered 2.
            if (multiple) {
                string instanceName = GetInstanceName(index);
                body.AppendLine(ResourceStrings.LookupString(-337293694) + clientName + ResourceStrings.LookupString(-337293503) + instanceName + ResourceStrings.LookupString(-337320316));
            }
            result.Append(body).AppendLine(ResourceStrings.LookupString(-337294120)).AppendLine();
        }
        return result.ToString();
    }
    private string BuildFields(List<ElementListKey> elementLists) {
        // Fields are deduplicated by runtime type and name across all lists, so an element shared
        // by two lists yields one field, while the same name with another type yields two.
        HashSet<(Type, string)> seen = new HashSet<(Type, string)>();
        StringBuilder fields = new StringBuilder();
        foreach (MemberArgument element in elementLists.SelectMany(list => list.Elements)) {
            (Type, string) key = (element.ValueType.GetFieldType(), element.Name);
            if (!seen.Contains(key)) {
                fields.AppendLine(ResourceStrings.LookupString(-337293580) + StringExtensions2.Decorate(element.ValueType, null) + ResourceStrings.LookupString(-337293593) + element.Name + ResourceStrings.LookupString(-337320316));
                seen.Add(key);
            }
        }
        // GetFlagEight adds one more fixed field.
        if (settings.GetFlagEight()) {
            fields.AppendLine(ResourceStrings.LookupString(-337293608));
        }
        return fields.ToString();
    }
    /// <summary>
    /// Builds one factory per list, named by GetInstanceName like the constructors, with one line
    /// per element that includes the conversion fragment when NeedsConversion holds.
    /// </summary>
    private static string BuildFactories(List<ElementListKey> elementLists) {
        StringBuilder factories = new StringBuilder();
        for (int index = 0; index < elementLists.Count; index++) {
            string instanceName = GetInstanceName(index);
            factories.AppendLine(ResourceStrings.LookupString(-337295063) + instanceName + ResourceStrings.LookupString(-337295093)).AppendLine(ResourceStrings.LookupString(-337293688)).AppendLine(ResourceStrings.LookupString(-337294985));
            foreach (MemberArgument element in elementLists[index].Elements) {
                string conversion = NeedsConversion(element) ? ResourceStrings.LookupString(-337284209) : string.Empty;
                factories.AppendLine().AppendLine(ResourceStrings.LookupString(-337294928) + conversion + ResourceStrings.LookupString(-337284100) + element.Name + ResourceStrings.LookupString(-337294952) + element.Name + ResourceStrings.LookupString(-337293955));
            }
            factories.AppendLine(ResourceStrings.LookupString(-337294957)).AppendLine(ResourceStrings.LookupString(-337294120)).AppendLine();
        }
        return factories.ToString();
    }
    public override void WriteType(Type type) {
        // The filter carries the type into the prefix predicate used by Any below; GetFlagFour
        // suppresses all enum output.
        TypeScriptWriter.NamespacePrefixFilter filter = new TypeScriptWriter.NamespacePrefixFilter();
        filter.Type = type;
        if (settings.GetFlagFour()) {
            return;
        }
        // GetTextThree is split on a separator into namespace prefixes, and a type in any matching
        // namespace is skipped; an empty segment, such as one after a trailing separator, matches
        // every namespace.
        if (!string.IsNullOrWhiteSpace(settings.GetTextThree()) && settings.GetTextThree().Split(new string[]{ResourceStrings.LookupString(-337300863)}, StringSplitOptions.None).Any(filter.StartsWithPrefix)) {
            return;
        }
        // GetEnumName adds the GetTextFive prefix when it is set, which matches the prefix
        // GetTypeReference gives enum references.
        string enumName = GetEnumName(filter.Type);
        TextWriter.WriteLine(ResourceStrings.LookupString(-337294849));
        TextWriter.WriteLine(ResourceStrings.LookupString(-337295348) + enumName + ResourceStrings.LookupString(-337295240));
        // An enum's public static members are its named values. Each is parsed by name and
        // converted to int, which throws for values outside the int range.
        foreach (MemberInfo member in filter.Type.GetMembers(BindingFlags.Static | BindingFlags.Public)) {
            int value = Convert.ToInt32(System.Enum.Parse(filter.Type, member.Name));
            TextWriter.WriteLine(ResourceStrings.LookupString(-337295246) + member.Name + ResourceStrings.LookupString(-337293503) + value + ResourceStrings.LookupString(-337327200));
        }
        TextWriter.WriteLine(ResourceStrings.LookupString(-337295253));
    }
    /// <summary>
    /// Skips Stream, every type under GetFlagSix, and types in GetTextThree namespaces, using the
    /// same prefix test as WriteType.
    /// </summary>
    public override void WriteTypeMapped(Type type, Dictionary<string, string> mappings = null) {
        TypeScriptWriter.ExcludedNamespaceFilter filter = new TypeScriptWriter.ExcludedNamespaceFilter();
        filter.Type = type;
        if (filter.Type == typeof(System.IO.Stream)) {
            return;
        }
        if (settings.GetFlagSix()) {
            return;
        }
        if (!string.IsNullOrWhiteSpace(settings.GetTextThree()) && settings.GetTextThree().Split(new string[]{ResourceStrings.LookupString(-337300863)}, StringSplitOptions.None).Any(filter.IsExcludedNamespace)) {
            return;
        }
        string typeName;
        // A non-blank GetTextFive is prefixed to the mapped type name.
        if (string.IsNullOrWhiteSpace(settings.GetTextFive())) {
            typeName = GetMappedTypeName(filter.Type, mappings);
        } else {
            typeName = settings.GetTextFive() + GetMappedTypeName(filter.Type, mappings);
        }
        TextWriter.WriteLine(ResourceStrings.LookupString(-337294849));
        TextWriter.WriteLine(ResourceStrings.LookupString(-337284618) + typeName + ResourceStrings.LookupString(-337295240));
        // Members come from GetDataMembers with a fresh name set, and each type reference goes
        // through GetTypeReference.
        foreach (MemberArgument member in GetDataMembers(filter.Type, mappings, new HashSet<string>())) {
            string memberType = GetTypeReference(member.ValueType);
            // A member that has a default and is not params is written with that default and
            // nothing else.
            if (member.DefaultValue != null && !member.IsParams) {
                TextWriter.WriteLine(ResourceStrings.LookupString(-337295267) + memberType + ResourceStrings.LookupString(-337367599) + member.Name + ResourceStrings.LookupString(-337295285) + member.DefaultValue);
                continue;
            }
            // Collection members use their own declaration form, without the marker or ending
            // choice below.
            if (member.ValueType.Category == FieldCategory.Collection) {
                TextWriter.WriteLine(ResourceStrings.LookupString(-337295188) + memberType + ResourceStrings.LookupString(-337367599) + member.Name + ResourceStrings.LookupString(-337295202));
            } else {
                // Params members first write two lines around DefaultValue and have IsEmitted
                // cleared on the member object itself.
                if (member.IsParams) {
                    member.IsEmitted = false;
                    TextWriter.WriteLine(ResourceStrings.LookupString(-337295229) + member.DefaultValue + ResourceStrings.LookupString(-337295121));
                    TextWriter.WriteLine(ResourceStrings.LookupString(-337295137) + member.DefaultValue + ResourceStrings.LookupString(-337294586));
                }
                // A marker line precedes every member that is not emitted, whether it was cleared
                // just above or was already false.
                if (!member.IsEmitted) {
                    TextWriter.WriteLine(ResourceStrings.LookupString(-337294472));
                }
                // GetFlagSeven chooses the line ending of each plain member declaration.
                TextWriter.WriteLine(ResourceStrings.LookupString(-337284924) + memberType + ResourceStrings.LookupString(-337367599) + member.Name + (settings.GetFlagSeven() ? ResourceStrings.LookupString(-337294511) : ResourceStrings.LookupString(-337320316)));
            }
        }
        TextWriter.WriteLine(ResourceStrings.LookupString(-337295253));
    }
    /// <summary>
    /// The header comes first. With GetFlagEleven only GetTextFour appears; otherwise it is
    /// preceded by DateTime.Now formatted with a looked-up pattern, so the output differs between
    /// runs.
    /// </summary>
    private void WriteImports(HashSet<string> namespaces) {
        StringBuilder header = new StringBuilder();
        if (settings.GetFlagEleven()) {
            header.AppendLine(ResourceStrings.LookupString(-337294402) + settings.GetTextFour() + ResourceStrings.LookupString(-337367624));
        } else {
            header.AppendLine(ResourceStrings.LookupString(-337294425) + DateTime.Now.ToString(ResourceStrings.LookupString(-337294445)) + ResourceStrings.LookupString(-337294347) + settings.GetTextFour() + ResourceStrings.LookupString(-337367624));
        }
        // Fixed entries come first, then the optional ones for GetFlagTwelve and GetFlagEight,
        // more fixed ones, the GetTextThree segments and finally the service's namespaces.
        importedNamespaces = new List<string>{ResourceStrings.LookupString(-337294358), ResourceStrings.LookupString(-337294369), ResourceStrings.LookupString(-337294792), ResourceStrings.LookupString(-337294821)};
        if (settings.GetFlagTwelve()) {
            importedNamespaces.Add(ResourceStrings.LookupString(-337294847));
        }
        if (settings.GetFlagEight()) {
            importedNamespaces.Add(ResourceStrings.LookupString(-337294746));
        }
        importedNamespaces.Add(ResourceStrings.LookupString(-337294772));
        importedNamespaces.Add(ResourceStrings.LookupString(-337294661));
        importedNamespaces.Add(ResourceStrings.LookupString(-337294695));
        importedNamespaces.Add(ResourceStrings.LookupString(-337294593));
        if (!string.IsNullOrWhiteSpace(settings.GetTextThree())) {
            List<string> extraNamespaces = settings.GetTextThree().Split(new string[]{ResourceStrings.LookupString(-337300863)}, StringSplitOptions.None).ToList();
            importedNamespaces.AddRange(extraNamespaces);
        }
        if (namespaces != null) {
            importedNamespaces.AddRange(namespaces);
        }
        // Distinct drops duplicates, so a namespace listed both by settings and by the service is
        // written once.
        foreach (string importedNamespace in importedNamespaces.Distinct()) {
            header.AppendLine(ResourceStrings.LookupString(-337294618) + importedNamespace + ResourceStrings.LookupString(-337320316));
        }
        // A blank GetTextTwo falls back to a fixed name. It is added to the list only after the
        // loop, so only the final line writes it.
        string defaultImport = string.IsNullOrEmpty(settings.GetTextTwo()) ? ResourceStrings.LookupString(-337294629) : settings.GetTextTwo();
        importedNamespaces.Add(defaultImport);
        header.AppendLine(ResourceStrings.LookupString(-337294645) + defaultImport + ResourceStrings.LookupString(-337296075));
        TextWriter.Write(header);
    }
    private string GetTypeReference(FieldDescriptor descriptor) {
        TypeScriptWriter.NamespaceMatcher matcher = new TypeScriptWriter.NamespaceMatcher();
        matcher.Member = descriptor;
        // Matches the descriptor's runtime namespace exactly against any imported entry, unlike
        // the prefix test in WriteType.
        bool imported = importedNamespaces.Any(matcher.IsInSameNamespace);
        bool usePrefix;
        // A prefix needs a non-blank GetTextFive and a type that is not imported: complex types
        // qualify unless GetFlagSix is set, enums unless GetFlagFour is set, which matches the
        // prefix WriteTypeMapped and WriteType give those declarations.
        if (imported || string.IsNullOrWhiteSpace(settings.GetTextFive())) {
            usePrefix = false;
        } else if (matcher.Member.Category == FieldCategory.Complex && !settings.GetFlagSix()) {
            usePrefix = true;
        } else if (matcher.Member.Category == FieldCategory.Enum) {
            usePrefix = !settings.GetFlagFour();
        } else {
            usePrefix = false;
        }
        if (usePrefix) {
            return StringExtensions2.Decorate(matcher.Member, settings.GetTextFive());
        }
        // For an imported enum, the descriptor's Name is overwritten with the runtime type's
        // simple name; this changes the descriptor itself, so any later use of it sees the new
        // Name.
        if (imported && matcher.Member.Category == FieldCategory.Enum) {
            matcher.Member.Name = matcher.Member.GetFieldType().Name;
        }
        return StringExtensions2.Decorate(matcher.Member, null);
    }
    private string GetEnumName(Type type) {
        if (string.IsNullOrWhiteSpace(settings.GetTextFive())) {
            return GetTypeName(type);
        }
        return settings.GetTextFive() + GetTypeName(type);
    }
    /// <summary>
    /// Holds the Type tested by Any in WriteType; it returns true when that type's namespace starts
    /// with the given prefix.
    /// </summary>
    private sealed class NamespacePrefixFilter {
        public Type Type;
        internal bool StartsWithPrefix(string prefix) {
            return Type.Namespace.StartsWith(prefix);
        }
    }
    /// <summary>
    /// Applies the same prefix test as NamespacePrefixFilter and is used by WriteTypeMapped.
    /// </summary>
    private sealed class ExcludedNamespaceFilter {
        public Type Type;
        internal bool IsExcludedNamespace(string prefix) {
            return Type.Namespace.StartsWith(prefix);
        }
    }
    /// <summary>
    /// Compares whole namespaces for exact equality; GetTypeReference uses it.
    /// </summary>
    private sealed class NamespaceMatcher {
        public FieldDescriptor Member;
        internal bool IsInSameNamespace(string namespaceName) {
            return namespaceName == Member.GetFieldType().Namespace;
        }
    }
}
