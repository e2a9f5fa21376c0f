/// <summary>
/// Keeps one process-wide table of translated strings and serves formatted lookups from it.
/// OpenSource or ReloadSource gets a section through Backend, LoadTranslations parses its Value
/// into the shared translations dictionary and CurrentSource, and then the registered change
/// handlers are called. Translate only reads that shared state, so it returns keys unchanged until
/// a source has been loaded. The smaller types are a root node, a file reference written out as
/// XML, a report context copied from a file document, and a pairing of an assembly's .ini file with
/// a section.
/// </summary>
internal sealed class Localizer
{
	public delegate void DocumentChangedHandler(NameValuePair2 source);

	private static DocumentChangedHandler documentChanged;

	public static ILoggingSettings Backend = new LoggingSettings();

	public static IStringValueHolder Tracer = new StringValueHolder();

	private static string currentSectionName = null;

	public static NameValuePair2 CurrentSource = null;

	private static System.Collections.Generic.Dictionary<string, string> translations = null;

	private static string lastRequestedName = null;

	private static System.Func<string, string, NameValuePair2> sectionFactory = null;

	public static void AddChangeHandler(DocumentChangedHandler handler)
	{
		// Lock-free subscribe: combine with the delegate just read, and retry if another thread
		// replaced the field in the meantime, so concurrent subscriptions are not lost.
		DocumentChangedHandler current = documentChanged;
		DocumentChangedHandler expected;
		do
		{
			expected = current;
			DocumentChangedHandler combined = (DocumentChangedHandler)System.Delegate.Combine(expected, handler);
			current = System.Threading.Interlocked.CompareExchange(ref documentChanged, combined, expected);
		}
		while ((object)current != expected);
	}

	public static void RemoveChangeHandler(DocumentChangedHandler handler)
	{
		// Same compare-and-swap retry loop as AddChangeHandler, removing the handler instead.
		DocumentChangedHandler current = documentChanged;
		DocumentChangedHandler expected;
		do
		{
			expected = current;
			DocumentChangedHandler remaining = (DocumentChangedHandler)System.Delegate.Remove(expected, handler);
			current = System.Threading.Interlocked.CompareExchange(ref documentChanged, remaining, expected);
		}
		while ((object)current != expected);
	}

	public static void OpenSource(string sourceName, string value, string logPath, System.Func<string, string, NameValuePair2> factory, bool forceReload)
	{
		// The factory must be stored before ResolveSource runs, because CreateSectionWith receives
		// it from this field.
		sectionFactory = factory;
		Backend.SetLogPath(logPath);
		if (!string.IsNullOrEmpty(value))
		{
			// A non-empty value is stored first so that ResolveSource reads it through
			// Tracer.GetValue.
			Tracer.SetValue(value);
		}
		NameValuePair2 source = ResolveSource(sourceName);
		LoadTranslations(source, forceReload);
		if (source != null)
		{
			Tracer.SetValue(source.Key);
		}
		// Handlers receive CurrentSource, which is null if no section was resolved and none was
		// loaded before.
		documentChanged?.Invoke(CurrentSource);
	}

	public static void ReloadSource(string value, string logPath, bool forceReload)
	{
		Backend.SetLogPath(logPath);
		if (!string.IsNullOrEmpty(value))
		{
			Tracer.SetValue(value);
		}
		// Builds the section straight from value and skips the name tracking done by
		// ResolveSource.
		NameValuePair2 source = Backend.CreateSection(value);
		// A failed rebuild keeps the loaded translations and notifies nobody. With nothing loaded,
		// a null section clears the state and handlers receive null.
		if (CurrentSource != null && source == null)
		{
			return;
		}
		LoadTranslations(source, forceReload);
		if (source != null)
		{
			Tracer.SetValue(source.Key);
		}
		documentChanged?.Invoke(CurrentSource);
	}

	/// <summary>
	/// A new section is built only when nothing is loaded or the requested name differs from the
	/// last one. A named request tries CreateSectionWith first and falls back to CreateSection with
	/// the Tracer value. When nothing was built, the loaded source is returned. For example, asking
	/// again for the loaded name returns CurrentSource without rebuilding it.
	/// </summary>
	private static NameValuePair2 ResolveSource(string sourceName)
	{
		NameValuePair2 source = null;
		if (sourceName == null)
		{
			if (CurrentSource == null || sourceName != lastRequestedName)
			{
				source = Backend.CreateSection(Tracer.GetValue());
				lastRequestedName = sourceName;
			}
		}
		else if (CurrentSource == null || sourceName != lastRequestedName)
		{
			source = Backend.CreateSectionWith(sourceName, Tracer.GetValue(), sectionFactory) ?? Backend.CreateSection(Tracer.GetValue());
			lastRequestedName = sourceName;
		}
		if (source == null && CurrentSource != null)
		{
			return CurrentSource;
		}
		return source;
	}

	public static NameValuePair2 GetCurrentSource()
	{
		return CurrentSource;
	}

