using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Drawing;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

public sealed class UploadLayoutBuilder
{
	private LayoutContext layoutContext;
	private readonly List<IPropertyChangeHandler> handlers = new List<IPropertyChangeHandler>();

	public UploadLayoutBuilder()
	{
	}

	public void AddStep(IPropertyChangeHandler handler)
	{
		this.handlers.Add(handler);
	}

	internal ICustomButtonSource FindPlugin(string pluginId)
	{
		if (this.layoutContext != null && this.layoutContext.GetPlugins().ContainsKey(pluginId))
		{
			return this.layoutContext.GetPlugins()[pluginId];
		}
		return null;
	}

	internal Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_UploadLayout BuildLayout(UploadPluginBase plugin, List<FilePluginBase> files)
	{
		this.layoutContext = LayoutContext.Create();
		new CustomColumnsUploader().ApplyChanges(this.layoutContext, plugin, files);
		foreach (IPropertyChangeHandler item in this.handlers)
		{
			item.ApplyChanges(this.layoutContext, plugin, files);
		}
		this.layoutContext.Layout.CustomColumns = this.layoutContext.Layout.CustomColumns.OrderBy((Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn column) => column.SortPriority).ToList();
		this.layoutContext.Layout.CustomButtons = this.layoutContext.Layout.CustomButtons.OrderBy((Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomButton button) => button.SortPriority).ToList();
		return this.layoutContext.Layout;
	}

	private sealed class LayoutContext : IUploadCallbacks
	{
		internal Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_UploadLayout Layout;

		private readonly Dictionary<string, ICustomButtonSource> plugins = new Dictionary<string, ICustomButtonSource>();

		private LayoutContext()
		{
		}

		internal static LayoutContext Create()
		{
			LayoutContext context = new LayoutContext();
			context.Layout = new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_UploadLayout();
			context.Layout.CustomButtons = new List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomButton>();
			context.Layout.CustomColumns = new List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn>();
			context.Layout.ShowSplashScreen = Calbedex.Plugins.Core.Config.UserConfig.GetAndSetProperty<bool>((Calbedex.Plugins.Core.Config.UserConfig config) => config.FirstTimeOpeningUpload, false);
			context.Layout.DisplayViews = Calbedex.Plugins.Core.Config.UserConfig.GetProperty<bool>((Calbedex.Plugins.Core.Config.UserConfig config) => config.ShowViewsInUI);
			return context;
		}

		public IReadOnlyDictionary<string, ICustomButtonSource> GetPlugins()
		{
			return this.plugins;
		}

		public void AddCustomColumn(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn column)
		{
			if (this.Layout == null || column == null)
			{
				return;
			}
			if (this.Layout.CustomColumns.Find((Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn existing) => existing.PropertyDefinitionMasterId == column.PropertyDefinitionMasterId) == null)
			{
				this.Layout.CustomColumns.Add(column);
				return;
			}
			Logger.LogInfo(string.Format(StringPool.GetString(744369679), column.Name, column.PropertyDefinitionMasterId), null);
		}

		public void SetUploadState(ICustomButtonSource source)
		{
			if (source == null || this.Layout == null)
			{
				return;
			}
			Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomButton button = source.CreateCustomButton();
			if (button == null)
			{
				Logger.LogFatal(string.Format(StringPool.GetString(744369774), string.Empty, source), null);
				return;
			}
			if (this.plugins.ContainsKey(button.Id))
			{
				Logger.LogFatal(StringPool.GetString(744369859) + button.Id, null);
				return;
			}
			this.Layout.CustomButtons.Add(button);
			this.plugins.Add(button.Id, source);
		}

		public void SetViewSliderVisible(bool visible)
		{
			if (this.Layout == null)
			{
				return;
			}
			this.Layout.DisplayViewSlider = visible;
			this.Layout.DisplayViews = this.Layout.DisplayViewSlider ? this.Layout.DisplayViews : true;
		}
	}
}
internal sealed class Triangle : XmlElementBase2
{
	public Point2D First;

	public Point2D Second;

	public Point2D Third;

