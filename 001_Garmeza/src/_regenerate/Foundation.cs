using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;

internal abstract partial class ContractWriter
{
	protected bool IncludeValueTypes;
	protected StreamWriter TextWriter;
	protected ZipArchive Archive;
	protected MemoryStream Buffer;
	private Stream OutputStream;

	public sealed class AliasAttribute : Attribute
	{
		public bool IsEnabled;
		public string Alias = string.Empty;
		public string Description = string.Empty;
	}

	// marks of the command classes and their methods that the generated contract follows
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = false)]
	public sealed class DataMarkerAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class OneWayAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RenameAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class CustomMarkerAttribute : Attribute
	{
	}

	public ContractWriter(Stream fs, bool iponly)
	{
		OutputStream = fs;
		Buffer = new MemoryStream();

		if (iponly)
		{
			Archive = new ZipArchive(Buffer, ZipArchiveMode.Create, true);
		}
		else
		{
			TextWriter = new StreamWriter(fs);
		}
	}

	protected abstract void WriteService 
(
string module , 
IEnumerable<ReportRow> methods , 
List<ElementListKey> constructors , 
HashSet<string> imports
);
	public abstract void WriteType (Type type);
	public abstract void WriteTypeMapped 
(
Type type , 
Dictionary<string, string> typeAliases
);

	public bool ValidateMemberNames = true;
	public HashSet<Type> EnumTypes = new HashSet<Type>();
	protected int Depth = 1;
	protected List<Type> KnownTypes = new List<Type>
	{
		typeof(Float2),
		typeof(Vector2D),
		typeof(Vector32),
		typeof(Vector3D),
		typeof(Vector4),
		typeof(Vector42),
		typeof(AngleMath),
		typeof(LongId)
	};

	protected virtual void OnTypeResolved 
(
HashSet<string> imports , 
string className , 
Type type , 
bool isEnum
)
	{
	}

	protected virtual bool IsMemberExcluded (MemberInfo attributeCarrier)
	{
		var attributes = attributeCarrier.GetCustomAttributes (
										   typeof (AliasAttribute), true);
		if (attributes.Select (a => ((AliasAttribute)a).IsEnabled == false).FirstOrDefault ())
			return true;

		return false;
	}

	public virtual void Finish ()
	{
		if (Archive != null)
		{
			Archive.Dispose ();
			Buffer.Seek (0, SeekOrigin.Begin);
			Buffer.CopyTo (OutputStream);
		}

		if (TextWriter != null)
		{
			TextWriter.Flush();
		}
	}

	internal static bool IsListType (Type type)
	{
		return type != null && type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>);
	}

	protected static bool IsArrayType (Type type)
	{
		return type != null && type.GetElementType () != null;
	}

	internal static bool IsDictionaryType (Type type)
	{
		return
			type != null &&
			type.IsGenericType &&
			type.GetGenericTypeDefinition () == typeof (Dictionary<,>);
	}

	internal static Type ResolveDictionaryValue (Type type)
	{
		if (!IsDictionaryType (type))
			return type;

		var types = type.GetGenericArguments ();

		return ResolveDictionaryValue (types[1]);
	}

	protected IEnumerable<Type> GetMemberTypes (Type type)
	{
		foreach (var i in type.GetFields (BindingFlags.Instance | BindingFlags.Public))
		{
			if (IsMemberExcluded (i))
				continue;

			yield return i.FieldType;
		}

		foreach (var i in type.GetProperties (BindingFlags.Instance | BindingFlags.Public))
		{
			if (IsMemberExcluded (i))
				continue;

			yield return i.PropertyType;
		}
	}

	protected void CollectTypes 