	private static void LoadTranslations(NameValuePair2 source, bool forceReload)
	{
		if (source == null)
		{
			CurrentSource = null;
			currentSectionName = null;
			translations = null;
			return;
		}
		string sectionName = Backend.GetSectionName(source);
		// The same section name without forceReload leaves the parsed table as it is and skips
		// parsing again.
		if (CurrentSource != null && currentSectionName != null && currentSectionName.Equals(sectionName) && !forceReload)
		{
			return;
		}
		CurrentSource = source;
		currentSectionName = sectionName;
		translations = new System.Collections.Generic.Dictionary<string, string>();
		// Each non-empty line is split on tabs: the first field is the key and the second is the
		// text. Lines without a tab are dropped, extra fields are ignored, and a later duplicate
		// key overwrites an earlier one. For example, "OK\tAccept" maps OK to Accept.
		string[] array = source.Value.Split(new char[2] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string text in array)
		{
			string[] array2 = text.Split('\t');
			if (array2.Length >= 2)
			{
				translations[array2[0]] = array2[1];
			}
		}
	}

	public static string Translate(string key)
	{
		return Translate(key, new object[0]);
	}

	public static string Translate(string key, object[] args)
	{
		string result;
		try
		{
			// A null key throws inside the try, so it is logged and returned as null.
			if (key == string.Empty)
			{
				result = string.Empty;
			}
			else
			{
				// A key with no entry is used as its own format string. The two characters
				// backslash and n then become a real newline before formatting.
				string text = ((translations != null && translations.ContainsKey(key)) ? translations[key] : key);
				text = text.Replace("\\n", "\n");
				result = string.Format(text, args);
			}
		}
		catch (System.Exception ex)
		{
			// Format errors, such as "{1}" with only one argument, are logged and the raw key is
			// returned.
			Backend.GetErrorLogger().Invoke("Error loading localized text for " + key + " using given parameters string values.", ex);
			result = key;
		}
		return result;
	}

	public static string TranslateWithFallback(string key, string fallbackFormat, object[] args)
	{
		string text = Translate(key, args);
		// A miss is detected by the result equalling the key. A missing entry, a failed format, or
		// a translation identical to its key therefore all use fallbackFormat. Exceptions from
		// that Format call are not caught.
		if (text == key)
		{
			return string.Format(fallbackFormat, args);
		}
		return text;
	}

	public static void SetErrorHandler(System.Action<string, System.Exception> handler)
	{
		Backend.SetErrorLogger(handler);
	}

	public static void SetMessageHandler(System.Action<string> handler)
	{
		Backend.SetInfoLogger(handler);
	}

	public static bool HasKey(string key)
	{
		// Returns false until a source has been loaded.
		if (translations != null)
		{
			return translations.ContainsKey(key);
		}
		return false;
	}
}
/// <summary>
/// Root-like node whose parent is itself, so a walk up through GetParent stays on this node.
/// </summary>
internal sealed class EmptyNode : NamedItem
{
	public sealed override string Name()
	{
		return "Config";
	}

	public sealed override System.Collections.Generic.IReadOnlyList<string> Aliases()
	{
		return new System.Collections.Generic.List<string>();
	}

	public sealed override IVersionKey GetParent()
	{
		return this;
	}

	public sealed override IVersionKey Source()
	{
		// Each call builds a new ChildNode and pairs it with this node in a new CompositeItem.
		IVersionKey[] obj = new IVersionKey[2] { this, null };
		ChildNode obj2 = new ChildNode();
		obj[1] = obj2;
		return new CompositeItem(obj);
	}

	public sealed override bool IsReadOnly()
	{
		return false;
	}
}
/// <summary>
/// Base for file references written out as XML. Subclasses supply the element name used for PDF
/// output.
/// </summary>
public abstract class LinkedFile
{
	public string FilePath;

	public bool UseFileNameOnly;

	private readonly string localName;

	private readonly string kind;

	public abstract string GetElementName();

	protected LinkedFile(string filePath)
	{
		FilePath = filePath;
	}

	public virtual string GetLocalName()
	{
		return localName;
	}

	public virtual string GetKind()
	{
		return kind;
	}

	public virtual System.Xml.Linq.XElement ToXmlForPdf(Vector32 position)
	{
		System.Xml.Linq.XElement xElement = new System.Xml.Linq.XElement((System.Xml.Linq.XName)GetElementName());
		// True only when ServiceLocator2.IsEnabled() returns true and the runtime type is exactly
		// ScaledDrawingItem.
		bool flag = ServiceLocator2.IsEnabled() && GetType() != typeof(ElementWithSegments) && GetType() == typeof(ScaledDrawingItem);
		PurePdfMode mode = (PurePdfMode)FeatureFlags.GetValue(Calbedex.Plugins.Core.Config.PluginConfigKey.PurePdfState);
		// In Forced or Enabled mode, path becomes two backslashes when UseFileNameOnly is set or
		// the extension is exactly ".gdo". For example, FilePath "C:\a\b.gdo" with UseFileNameOnly
		// false gets the placeholder and no relativePath. In the other cases only UseFileNameOnly
		// replaces the path.
		if ((mode == PurePdfMode.Forced || mode == PurePdfMode.Enabled) && !flag)
		{
			xElement.SetAttributeValue((System.Xml.Linq.XName)"path", (object)((!(UseFileNameOnly || System.IO.Path.GetExtension(FilePath) == ".gdo")) ? FilePath : "\\\\"));
		}
		else
		{
			xElement.SetAttributeValue((System.Xml.Linq.XName)"path", UseFileNameOnly ? ((object)"\\\\") : ((object)FilePath));
		}
		if (UseFileNameOnly)
		{
			xElement.SetAttributeValue((System.Xml.Linq.XName)"relativePath", (object)System.IO.Path.GetFileName(FilePath));
		}
		return xElement;
	}

