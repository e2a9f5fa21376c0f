/*
 * Collects everything one upload needs from the host, the file collection and the data client.
 * Initialize fills the project fields first, then the model items, then the drawing items. After
 * that it calls OnDataReady, but only if the chunk has data, and finally the OnLoaded hook, which
 * subclasses can override. GetAllItems, FindItem and GetFolders read Results and Scene, so they
 * need Initialize to have run.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public class UploadSession
{
	private bool _isLoaded;

	private string _title;

	private string _subject;

	private bool _isVisible;

	private long _offset;

	private long _startTicks;

	private long _endTicks;

	private ItemSource _source;

	private IVisibilityFlags _options;

	private ChunkInfo _layoutRule;

	private bool _isDirty;

	private ItemContainer _results;

	private bool _hasModel;

	private DrawingLayout _scene;

	private DocumentBase _document;

	private List<ModelUploadData> _items;

	private string _label;

	private LongId? _minRevision;

	private LongId? _maxRevision;

	/// <summary>
	/// Set from the file collection's query service in Initialize.
	/// </summary>
	public IDataQueryService project;

	private string _uniqueId;

	public List<ElementRecord> exports = new List<ElementRecord>();

	/// <summary>
	/// Replaced wholesale by OnDataReady, not appended to.
	/// </summary>
	public List<LayerInfo> imports = new List<LayerInfo>();

	/// <summary>
	/// Both dictionaries are overwritten through out parameters in OnDataReady, so earlier contents
	/// are dropped.
	/// </summary>
	public Dictionary<long, string> idNames = new Dictionary<long, string>();

	public Dictionary<string, string> keyValues = new Dictionary<string, string>();

	/// <summary>
	/// All state stays empty until Initialize is called.
	/// </summary>
	public UploadSession()
	{
	}

	public bool GetIsLoaded()
	{
		return _isLoaded;
	}

	public void SetIsLoaded(bool value)
	{
		_isLoaded = value;
	}

	public string Title
	{
		get
		{
			return _title;
		}
		set
		{
			_title = value;
		}
	}

	public string Subject
	{
		get
		{
			return _subject;
		}
		set
		{
			_subject = value;
		}
	}

	public bool GetIsVisible()
	{
		return _isVisible;
	}

	public void SetIsVisible(bool value)
	{
		_isVisible = value;
	}

	public long GetOffset()
	{
		return _offset;
	}

	public void SetOffset(long value)
	{
		_offset = value;
	}

	public long StartTicks
	{
		get
		{
			return _startTicks;
		}
		set
		{
			_startTicks = value;
		}
	}

	public long EndTicks
	{
		get
		{
			return _endTicks;
		}
		set
		{
			_endTicks = value;
		}
	}

	public ItemSource Source
	{
		get
		{
			return _source;
		}
		set
		{
			_source = value;
		}
	}

	public IVisibilityFlags Options
	{
		get
		{
			return _options;
		}
		set
		{
			_options = value;
		}
	}

	public ChunkInfo GetLayoutRule()
	{
		return _layoutRule;
	}

	public void SetLayoutRule(ChunkInfo value)
	{
		_layoutRule = value;
	}

	public bool GetIsDirty()
	{
		return _isDirty;
	}

	public void SetIsDirty(bool value)
	{
		_isDirty = value;
	}

	public ItemContainer Results
	{
		get
		{
			return _results;
		}
		set
		{
			_results = value;
		}
	}

	public bool GetHasModel()
	{
		return _hasModel;
	}

	public void SetHasModel(bool value)
	{
		_hasModel = value;
	}

	public DrawingLayout Scene
	{
		get
		{
			return _scene;
		}
		set
		{
			_scene = value;
		}
	}

	/// <summary>
	/// Direct cast: a document of another type throws InvalidCastException, while a null document
	/// returns null.
	/// </summary>
	public T GetDocumentAs<T>() where T : DocumentBase
	{
		return (T)GetDocument();
	}

	public DocumentBase GetDocument()
	{
		return _document;
	}

	public void SetDocument(DocumentBase value)
	{
		_document = value;
	}

	public List<ModelUploadData> Items
	{
		get
		{
			return _items;
		}
		set
		{
			_items = value;
		}
	}

	public string GetLabel()
	{
		return _label;
	}

	public void SetLabel(string value)
	{
		_label = value;
	}

	public LongId? GetMinRevision()
	{
		return _minRevision;
	}

	public void SetMinRevision(LongId? value)
	{
		_minRevision = value;
	}

	public LongId? GetMaxRevision()
	{
		return _maxRevision;
	}

	public void SetMaxRevision(LongId? value)
	{
		_maxRevision = value;
	}

	public string GetUniqueId()
	{
		return _uniqueId;
	}

	private void SetUniqueId(string value)
	{
		_uniqueId = value;
	}

	/// <summary>
	/// Builds a fresh combined list on each call and returns the first item whose native guid
	/// matches, or null if none does.
	/// </summary>
	public FileUploadItem FindItem(string nativeGuid)
	{
		return GetAllItems().Find((FileUploadItem item) => item.GetNativeGuid() == nativeGuid);
	}

	/// <summary>
	/// Empty hook that runs last in Initialize, after the model and drawing items are built.
	/// </summary>
	protected virtual void OnLoaded(FileCollection files, ITeklaHost host, DataClient client, ChunkInfo chunk, IVisibilityFlags options)
	{
	}

	/// <summary>
	/// Runs only when the layout chunk reports data.
	/// </summary>
	protected virtual void OnDataReady(FileCollection files, DataClient client)
	{
		imports = UploadPlanner.BuildUploadEntries(files, client, out idNames, out keyValues);
	}

	/// <summary>
	/// Model items come first, then drawings. Each element is cast to FileUploadItem, so an element
	/// of another type throws.
	/// </summary>
	public List<FileUploadItem> GetAllItems()
	{
		IEnumerable<FileUploadItem> modelItems = Results.Items.Cast<FileUploadItem>();
		return modelItems.Concat(Scene.Drawings.Cast<FileUploadItem>()).ToList();
	}

	/// <summary>
	/// Items without a folder are skipped; items that share a folder add it once per item.
	/// </summary>
	public List<ModelRecord2> GetFolders()
	{
		List<ModelRecord2> folders = new List<ModelRecord2>();
		foreach (FileUploadItem item in GetAllItems())
		{
			if (item.Folder != null)
			{
				folders.Add(item.Folder);
			}
		}
		return folders;
	}

	/// <summary>
	/// SetIsVisible and SetLayoutRule must come before the Load calls, because those calls read
	/// GetIsVisible and GetLayoutRule.
	/// </summary>
	public void Initialize(FileCollection files, ITeklaHost host, DataClient client, ChunkInfo chunk, IVisibilityFlags options)
	{
		Subject = host.GetSubject();
		Source = host.GetSettings();
		SetOffset(host.GetServices().GetCurrentProject().Id);
		SetIsVisible(host.GetServices().GetCurrentProject().IsVisible());
		Title = host.GetServices().GetCurrentProject().Name;
		Options = options;
		SetLayoutRule(chunk);
		SetLabel(files.GetLabel());
		SetDocument(files.Document);
		EndTicks = files.Period.End;
		StartTicks = files.Period.Start;
		project = files.QueryService;
		LoadModelItems(files, client);
		LoadDrawingItems(files, client);
		if (chunk.HasData())
		{
			OnDataReady(files, client);
		}
		OnLoaded(files, host, client, chunk, options);
	}

	private void LoadModelItems(FileCollection files, DataClient client)
	{
		ArgumentChecks.NotEmpty<FileEntry2>(client.GetFileEntries(), StringPool.GetString(744369957), StringPool.GetString(744369994));
		ArgumentChecks.NotNull<ItemSelection>(files.Selection, StringPool.GetString(744370072), StringPool.GetString(744370051));
		// The scale and offset from the selection are applied to every upload data record built
		// below.
		files.Selection.ResolveItem(out double scale, out Vector32 offset);
		Items = CreateUploadData(client.GetFileEntries(), files.LinkedFiles, scale, offset);
		Results = new ItemContainer();
		List<PluginWeb_File> modelFiles = files.Files.Where((PluginWeb_File file) => file.IsModel()).ToList();
		List<GroupRecord> groups = client.GetGroups();
		// A missing layout rule counts as not partial.
		bool isPartial = GetLayoutRule()?.IsPartial() ?? false;
		Results.Items = ItemFactory.CreateModelItems(modelFiles, client.GetFileEntries(), groups, isPartial, GetIsVisible());
		// Marks the session dirty when at least one created item has AssetType Model.
		SetIsDirty(Results.Items.Exists((IfcFileEntry entry) => entry.AssetType == ResourceKind.Model));
	}

	/// <summary>
	/// Builds one record per file entry, in entry order. The first linked file with a matching
	/// native guid is used; if none matches, Create receives null.
	/// </summary>
	private static List<ModelUploadData> CreateUploadData(IReadOnlyList<FileEntry2> entries, IReadOnlyList<PluginWeb_File> files, double scale, Vector32 offset)
	{
		List<ModelUploadData> result = new List<ModelUploadData>();
		foreach (FileEntry2 entry in entries)
		{
			PluginWeb_File file = files.FirstOrDefault((PluginWeb_File f) => f.NativeFileGuid == entry.Guid);
			ModelUploadData data = ModelUploadData.Create(entry, file, scale, offset);
			result.Add(data);
		}
		return result;
	}

	private void LoadDrawingItems(FileCollection files, DataClient client)
	{
		// The HasModel flag records whether any file is a drawing.
		bool hasDrawings = files.Files.Exists((PluginWeb_File file) => file.IsDrawing());
		SetHasModel(hasDrawings);
		// A new layout replaces any previous Scene on each Initialize.
		DrawingLayout layout = new DrawingLayout();
		layout.SetSettings(files.GetDrawingSettings());
		Scene = layout;
		List<PluginWeb_File> drawingFiles = files.Files.Where((PluginWeb_File file) => file.IsDrawing()).ToList();
		Scene.Drawings = ItemFactory.CreateDrawingItems(drawingFiles, client.GetDrawingFolders(), files.GetDrawingGroups(), GetIsVisible());
		// With no discipline selection, both label pairs are built from nulls.
		PluginWeb_DisciplineSelection selection = files.Document.GetDisciplineSelection();
		Scene.SetDiscipline(new LabelPair(selection != null ? selection.Discipline : null, selection != null ? selection.ConstantValueDiscipline : null));
		Scene.SetSubDiscipline(new LabelPair(selection != null ? selection.SubDiscipline : null, selection != null ? selection.ConstantValueSubDiscipline : null));
	}
}