(
HashSet<Type> types , 
Type type
)
	{
		if (types.Contains (type)) return;
		type = UnwrapTaskType (type);

		if (!IncludeValueTypes && !type.IsClass)
			return;
		if (type == typeof (string)) return;
		if (type == typeof (ExtensionDataObject)) return;
		if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) {
            CollectTypes(types, type.GetGenericArguments()[0]);
            return;
		}
		if (type.IsArray) {
            CollectTypes(types, type.GetElementType());
            return;
        }
		if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (Dictionary<,>)) {
            CollectTypes(types, type.GetGenericArguments()[0]);
            CollectTypes(types, type.GetGenericArguments()[1]);
            return;
        }

		types.Add (type);

		foreach (var i in GetMemberTypes (type)) {
			if (!type.IsPrimitive)
				CollectTypes (types, i);
		}
	}

	protected void CollectMethods 
(
Type type , 
List<MethodInfo> publicMethods , 
HashSet<Type> queue
)
	{
		// Get ALL Methods (not constructors or non-interface getters/setters) that are public and
		// *declared* on the type. DeclaredOnly MUST be used otherwise methods from base classes will
		// be returned to us here, even if they are not overridden.
		var methodInfos = type.GetMethods (BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);

		foreach (var i in methodInfos)
		{
			if (i.IsSpecialName || i.Name == ResourceStrings.LookupString(-337295892))
				continue;

			if (i.GetCustomAttributes (typeof (AliasAttribute), true).Count () == 0)
			{
                CollectTypes(queue, i.ReturnType);

                foreach (var j in i.GetParameters ()) {
					if (!j.GetCustomAttributes(typeof (AliasAttribute), true).Any()) {
                        CollectTypes(queue, j.ParameterType);
                    }
                }
            }

			publicMethods.Add (i);
		}

		// Recursively dig into our Base Classes and do the same for each
		if (type.BaseType == null || type.BaseType == typeof (Object)) return;
        CollectMethods(type.BaseType, publicMethods, queue);
	}

	public FieldDescriptor GetTypeDescriptor (Type type, HashSet<string> imports)
	{
		type = UnwrapTaskType (type);

		if (KnownTypes.Contains(type))
		{
			if (type.FullName.LastIndexOf ('.') < 0)
				throw new Exception (ResourceStrings.LookupString(-337295902) + type.FullName + ResourceStrings.LookupString(-337296351));

			imports?.Add (type.FullName.Substring (0, type.FullName.LastIndexOf ('.')));
		}

		if (type == typeof (byte[]) || type == typeof (Stream))
		{
			return new FieldDescriptor (type, ResourceStrings.LookupString(-337293547), PropertyKind2.Binary, false);
		}
		if (type == typeof (void))
		{
			return new FieldDescriptor (
				type, 
				ResourceStrings.LookupString(-337284911), 
				PropertyKind2.Void,
				false
			);
		}

		bool isArray = false;
		if (IsArrayType (type))
		{
			type = type.GetElementType ();
			isArray = true;
		}

		if (IsListType (type))
		{
			type = type.GetGenericArguments ()[0];
			isArray = true;
		}

		var ccTypeName = GetSchemaTypeName(type, true, true);
		var isNullable = ccTypeName.EndsWith(ResourceStrings.LookupString(-337311516));
        var typeName = ccTypeName.Trim(new char[] {' ', '?'});
		var typeDefinition = CreateDescriptor(typeName, type, imports);

		if (typeDefinition == null || typeDefinition.GetFormatName() == null) {
			return null;
		}

		typeDefinition.IsKey = isArray;
		typeDefinition.IsHidden = isNullable;
		typeDefinition.IsGeneric = IsDictionaryType(type);

		return typeDefinition;
	}

	private static Type UnwrapTaskType (Type type)
	{
		if (type == typeof (Task) || type == typeof (ValueTask))
			return typeof (void);

		if (!type.IsGenericType)
			return type;

		var typeDef = type.GetGenericTypeDefinition ();

		if (typeDef == typeof (Task<>) || typeDef == typeof (ValueTask<>)) {
			return type.GetGenericArguments ()[0];
		}

		return type;
	}

    public FieldDescriptor CreateDescriptor