	public virtual System.Xml.Linq.XElement ToXml(Vector32 position)
	{
		System.Xml.Linq.XElement xElement = new System.Xml.Linq.XElement((System.Xml.Linq.XName)GetKind());
		xElement.SetAttributeValue((System.Xml.Linq.XName)"path", UseFileNameOnly ? ((object)"\\\\") : ((object)FilePath));
		// Kind "sharepointURL" never gets relativePath, even when UseFileNameOnly is set.
		if (UseFileNameOnly && GetKind() != "sharepointURL")
		{
			xElement.SetAttributeValue((System.Xml.Linq.XName)"relativePath", (object)System.IO.Path.GetFileName(FilePath));
		}
		return xElement;
	}

	public virtual System.Xml.Linq.XElement ToThumbnailXml(string thumbnail)
	{
		System.Xml.Linq.XElement xElement = new System.Xml.Linq.XElement((System.Xml.Linq.XName)GetLocalName());
		xElement.SetAttributeValue((System.Xml.Linq.XName)"relativePath", (object)System.IO.Path.GetFileName(FilePath));
		xElement.SetAttributeValue((System.Xml.Linq.XName)"thumbnail", (object)thumbnail);
		return xElement;
	}
}
public sealed class ReportDocument : ModelContext
{
	private string description;

	private readonly ViewOptions options;

	public ViewOptions Header => options;

	/// <summary>
	/// Owner is checked before any of its members are read. Category, title, MIME type, file name
	/// and data are copied once into a PublishRequest, and owner fields into the ViewOptions
	/// exposed as Header.
	/// </summary>
	public ReportDocument(SheetFileModel model, FileItem fileItem, string description, string name)
		: base(model, fileItem)
	{
		FileDocument document = GetSource().GetDocument();
		ArgumentChecks.NotNull(document.Owner, "plugin", StringPool.GetString(744382515));
		SetDescription(description);
		PublishRequest request = new PublishRequest
		{
			Target = document.Category,
			Name = name,
			Source = document.Title
		};
		request.SetHeader(document.MimeType);
		request.SetFooter(document.FileName);
		request.SetPayload(document.Data);
		ViewOptions viewOptions = new ViewOptions();
		viewOptions.Root = request;
		viewOptions.SetTarget(document.Owner.GetOwner());
		viewOptions.SetTitle(document.Owner.Name);
		viewOptions.SetDescription(document.Owner.GetTitle());
		viewOptions.SetCategory(document.Owner.Subtitle);
		viewOptions.SetReference(document.Owner.Code);
		viewOptions.SetStatus(document.Owner.Note);
		viewOptions.SetComment(document.Owner.GetMemo());
		viewOptions.SetVisible(document.Owner.GetActive());
		viewOptions.SetStartPoint(document.Owner.StartValue);
		viewOptions.SetEndPoint(document.Owner.EndValue);
		viewOptions.SetOrigin(document.Owner.LimitValue);
		viewOptions.SetMinValue(document.Owner.GetWeight());
		viewOptions.SetMaxValue(document.Owner.GetScore());
		options = viewOptions;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public void SyncHeaderMetadata()
	{
		// The constructor copied Category only once, so this copies the document's current
		// Category onto the request. The check fails if Root was cleared.
		ArgumentChecks.NotNull(Header.Root, "label", StringPool.GetString(744382562));
		Header.Root.Target = GetSource().GetDocument().Category;
	}
}
internal sealed class ResourceLocator
{
	private readonly string iniPath;

	private readonly string sectionName;

	private ResourceLocator(string iniPath, string sectionName)
	{
		this.iniPath = iniPath;
		this.sectionName = sectionName;
	}

	private string GetIniPath()
	{
		return iniPath;
	}

	private string GetSectionName()
	{
		return sectionName;
	}

	/// <summary>
	/// Returns null for a null type or when no .ini file sits beside the assembly's manifest
	/// module. For example, "C:\x\Plugin.dll" is looked up as "C:\x\Plugin.ini". The section name
	/// is a pooled prefix followed by the type's full name.
	/// </summary>
	public static ResourceLocator FromType(System.Type type)
	{
		if ((object)type == null)
		{
			return null;
		}
		string text = System.IO.Path.ChangeExtension(type.Assembly.ManifestModule.FullyQualifiedName, ".ini");
		if (!System.IO.File.Exists(text))
		{
			return null;
		}
		string text2 = StringPool.GetString(744459844) + type.FullName;
		return new ResourceLocator(text, text2);
	}

	public IniResource OpenResource()
	{
		return IniResource.Open(GetIniPath(), GetSectionName());
	}
}
