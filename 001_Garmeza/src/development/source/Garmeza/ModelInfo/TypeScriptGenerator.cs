/*
 * Turns reflected .NET types into generated source text: enum types and class types are first
 * gathered into two registries keyed by full type name, then each registry entry is rendered with
 * format templates from ResourceStrings. Generate drives the run. It stores the name registry that
 * ExportClasses later uses to build cross-type references, registers the given enums, then
 * registers the given classes, which recursively pulls in the class and enum types their members
 * use. It then exports the classes and appends the enum texts. The settings fields are read only
 * at export time, so they must be set before Generate is called.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

/// <summary>
/// Instances carry mutable settings plus the name registry of the current run, so one instance
/// should not run two generations at once.
/// </summary>
internal sealed class TypeScriptGenerator
{
    /// <summary>
    /// Null disables filtering; otherwise only types whose target type name starts with this text,
    /// compared case-insensitively, are exported by both ExportClasses and ExportEnums.
    /// </summary>
    private string nameFilter;
    private bool generateEnums;
    /// <summary>
    /// Assigned only through Generate; ExportClasses dereferences it when EmitReferences is on, so
    /// exporting without a prior Generate call would fail there.
    /// </summary>
    private PathRewriter nameRegistry;
    private readonly string prefix = String.Empty;
    private bool usePrefix = true;
    private bool emitReferences = true;
    /// <summary>
    /// Used only by the extra per-class pass in ExportClasses that runs when GenerateEnums is on.
    /// </summary>
    private string suffix = ResourceStrings.LookupString(-337292168);

    public TypeScriptGenerator()
    {
    }

    /// <summary>
    /// Both the plain and the nullable form are listed because ContainsLongId compares types
    /// exactly and does not unwrap Nullable.
    /// </summary>
    private static HashSet<Type> longIdTypes = new HashSet<Type> { typeof(LongId), typeof(LongId?) };

    public string GetNameFilter()
    {
        return nameFilter;
    }

    public void SetNameFilter(string input)
    {
        nameFilter = input;
    }

    public bool GetUsePrefix()
    {
        return usePrefix;
    }

    public void SetUsePrefix(bool input)
    {
        usePrefix = input;
    }

    public bool GetEmitReferences()
    {
        return emitReferences;
    }

    public void SetEmitReferences(bool input)
    {
        emitReferences = input;
    }

    public bool GetGenerateEnums()
    {
        return generateEnums;
    }

    public void SetGenerateEnums(bool input)
    {
        generateEnums = input;
    }

    public string GetSuffix()
    {
        return suffix;
    }

    public void SetSuffix(string input)
    {
        suffix = input;
    }

    public PathRewriter GetNameRegistry()
    {
        return nameRegistry;
    }

    private void SetNameRegistry(PathRewriter value)
    {
        nameRegistry = value;
    }

    /// <summary>
    /// Returns a DualListHolder whose primary list holds class texts first, then enum texts, each
    /// paired with its type name and namespace path.
    /// </summary>
    public DualListHolder Generate(PathRewriter ctx, List<Type> types, Dictionary<string, string> detectedTrPropNames)
    {
        this.SetNameRegistry(ctx);
        Dictionary<string, EnumTypeInfo> enums = new Dictionary<string, EnumTypeInfo>();
        Dictionary<string, PropertyMap> classes = new Dictionary<string, PropertyMap>();
        // Where is deferred, so these sequences are evaluated lazily from the input list by the
        // loops below.
        IEnumerable<Type> enumTypes = types.Where(x => x.IsEnum);
        IEnumerable<Type> classTypes = types.Where(x => !x.IsEnum);
        // Enums are registered before classes so that class registration finds them already cached
        // in the enums dictionary; class registration may still add further enums met through
        // member types.
        foreach (Type item in enumTypes)
        {
            RegisterEnum(item, enums);
        }

        foreach (Type item in classTypes)
        {
            RegisterClass(item, classes, enums, detectedTrPropNames);
        }

        // ExportClasses and ExportEnums read the filter and prefix settings here, after
        // registration has completed the dictionaries.
        DualListHolder result = ExportClasses(classes.Values.ToList());
        var enumItems = ExportEnums(enums.Values.ToList());
        result.GetPrimaryItems().AddRange(enumItems);
        return result;
    }

    /// <summary>
    /// Registers the provided type (if not already registered) together with the class and enum types
    /// its members depend on.
    /// </summary>
    /// <param name="type">The reflected type that should be registered.</param>
    /// <param name="classes">A dictionary that tracks all registered class types.</param>
    /// <param name="enums">A dictionary that tracks all registered enum types.</param>
    /// <param name="detectedTrPropNames"></param>
    /// <returns>The property map of the type, or null when the type is skipped.</returns>
    private PropertyMap RegisterClass(Type type, IDictionary<string, PropertyMap> classes, IDictionary<string, EnumTypeInfo> enums, IDictionary<string, string> detectedTrPropNames)
    {
        // Resolve dictionary types to their value type
        Type dtoProperty = type;
        // A dictionary type is replaced by its value type, so a Dictionary<string, Foo> argument
        // registers Foo.
        if (ContractWriter.IsDictionaryType(dtoProperty))
        {
            dtoProperty = ContractWriter.ResolveDictionaryValue(dtoProperty);
        }

        // Ignore these values as they are not supported
        if (dtoProperty == typeof(Stream))
            return null;

        // Types without a full name cannot serve as dictionary keys here, so they are dropped.
        if (dtoProperty.FullName == null)
            return null;

        // if registered already, reuse it
        if (classes.ContainsKey(dtoProperty.FullName))
            return classes[dtoProperty.FullName];

        // Types whose full name begins with the looked-up prefix are excluded before any member
        // inspection.
        if (dtoProperty.FullName.StartsWith(ResourceStrings.LookupString(-337294358)))
            return null;

        // skip abstract irregardless of whether or not something
        // deserializes into it.
        if (dtoProperty.IsAbstract)
            return null;

        // The cache check above used the collection's own name; after unwrapping to the item type,
        // the add at the end is guarded again by ContainsKey.
        if (SchemaTypeFactory.IsCollectionType(dtoProperty))
            dtoProperty = SchemaTypeFactory.GetCollectionItemType(dtoProperty);

        if (dtoProperty == typeof(LongId))
            return null;

        // Members are materialised once because the sequence is read by the dedup loop and by both
        // dependency loops below.
        var properties = EnumerateMembers(dtoProperty).ToArray();
        // The first member seen for a name wins; EnumerateMembers yields fields before properties
        // and derived members before base-class members, so those take precedence.
        Dictionary<string, MemberTypeInfo> unique = new Dictionary<string, MemberTypeInfo>();
        foreach (MemberTypeInfo item in properties)
        {
            if (!unique.ContainsKey(item.Name))
            {
                unique[item.Name] = item;
            }
        }
        var processedProperties = unique;
        var dependentClasses = new List<ElementKey>();

        // sort properties
        var orderedProperties = OrderMembers(processedProperties.Values);

        // dependentClasses is handed to the model while still empty and is filled by the two loops
        // that follow.
        PropertyMap model = new PropertyMap(dtoProperty, orderedProperties.ToArray(), dependentClasses);
        // register the generic arguments
        if (model.IsNullableType())
        {
            // When the model reports a nullable type, each generic argument is registered on its
            // own so its definition is also exported.
            foreach (Type t in SchemaTypeFactory.GetGenericArgs(dtoProperty))
                RegisterClass(t, classes, enums, detectedTrPropNames);
        }
        // register model
        if (!classes.ContainsKey(dtoProperty.FullName))
        {
            // The model is cached before its members are visited, so a type that refers back to
            // itself hits the cached entry at the ContainsKey check instead of recursing again.
            classes.Add(dtoProperty.FullName, model);
        }

        // Members are selected for recursive registration when their type is a class (strings
        // included), a plain value type, a nullable simple type or a collection.
        foreach (var property in properties.Where(x => x.Type.IsClass || SchemaTypeFactory.IsPlainValueType(x.Type) || x.IsNullableSimple() || SchemaTypeFactory.IsCollectionType(x.Type)))
        {
            PropertyMap child = null;
            if (property.IsNullableSimple())
            {
                // For Nullable<T>, Nullable.GetUnderlyingType yields T, so int? registers int.
                child = RegisterClass(Nullable.GetUnderlyingType(property.Type), classes, enums, detectedTrPropNames);
            }
            else if (property.IsEnumerable())
            {
                // Collections register their element type, so a List<Foo> member records Foo as a
                // dependency.
                Type type1 = SchemaTypeFactory.GetCollectionItemType(property.Type);
                child = RegisterClass(type1, classes, enums, detectedTrPropNames);
            }
            else
            {
                child = RegisterClass(property.Type, classes, enums, detectedTrPropNames);
            }
            // Null results (skipped types such as Stream, abstract types or LongId) add no
            // dependency.
            if (child != null)
                dependentClasses.Add(new ElementKey(child));
        }


        // Add the properties that are not classes but enums
        foreach (var enumProperty in properties.Where(x => x.Type.IsEnum || x.IsNullableEnum()))
        {
            if (enumProperty.IsNullableEnum())
            {
                // For Nullable<TEnum> the single generic argument is TEnum itself.
                var enumtype = RegisterEnum(enumProperty.Type.GenericTypeArguments[0], enums);
                if (enumtype != null)
                    dependentClasses.Add(new ElementKey(enumtype));
            }
            else
            {
                var enumtype = RegisterEnum(enumProperty.Type, enums);
                if (enumtype != null)
                {
                    dependentClasses.Add(new ElementKey(enumtype));
                }
            }
        }

        return model;
    }

    private static IOrderedEnumerable<MemberTypeInfo> OrderMembers(IEnumerable<MemberTypeInfo> members)
    {
        // OrderByDescending on a boolean puts true first: a member whose lowercased name equals
        // the looked-up key comes first, then names ending with that key, then the rest sorted
        // case-insensitively by normalized name.
        return members.OrderByDescending(x => x.Name.ToLower() == ResourceStrings.LookupString(-337330778))
            .ThenByDescending(x => x.Name.ToLower().EndsWith(ResourceStrings.LookupString(-337330778)))
            .ThenBy(x => StringExtensions.ToNormalizedName(x.Name.ToLower()), StringComparer.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Enum descriptions are cached by full name, so each enum type is described once however many
    /// members use it.
    /// </summary>
    private static EnumTypeInfo RegisterEnum(Type type, IDictionary<string, EnumTypeInfo> cache)
    {
        Type enumType = type;
        if (cache.ContainsKey(enumType.FullName))
            return cache[enumType.FullName];
        // The public static members of an enum type are its named constants, so each yields one
        // label with its numeric value.
        var names = enumType.GetMembers(BindingFlags.Public | BindingFlags.Static).Select((a) =>
        {
            // Convert.ToInt32 throws OverflowException when a constant's underlying value lies
            // outside the Int32 range, for example a large long-backed enum value.
            return new LabelEntry(a.Name, Convert.ToInt32(Enum.Parse(enumType, a.Name)));
        }).ToArray();

        EnumTypeInfo enumview = new EnumTypeInfo(enumType, names);
        cache.Add(enumType.FullName, enumview);
        return enumview;
    }

    /// <summary>
    /// Yields public instance fields first, then public instance properties, then, recursively,
    /// members of a base type from a matching namespace. Because GetProperties already returns
    /// inherited public properties, the base pass can repeat names, which RegisterClass removes by
    /// keeping the first.
    /// </summary>
    protected IEnumerable<MemberTypeInfo> EnumerateMembers(Type type)
    {
        var dtoProperties = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
        foreach (var property in dtoProperties)
        {
            // A member is skipped when its first AliasAttribute is disabled, when it carries
            // NonSerializedAttribute or SwizzleAttribute, or when its type is ExtensionDataObject;
            // with no AliasAttribute FirstOrDefault gives false, so the member is kept.
            if (
              property.GetCustomAttributes(typeof(ContractWriter.AliasAttribute), true)
               .Select(att => !((ContractWriter.AliasAttribute)att).IsEnabled).FirstOrDefault()
                || property.GetCustomAttributes(typeof(NonSerializedAttribute), true).Any()
                || property.FieldType == typeof(ExtensionDataObject)
                || HasSwizzleAttribute(property)
                )
                continue;
            // The flag is true only when a JsonPropertyAttribute sets NullValueHandling.Ignore;
            // without the attribute it is false.
            bool required = property.GetCustomAttributes(typeof(JsonPropertyAttribute), true)
              .Select(att => ((JsonPropertyAttribute)att).NullValueHandling == NullValueHandling.Ignore).FirstOrDefault();
            // An enabled AliasAttribute supplies its Alias as the member's alternate name;
            // otherwise the member is created without one.
            if (property.GetCustomAttributes(typeof(ContractWriter.AliasAttribute), true)
                .Select(att => ((ContractWriter.AliasAttribute)att).IsEnabled).FirstOrDefault())
            {
                yield return new MemberTypeInfo(property.Name, property.FieldType, required, property.GetCustomAttributes(typeof(ContractWriter.AliasAttribute), true)
             .Select(x => ((ContractWriter.AliasAttribute)x).Alias).FirstOrDefault());
            }
            else
                yield return new MemberTypeInfo(property.Name, property.FieldType, required);
        }
        // Properties get the same filtering and flag rules as the fields above.
        var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
        foreach (var property in properties)
        {
            if (
               property.GetCustomAttributes(typeof(ContractWriter.AliasAttribute), true)
               .Select(att => !((ContractWriter.AliasAttribute)att).IsEnabled).FirstOrDefault()
               || property.GetCustomAttributes(typeof(NonSerializedAttribute), true).Any()
               || property.PropertyType == typeof(ExtensionDataObject)
               || HasSwizzleAttribute(property)
               )
                continue;
            bool required = property.GetCustomAttributes(typeof(JsonPropertyAttribute), true)
                .Select(att => ((JsonPropertyAttribute)att).NullValueHandling == NullValueHandling.Ignore)
                .FirstOrDefault();
            if (property.GetCustomAttributes(typeof(ContractWriter.AliasAttribute), true)
           .Select(att => ((ContractWriter.AliasAttribute)att).IsEnabled).FirstOrDefault())
            {
                yield return new MemberTypeInfo(property.Name, property.PropertyType, required, property.GetCustomAttributes(typeof(ContractWriter.AliasAttribute), true)
            .Select(x => ((ContractWriter.AliasAttribute)x).Alias).FirstOrDefault());
            }
            else
                yield return new MemberTypeInfo(property.Name, property.PropertyType, required);
        }

        // Base classes are walked only while their namespace starts with the looked-up prefix,
        // which stops the recursion at framework types such as object.
        if (type.BaseType != null && type.BaseType.Namespace != null && type.BaseType.Namespace.StartsWith(ResourceStrings.LookupString(-337364232)))
        {
            foreach (var property in this.EnumerateMembers(type.BaseType))
                yield return property;
        }
    }

    /// <summary>
    /// Looks only at attributes applied to the member itself, because the GetCustomAttribute
    /// overload without an inherit flag is used.
    /// </summary>
    private static bool HasSwizzleAttribute(MemberInfo member)
    {
        if (member.GetCustomAttribute(typeof(SwizzleAttribute)) != null) return true;

        return false;
    }

    /// <summary>
    /// Each enum becomes one text block: an opening line, one line per constant with its resolved
    /// label and numeric value, and a closing brace line.
    /// </summary>
    private IEnumerable<StringTriple> ExportEnums(IEnumerable<EnumTypeInfo> enums)
    {
        List<StringTriple> result = new List<StringTriple>();
        foreach (var em in enums)
        {
            var key = em;
            if (GetNameFilter() != null)
            {
                if (!key.GetTargetTypeName().StartsWith(GetNameFilter(), StringComparison.InvariantCultureIgnoreCase))
                    continue;
            }

            var sb = new StringBuilder();
            sb.AppendLine(string.Format(ResourceStrings.LookupString(-337292184), key.Name, '{'));
            foreach (var value in key.Values)
            {
                sb.AppendLine(string.Format(ResourceStrings.LookupString(-337292206), SchemaTypeFactory.ResolvePropertyName(value.Label, false), value.Index));
            }
            sb.AppendLine(string.Format(ResourceStrings.LookupString(-337315853), '}'));
            // The namespace path lets the caller group the output by the enum's namespace.
            result.Add(new StringTriple(key.Name, sb.ToString(), SchemaTypeFactory.GetNamespacePath(key.GetTargetType())));
        }

        return result;
    }

    /// <summary>
    /// Walks generic arguments recursively, so List&lt;LongId?&gt; or Dictionary&lt;string,
    /// List&lt;LongId&gt;&gt; both count as containing LongId.
    /// </summary>
    private bool ContainsLongId(Type type)
    {
        if (longIdTypes.Contains(type))
        {
            return true;
        }
        if (type.GenericTypeArguments.Any(x => ContainsLongId(x)))
            return true;

        return false;
    }

    /// <summary>
    /// Same recursive walk as ContainsLongId, but the test on each type is
    /// SchemaTypeFactory.IsFloatingPointType.
    /// </summary>
    private bool ContainsFloatingPoint(Type type)
    {
        if (SchemaTypeFactory.IsFloatingPointType(type))
        {
            return true;
        }
        if (type.GenericTypeArguments.Any(x => ContainsFloatingPoint(x)))
            return true;

        return false;
    }

    /// <summary>
    /// Builds the output text for all registered classes.
    /// </summary>
    /// <param name="classes">The list of classes to export.</param>
    /// <returns></returns>
    private DualListHolder ExportClasses(List<PropertyMap> classes)
    {
        // pdf collects every class text, plus the extra per-class texts when GenerateEnums is on.
        List<StringTriple> pdf = new List<StringTriple>();
        List<StringTriple> bkv = new List<StringTriple>();

        string an = ResourceStrings.LookupString(-337292100);
        foreach (var model in classes)
        {
            var key = model;
            // Enum types can appear among classes when registered through RegisterClass; they are
            // exported only by ExportEnums.
            if (key.GetTargetType().IsEnum)
                continue;

            if (GetNameFilter() != null)
            {
                if (!key.GetTargetTypeName().StartsWith(GetNameFilter(), StringComparison.InvariantCultureIgnoreCase))
                    continue;
            }

            StringBuilder yamlText = new StringBuilder();

            // Header lines are emitted only when a member type, including any nested generic
            // argument, involves LongId or a floating-point type.
            bool hasLongIds = key.Accessors.Any(x => ContainsLongId(x.Type));
            bool hasFloats = key.Accessors.Any(x => ContainsFloatingPoint(x.Type));
            // A blank line separates the headers from what follows only when at least one header
            // was written.
            bool pars = hasLongIds | hasFloats;

            if (hasLongIds)
                yamlText.AppendLine(ResourceStrings.LookupString(-337296771));

            if (hasFloats)
                yamlText.AppendLine(ResourceStrings.LookupString(-337296821));
            
            if (pars)
                yamlText.AppendLine();

            // Reference lines are built only when EmitReferences is on and the model has
            // dependency entries.
            if (GetEmitReferences() && key.Entries.Any())
            {
                var visited = new HashSet<string>();
                var rules = new List<string>();

                foreach (var property in key.Entries)
                {
                    var propname = property.Name;
                    // Each dependency name produces at most one line even if several members point
                    // to it.
                    if (visited.Contains(propname)) continue;

                    visited.Add(propname);

                    // A dependency on the type being exported is skipped, so self-referencing
                    // types produce no reference to themselves.
                    if (key.GetTargetType() == property.GetSource().GetTargetType()) continue;
                    if (!GetGenerateEnums() && key.Name.Equals(property)) continue;

                    // The reference target is the dependency's namespace path relative to the
                    // current type, joined by a looked-up separator to the resolved dependency
                    // name.
                    var origname = SchemaTypeFactory.GetRelativeNamespacePath(key.GetTargetType(), property.GetSource().GetTargetType(), GetNameRegistry()) + ResourceStrings.LookupString(-337367521) + SchemaTypeFactory.ResolvePropertyName(propname, false);
                    // When the name registry already knows this path, a looked-up prefix is
                    // prepended before registry replacements are applied.
                    if (GetNameRegistry().ContainsKeyIn(origname))
                        origname = ResourceStrings.LookupString(-337291874) + origname;

                    rules.Add(string.Format(ResourceStrings.LookupString(-337292116), '{', propname, '}', GetNameRegistry().ApplyReplacements(origname)));
                }

                // The rules are sorted by string so the emitted order does not depend on the order
                // of the dependency entries.
                foreach (var rule in rules.OrderBy(x => x))
                {
                    yamlText.AppendLine(rule);
                }

                yamlText.AppendLine();
            }

            // The declaration name is key.Name, preceded by the prefix field when UsePrefix is on.
            var pr = (GetUsePrefix() ? this.prefix : String.Empty) + key.Name;
            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337292151), an, pr, '{'));

            foreach (var property in key.Accessors)
            {
                // An annotation block is written before a member only when it is flagged or has a
                // format; a member with both gets the flag lines and then the format lines inside
                // one block.
                if (property.IsFlagged() || property.HasFormat())
                {
                    yamlText.AppendLine(ResourceStrings.LookupString(-337289229));
                    if (property.IsFlagged())
                    {
                        yamlText.AppendLine(ResourceStrings.LookupString(-337292046));
                        yamlText.AppendLine(ResourceStrings.LookupString(-337291493));
                    }

                    if (property.HasFormat())
                    {
                        // When the member's format is null, a looked-up default text is used
                        // instead.
                        yamlText.AppendLine(ResourceStrings.LookupString(-337289229));
                        yamlText.AppendLine(ResourceStrings.LookupString(-337291440) + (property.GetFormat() ?? ResourceStrings.LookupString(-337291329)));
                    }
                    yamlText.AppendLine(ResourceStrings.LookupString(-337289497));
                }

                // Each member line holds the resolved member name, the contract type name built
                // with FilterFlags.COLLECTION, and a looked-up marker appended only for members
                // whose flag was set from NullValueHandling.Ignore.
                yamlText.AppendLine(ResourceStrings.LookupString(-337325468) + SchemaTypeFactory.ResolvePropertyName(property.Name, true) + ResourceStrings.LookupString(-337372626) + SchemaTypeFactory.CreateContract(property.Type, FilterFlags.COLLECTION).Name() + (property.IsRequired() ? ResourceStrings.LookupString(-337291362) : String.Empty) + ResourceStrings.LookupString(-337320316));
            }

            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337315853), '}'));
            yamlText.AppendLine();
            // A second block follows the declaration, listing every member again, this time with
            // the name from SchemaTypeFactory.GetTypeScriptName.
            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337291383), key.Name, ResourceStrings.LookupString(-337291281), '{'));
            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337291303), pr, '{'));
            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337289993), '{'));
            foreach (var property in key.Accessors)
            {
                yamlText.AppendLine(ResourceStrings.LookupString(-337293694) + SchemaTypeFactory.ResolvePropertyName(property.Name, true) + ResourceStrings.LookupString(-337372626) + SchemaTypeFactory.GetTypeScriptName(property.Type) + ResourceStrings.LookupString(-337327200));
            }

            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337289218), '}'));
            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337290116), '}'));
            yamlText.AppendLine(string.Format(ResourceStrings.LookupString(-337315853), '}'));
            pdf.Add(new StringTriple(key.Name, yamlText.ToString(), SchemaTypeFactory.GetNamespacePath(key.GetTargetType())));
        }

        // This second pass over the classes runs only with GenerateEnums on and applies the same
        // enum and name-filter skips as the first pass.
        if (GetGenerateEnums())
        {
            foreach (var key in classes)
            {
                if (key.GetTargetType().IsEnum)
                    continue;

                if (GetNameFilter() != null)
                {
                    if (!key.GetTargetTypeName().StartsWith(GetNameFilter(), StringComparison.InvariantCultureIgnoreCase))
                        continue;
                }

                // With GenerateEnums on, each exported class produces a second entry in pdf under
                // the same key.Name, built around the alias id.
                var id = GetAliasName(key.Name);
                var sb = new StringBuilder();
                // The template receives the alias id, the configured suffix and the resolved form
                // of the id, along with literal braces.
                sb.AppendLine(string.Format(ResourceStrings.LookupString(-337291714), new object[] { '{', id, '}', GetSuffix(), SchemaTypeFactory.ResolvePropertyName(id, false) }));
                sb.AppendLine();
                sb.AppendLine(string.Format(ResourceStrings.LookupString(-337291759), new object[] { an, key.Name, id, '{' }));
                sb.AppendLine();
                sb.AppendLine(string.Format(ResourceStrings.LookupString(-337291666), '{'));
                sb.AppendLine(ResourceStrings.LookupString(-337291689));
                sb.AppendLine(string.Format(ResourceStrings.LookupString(-337290116), '}'));
                sb.AppendLine(string.Format(ResourceStrings.LookupString(-337315853), '}'));
                pdf.Add(new StringTriple(key.Name, sb.ToString(), SchemaTypeFactory.GetNamespacePath(key.GetTargetType())));
            }
        }
        return new DualListHolder(pdf, bkv);
    }

    /// <summary>
    /// Builds an alias by putting a looked-up prefix in front of the type name.
    /// </summary>
    private string GetAliasName(string typeName)
    {
        return ResourceStrings.LookupString(-337291712) + typeName;
    }
}