(
string name , 
Type type , 
HashSet<string> imports
)
	{
		string typeName = name;
		string lowerName = name.ToLower ();

		if (lowerName == ResourceStrings.LookupString(-337299696) ||
			lowerName == ResourceStrings.LookupString(-337296217) ||
			lowerName == ResourceStrings.LookupString(-337296236) ||
			lowerName == ResourceStrings.LookupString(-337296188))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337299696), PropertyKind2.Number, false);

		if (lowerName == ResourceStrings.LookupString(-337296205) ||
			lowerName == ResourceStrings.LookupString(-337295561) ||
			lowerName == ResourceStrings.LookupString(-337309130))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337309130), PropertyKind2.Number, false);

		if (lowerName == ResourceStrings.LookupString(-337299677) ||
			lowerName == ResourceStrings.LookupString(-337296256))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337299677), PropertyKind2.Number, false);

		if (lowerName == ResourceStrings.LookupString(-337295493) ||
			lowerName == ResourceStrings.LookupString(-337295439) ||
			lowerName == ResourceStrings.LookupString(-337295457) ||
			lowerName == ResourceStrings.LookupString(-337295521))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337293558), PropertyKind2.Date, false);

		if (lowerName == ResourceStrings.LookupString(-337299650) ||
			lowerName == ResourceStrings.LookupString(-337296148))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337299650), PropertyKind2.Text, false);

		if (lowerName == ResourceStrings.LookupString(-337295603) ||
			lowerName == ResourceStrings.LookupString(-337295548))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337295603), PropertyKind2.Boolean, false);

		if (lowerName == ResourceStrings.LookupString(-337295474) ||
			lowerName == ResourceStrings.LookupString(-337299708) ||
			lowerName == ResourceStrings.LookupString(-337295582))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337295474), PropertyKind2.Integer, false);

		if (lowerName == ResourceStrings.LookupString(-337296168) ||
			lowerName == ResourceStrings.LookupString(-337295616))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337295616), PropertyKind2.UnsignedInteger, false);

		if (lowerName == ResourceStrings.LookupString(-337331104) ||
			lowerName == ResourceStrings.LookupString(-337295488))
			return new FieldDescriptor(type, ResourceStrings.LookupString(-337324206), PropertyKind2.Guid, false);

		if (type == typeof (ExtensionDataObject)) return null;
		var objKind = FieldCategory.Object;

		string enumeration = null, enumerationType = null;
		if (type != null) {
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (IEnumerable<>)) {
				objKind = FieldCategory.Collection;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (Nullable<>)) {
				var underlyingType = Nullable.GetUnderlyingType (type);
				return CreateDescriptor (underlyingType.FullName, underlyingType, imports);
			}

			name = GetTypeName(type);

			typeName = name;

			if (type.IsEnum)
			{
				objKind = FieldCategory.Enum;
				enumeration = name;
				enumerationType = string.Join(ResourceStrings.LookupString(-337375690), Enum.GetNames(type));

				EnumTypes.Add(type);

				if (imports != null)
				{
					this.OnTypeResolved(imports, name, type, isEnum:true);
				}
				name = ResourceStrings.LookupString(-337295374);
			}
		}

		if (type == null || !type.IsEnum) {
			if (objKind != FieldCategory.Collection && imports != null) {
				this.OnTypeResolved (imports, name, type, isEnum:false);
			}
		}

		var td = new FieldDescriptor(type, typeName, name, objKind, false, type);
		if (objKind == FieldCategory.Enum) {
			td.Description = enumeration;
			td.Label = enumerationType;
		}

		return td;
	}

	public string GetTypeName (Type type)
	{
		string typeName;

		if (type.IsGenericType) {
			typeName = GetSchemaTypeName (type, true, false);
		}
		else if (IsArrayType (type)) {
            typeName = GetSchemaTypeName(type.GetElementType (), false, false);
		}
		else
		{
			typeName = GetSchemaTypeName (type, false, false);
		}

		if (type.IsNested) {
			var parts = type.FullName.Split('.');
			typeName = parts[parts.Length - 1].Replace(ResourceStrings.LookupString(-337322199), string.Empty);

			var parentTypes = new List<Type> ();
            CollectDeclaringTypes(type, parentTypes);
			var parentTypeNames = parentTypes.Where(a => a.GetCustomAttributes(true).Count(attribute => attribute is DataMarkerAttribute) > 0);

            foreach (var parentType in parentTypeNames) {
				typeName = typeName.Replace(parentType.Name, string.Empty);
			}
		}

		if (type.IsEnum && !typeName.EndsWith (ResourceStrings.LookupString(-337295385))) {
			typeName += ResourceStrings.LookupString(-337295385);
		}

		return typeName;
	}

	public string GetMappedTypeName (
Type type , 
Dictionary<string, string> typeAliases
)
	{
		var className = GetTypeName(type);

		if (typeAliases != null) {
			if (typeAliases.ContainsKey (className)) {
				className = typeAliases[className];
			}
		}

		return className;
	}

	private void CollectDeclaringTypes (Type type, List<Type> parents)
	{
		if (type.DeclaringType == null)
			return;

		parents.Add (type.DeclaringType);

        CollectDeclaringTypes(type.DeclaringType, parents);
	}

	public static string GetSchemaTypeName (Type type, bool fullName, bool interopType)
	{
		string xsd = fullName ? type.FullName : type.Name;
		string lowerName = xsd.ToLower ();

		if (lowerName == ResourceStrings.LookupString(-337299696) ||
			lowerName == ResourceStrings.LookupString(-337296217) ||
			lowerName == ResourceStrings.LookupString(-337296236) ||
			lowerName == ResourceStrings.LookupString(-337296188))
			return ResourceStrings.LookupString(-337299696);

		if (lowerName == ResourceStrings.LookupString(-337296205) ||
			lowerName == ResourceStrings.LookupString(-337295561) ||
			lowerName == ResourceStrings.LookupString(-337309130))
			return ResourceStrings.LookupString(-337309130);

		if (lowerName == ResourceStrings.LookupString(-337299677) ||
			lowerName == ResourceStrings.LookupString(-337296256))
			return ResourceStrings.LookupString(-337299677);

		if (lowerName == ResourceStrings.LookupString(-337295439) ||
			lowerName == ResourceStrings.LookupString(-337295457))
			return ResourceStrings.LookupString(-337293558);

		if (lowerName == ResourceStrings.LookupString(-337299650) ||
			lowerName == ResourceStrings.LookupString(-337296148))
			return ResourceStrings.LookupString(-337299650);

		if (lowerName == ResourceStrings.LookupString(-337295603) ||
			lowerName == ResourceStrings.LookupString(-337295548))
			return ResourceStrings.LookupString(-337295603);

		if (lowerName == ResourceStrings.LookupString(-337295474) ||
			lowerName == ResourceStrings.LookupString(-337299708) ||
			lowerName == ResourceStrings.LookupString(-337295582))
			return ResourceStrings.LookupString(-337295474);

		if (lowerName == ResourceStrings.LookupString(-337296168) ||
			lowerName == ResourceStrings.LookupString(-337295616))
			return ResourceStrings.LookupString(-337295616);

		if (type.IsGenericType)
		{
            if (type.GetGenericTypeDefinition() == typeof (Nullable<>)) {
				xsd = GetSchemaTypeName(Nullable.GetUnderlyingType(type), fullName, false);
				if (interopType)
					xsd += ResourceStrings.LookupString(-337311516);
			}
			else {
				xsd = xsd.Substring (0, xsd.IndexOf ('`'));
				xsd = xsd.Substring (xsd.LastIndexOf ('.') + 1);
				foreach (var i in type.GetGenericArguments ()) {
					var genericArgName = GetSchemaTypeName(i, false, false);
					xsd += genericArgName.Substring (0, 1).ToUpper () + genericArgName.Substring (1);
				}
			}
		}
		else if (IsArrayType (type)) {
            xsd = ResourceStrings.LookupString(-337295398) + GetSchemaTypeName(type.GetElementType(), fullName, false);
		}

		return xsd;
	}

    private string ResolveAlias 