	public Triangle(Point2D first, Point2D second, Point2D third)
	{
		this.First = first;
		this.Second = second;
		this.Third = third;
		base.Depth = -1;
	}

	public override string ToString()
	{
		return "Circle{" + this.First.X + "," + this.First.Y + "," + this.Second.X + "," + this.Second.Y + "," + this.Third.X + "," + this.Third.Y;
	}

	public override void ApplyEntry(Point2D offset)
	{
		this.First += offset;
		this.Second += offset;
		this.Third += offset;
	}

	public override void ApplyScalar(double factor)
	{
	}

	public override void Rotate(double angle, Point2D center)
	{
		this.First = this.First.RotatedAround(angle, center);
		this.Second = this.Second.RotatedAround(angle, center);
		this.Third = this.Third.RotatedAround(angle, center);
	}

	public override void InitState(BoundingBox3 bounds)
	{
	}

	public override void CollectEntries(ref List<Point2D> points, ref List<int> indices, BoundingBox3 bounds)
	{
	}

	public static Triangle Parse(string[] parts)
	{
		Point2D first = new Point2D(double.Parse(parts[1], Culture.Invariant), double.Parse(parts[2], Culture.Invariant));
		Point2D second = new Point2D(double.Parse(parts[3], Culture.Invariant), double.Parse(parts[4], Culture.Invariant));
		Point2D third = new Point2D(double.Parse(parts[5], Culture.Invariant), double.Parse(parts[6], Culture.Invariant));
		return new Triangle(first, second, third);
	}

	public override System.Xml.Linq.XElement ToElement(bool includeLevel, int level = 5)
	{
		string spacesByLevel = XmlElementBase2.MakeIndent(level);
		return new System.Xml.Linq.XElement("Circle", new System.Xml.Linq.XAttribute("center", this.First.Format(spacesByLevel)), new System.Xml.Linq.XAttribute("P1", this.Second.Format(spacesByLevel)), new System.Xml.Linq.XAttribute("P2", this.Third.Format(spacesByLevel)), includeLevel ? new System.Xml.Linq.XAttribute("originalLevel", this.Depth.ToString()) : null);
	}

	public override bool IsReady()
	{
		return true;
	}

	internal static Triangle FromXml(System.Xml.Linq.XElement element)
	{
		return new Triangle(Point2D.Parse(element.Attribute("center").Value), Point2D.Parse(element.Attribute("P1").Value), Point2D.Parse(element.Attribute("P2").Value));
	}
}
internal class OperationResult : ListingBase
{
	private bool success;

	private string message;

	public bool Success
	{
		get
		{
			return this.success;
		}
		set
		{
			this.success = value;
		}
	}

	public string Message
	{
		get
		{
			return this.message;
		}
		set
		{
			this.message = value;
		}
	}
}
internal class Marker : XmlElementBase2
{
	public string Label;

	public Point2D Anchor;

	public Vector32 StartPoint;

	public Vector32 EndPoint;

	public bool IsEnabled;

	public Marker(string label, Point2D anchor, bool isEnabled, Vector32 startPoint, Vector32 endPoint, int order)
	{
		this.Label = label;
		this.Anchor = anchor;
		this.IsEnabled = isEnabled;
		this.StartPoint = startPoint;
		this.EndPoint = endPoint;
		base.Order = order;
	}

	public virtual string GetTypeTag()
	{
		return "Target";
	}

	public override string ToString()
	{
		return this.GetTypeTag() + "," + this.Label + "," + this.Anchor.X + "," + this.Anchor.Y + "," + (this.IsEnabled ? 1 : 0) + "," + this.StartPoint.X + "," + this.StartPoint.Y + "," + this.StartPoint.Z + "," + this.EndPoint.X + "," + this.EndPoint.Y + "," + this.EndPoint.Z;
	}

	public override void ApplyEntry(Point2D offset)
	{
		this.StartPoint.XY += offset;
	}

	public override void ApplyScalar(double factor)
	{
		this.StartPoint *= factor;
		this.Anchor *= factor;
	}