(
string type , 
Dictionary<string, string> typeAliases
)
	{
		if (typeAliases != null) {
			if (typeAliases.ContainsKey (type)) {
				return typeAliases[type];
			}
		}

		return type;
	}

	protected List<MemberArgument> GetDataMembers (
Type type , 
Dictionary<string, string> typeAliases , 
HashSet<string> imports
)
	{
		var properties = new List<MemberArgument> ();

		var hasDataContract = type.GetCustomAttributes (typeof (DataContractAttribute), true)
								  .FirstOrDefault () != null;

		foreach (var pi in type.GetProperties (BindingFlags.Instance | BindingFlags.Public)
							   .OrderBy (pi => pi.MetadataToken)) {
			if (!pi.CanRead) {
				continue;
			}

			var piType = pi.PropertyType;

			if (piType == typeof (ExtensionDataObject) || IsMemberExcluded (pi)) {
				continue;
			}

			var typeInfo = this.GetTypeDescriptor (pi.PropertyType, imports);

			var contract = (DataMemberAttribute)pi.GetCustomAttributes (
													typeof (DataMemberAttribute), true)
												  .FirstOrDefault ();

			properties.Add (new MemberArgument {
				Name = ResolveAlias (pi.Name, typeAliases),
				ValueType = typeInfo,
				DefaultValue = pi.GetCustomAttributes (typeof (AliasAttribute), true)
								  .Select (da => ((AliasAttribute)da).Alias)
								  .FirstOrDefault (),
				IsParams = pi.GetCustomAttributes (
								   typeof (AliasAttribute), true)
							   .Select (da => ((AliasAttribute)da).IsEnabled)
							   .FirstOrDefault (),
				IsEmitted = !hasDataContract && contract != null ? contract.IsRequired : true
			});
		}

		foreach (var fi in type.GetFields (BindingFlags.Instance | BindingFlags.Public)
							   .OrderBy (pi => pi.MetadataToken))
		{
			if (!IsMemberExcluded(fi))
			{
				var typeInfo = this.GetTypeDescriptor (fi.FieldType, imports);
				var contract = (DataMemberAttribute)fi.GetCustomAttributes (
														  typeof (DataMemberAttribute), true)
													  .FirstOrDefault ();
                properties.Add (new MemberArgument {
					Name = ResolveAlias (fi.Name, typeAliases),
					ValueType = typeInfo,
					DefaultValue = fi.GetCustomAttributes (typeof (AliasAttribute), true)
									  .Select (da => ((AliasAttribute)da).Alias)
									  .FirstOrDefault (),
					IsParams = fi.GetCustomAttributes (
									  typeof (AliasAttribute), true)
								   .Select (da => ((AliasAttribute)da).IsEnabled)
								   .FirstOrDefault (),
					IsEmitted = contract != null ? contract.IsRequired : true
				});
			}
		}

		if (ValidateMemberNames) {
            var reserved = new HashSet<string>(new[] { ResourceStrings.LookupString(-337299533) });
            var match = properties.Where(r => r.DefaultValue == null)
									.Select (r => r.Name)
									.Intersect(reserved);

			if (match.Any ()) {
				throw new ArgumentException (string.Format (ResourceStrings.LookupString(-337295410) + type.Name, match.Aggregate (string.Empty, (a, b) => a + ResourceStrings.LookupString(-337367599) + b)));
			}
		}

		return properties;
	}

    public void WriteContractOperations 