	public override void Rotate(double angle, Point2D center)
	{
		Point2D start = this.StartPoint.XY;
		this.StartPoint.XY = start.RotatedAround(angle, center);
		Point2D end = this.EndPoint.XY;
		this.EndPoint.XY = end.RotatedAround(angle, center);
	}

	public override void InitState(BoundingBox3 bounds)
	{
		bounds.Extend(this.StartPoint.XY);
	}

	public override void CollectEntries(ref List<Point2D> points, ref List<int> indices, BoundingBox3 bounds)
	{
	}

	public override bool IsReady()
	{
		return false;
	}

	public static Marker FromArray(string[] parts)
	{
		int hashCodeHardReplacement = HashUtil.ComputeHash(parts[2] + parts[3] + parts[5] + parts[6] + parts[8]) & 0xF0F0F0;
		return new Marker(parts[1], new Point2D(float.Parse(parts[2], Culture.Invariant), float.Parse(parts[3], Culture.Invariant)), int.Parse(parts[4]) > 0, new Vector32(double.Parse(parts[5], Culture.Invariant), double.Parse(parts[6], Culture.Invariant), double.Parse(parts[7], Culture.Invariant)), new Vector32(double.Parse(parts[8], Culture.Invariant), double.Parse(parts[9], Culture.Invariant), double.Parse(parts[10], Culture.Invariant)), hashCodeHardReplacement);
	}

	public override System.Xml.Linq.XElement ToElement(bool includeLevel, int level = 5)
	{
		string spacesByLevel = XmlElementBase2.MakeIndent(level);
		return new System.Xml.Linq.XElement("Target", new System.Xml.Linq.XAttribute("builder", this.GetTypeTag()), new System.Xml.Linq.XAttribute("ClassName", this.Label), new System.Xml.Linq.XAttribute("Point", this.StartPoint.ToFormattedString(spacesByLevel)), new System.Xml.Linq.XAttribute("Direction", this.EndPoint.ToFormattedString(spacesByLevel)), new System.Xml.Linq.XAttribute("InlineComponent", this.Anchor.Format(spacesByLevel)), new System.Xml.Linq.XAttribute("Parameters", this.IsEnabled.ToString()), includeLevel ? new System.Xml.Linq.XAttribute("originalLevel", this.Depth.ToString()) : null);
	}

	internal static Marker FromXml(System.Xml.Linq.XElement element)
	{
		Marker marker = new Marker(element.Attribute("ClassName").Value, Point2D.Parse(element.Attribute("InlineComponent").Value), bool.Parse(element.Attribute("Parameters").Value), Vector32.Parse(element.Attribute("Point").Value), Vector32.Parse(element.Attribute("Direction").Value), 0);
		return element.Attribute("builder").Value switch
		{
			"Cover" => new PlaceholderItem(marker), 
			"Rebar" => new RebarItem(marker), 
			_ => throw new ArgumentException("Unknown builder type " + element.Attribute("builder").Value + ", unable to deserialize"), 
		};
	}
}
internal struct NodeComparer : IComparer<LinkInfo>
{
	public int Compare(LinkInfo x, LinkInfo y)
	{
		if (x == null)
		{
			return 0;
		}
		if (y == null)
		{
			return 0;
		}
		if (x.Secondary == null)
		{
			return (y.Secondary != null) ? 1 : 0;
		}
		if (y.Secondary == null)
		{
			return -1;
		}
		return x.Primary.Node.Index.CompareTo(y.Primary.Node.Index);
	}
}

[GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class SiteRightDto
{
	private string id;

	private string siteRightId;

	[JsonProperty("id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
	public string Id
	{
		get
		{
			return this.id;
		}
		set
		{
			this.id = value;
		}
	}

	[JsonProperty("siteRightId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string SiteRightId
	{
		get
		{
			return this.siteRightId;
		}
		set
		{
			this.siteRightId = value;
		}
	}

	public string ToJson()
	{
		return JsonConvert.SerializeObject(this, new JsonSerializerSettings());
	}

	public static SiteRightDto FromJson(string json)
	{
		return JsonConvert.DeserializeObject<SiteRightDto>(json, new JsonSerializerSettings());
	}
}