(
string module , 
IEnumerable<ReportRow> methods , 
IEnumerable<MemberArgument> constructors , 
Type exportType , 
bool generateEvents , 
out HashSet<Type> discoveredTypes , 
int flags , 
Func<ParameterInfo, bool> constructorFilter
)
	{
		this.Depth = flags;
		var imports = new HashSet<string> ();

        discoveredTypes = new HashSet<Type>();
        var ccConstructors = this.CollectConstructors(exportType, constructors, discoveredTypes, constructorFilter, imports);

		var publicMethods = new List<MethodInfo> ();

        CollectMethods(exportType, publicMethods, discoveredTypes);

		foreach (var i in discoveredTypes.ToList()) {
			Type type = i;
            CollectTypes(discoveredTypes, type);
		}

		var ccMethods = new List<ReportRow> ();
		if (methods != null)
			ccMethods.AddRange (methods);

		foreach (var i in publicMethods) {
			var ignoreNames = i.GetCustomAttributes (typeof (AliasAttribute), true).Count () > 0;
			var returnTypeInfo = this.GetTypeDescriptor (i.ReturnType, ignoreNames ? null : imports);

			var ccMethod = new ReportRow {
				IsOneWay = i.GetCustomAttribute<OneWayAttribute> (true) != null,
				Name = i.Name,
				Parameters = new List<MemberArgument> (),
				ReturnType = returnTypeInfo,
				IsRenamed = i.GetCustomAttributes (typeof (RenameAttribute), true).Count () > 0,
				Description = i.GetCustomAttributes (typeof (AliasAttribute), true)
								 .Select (da => ((AliasAttribute)da).Alias)
								 .FirstOrDefault (),
				IsCustom = i.CustomAttributes.Any (r => r.AttributeType == typeof (CustomMarkerAttribute)),
				IncludeEvents = generateEvents
			};

			ccMethods.Add (ccMethod);

			if (!ignoreNames) {
				var parameters = ccMethod.Parameters;
				foreach (var j in i.GetParameters ()) {
					var parameterType = this.GetTypeDescriptor (j.ParameterType, imports);
					parameters.Add (new MemberArgument {
						Name = j.Name,
						ValueType = parameterType,
						DefaultValue = j.GetCustomAttributes (typeof (AliasAttribute), true)
										 .Select (da => ((AliasAttribute)da).Alias)
										 .FirstOrDefault (),
						IsOptional = j.HasDefaultValue,
						Value = j.DefaultValue
					});
				}
			}
		}

        ccMethods =
            ccMethods.OrderBy (r => r.Name).ToList ();

        WriteService (module, ccMethods, ccConstructors, imports);
	}

	private List<ElementListKey> CollectConstructors 
(
Type type , 
IEnumerable<MemberArgument> customConstructors , 
HashSet<Type> standaloneTypes , 
Func<ParameterInfo, bool> constructorFilter , 
HashSet<string> imports
)
	{
		// Initialize optional parameter
		constructorFilter = constructorFilter ?? (p => true);

		var constructors = new List<ElementListKey> ();
		foreach (var j in type.GetConstructors ()) {
			if (j.IsPublic)
			{
				var parameters = new List<MemberArgument> ();
				if (customConstructors != null)
					parameters.AddRange (customConstructors);

				var paramInfo = j.GetParameters ().Where (constructorFilter);

				foreach (var k in paramInfo) {
					var propertyType = k.ParameterType;
					var name = k.Name;

					var type2 = this.GetTypeDescriptor (propertyType, imports);

					parameters.Add (new MemberArgument { Name = name, ValueType = type2 });
					CollectTypes (standaloneTypes, k.ParameterType);
				}

				var cd = new ElementListKey(parameters);

				if (constructors.Contains(cd)) {
					throw new Exception (ResourceStrings.LookupString(-337295861));
				}

				constructors.Add (cd);
            }
		}
		return constructors.ToList ();
	}

	internal static string GetDefaultValueLiteral(MemberArgument p1)
	{
		if (p1.Value == null)
		{
			return ResourceStrings.LookupString(-337322950);
		}

		var type = p1.Value.GetType();

		if (type == typeof (string))
		{
			return string.Format (ResourceStrings.LookupString(-337295700), p1.Value);
		}

		if (type == typeof (char))
		{
			return string.Format (ResourceStrings.LookupString(-337295712), p1.Value);
		}

		if (type == typeof (float))
		{
			return Convert.ToString ((float)p1.Value, CultureInfo.InvariantCulture);
		}

		if (type == typeof (double))
		{
			return Convert.ToString ((double)p1.Value, CultureInfo.InvariantCulture);
		}

		return p1.Value.ToString ();
	}
}
