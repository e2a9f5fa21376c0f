/*
 * Holds the settings and collected data for one drawing export and converts part of that state to
 * and from an XML string. BuildXml writes the source reference, an identity element with one child
 * per view item, the origin point, labels, prefix and suffix, the sequence number and custom
 * properties. LoadFromXml reads a string of that shape back in, but it fills some different
 * fields. The custom-property entries go into UserAttributes, the guid on the origin element goes
 * into Footer, and the source element's guid goes into Version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Calbedex.Plugins.Core.RPC;
using Tekla.Structures.Drawing;
using Tekla.Structures.Model;
using View = Tekla.Structures.Drawing.View;

namespace Wizard;

public sealed class DrawingExportJob
{
	/// <summary>
	/// Describes one drawing view to export, with the action chosen for it; BuildXml writes only
	/// its Name and Guid.
	/// </summary>
	public sealed class ViewItem : NamedItem
	{
		public enum ViewAction
		{
			New,
			Update,
			Delete,
			Invalid
		}

		public int Sequence;

		public View DrawingView;

		public ViewAction Action;

		public string Label;

		public string Category;

		public string Guid;

		public string Note;

		public Drawing OwnerDrawing;

		private string name;

		/// <summary>
		/// Backed by a private field, so a get returns exactly the last value set, including null.
		/// </summary>
		public override string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
	}

	public sealed class BomItem
	{
		public double Weight;

		public string Material;

		public int Quantity;

		public string Grade;
	}

	public sealed class DimensionInfo
	{
		public string Text;

		public string Prefix;

		public string Suffix;

		public string Unit;

		public DimensionAnchor Anchor;

		public double? Length;
	}

	/// <summary>
	/// Identity triple written as attributes of the identity element in BuildXml and rebuilt from
	/// that element in LoadFromXml.
	/// </summary>
	public sealed class Identity2
	{
		public string Kind;

		public string Id;

		public string Number;

		/// <summary>
		/// Joins Kind, Id and Number in that order, with the same separator between each pair; null
		/// parts add nothing.
		/// </summary>
		public override string ToString()
		{
			return Kind + Messages.Get(136213004) + Id + Messages.Get(136213004) + Number;
		}
	}

	public Model ActiveModel;

	public string ProjectName;

	public BasePoint OriginPoint;

	public bool IncludeOrigin;

	public string Title;

	public bool IncludeDrawings;

	public bool IsActive = true;

	public int? SourceId;

	public string SourceName;

	public List<ModelObject> SelectedObjects;

	public bool ExportAll;

	public bool ExportParts;

	public List<ViewItem> ViewItems = new List<ViewItem>();

	public Dictionary<Drawing, List<View>> ViewsByDrawing = new Dictionary<Drawing, List<View>>();

	private List<Drawing> drawings;

	public List<DimensionInfo> Dimensions = new List<DimensionInfo>();

	public bool IsPublished = false;

	public string DrawingName;

	public string Comment;

	public string Revision;

	public string Author;

	public PririLorSettings CadSettings;

	public List<PririLorFile> Files = new List<PririLorFile>();

	private bool locked;

	private bool hidden;

	public StatusId? StartDate;

	public StatusId? EndDate;

	public string Description;

	public Dictionary<string, string> Overrides = new Dictionary<string, string>();

	public Dictionary<string, string> UserAttributes = new Dictionary<string, string>();

	public Dictionary<string, string> CustomProperties = new Dictionary<string, string>();

	public string Tag;

	public int Rows;

	public int Columns;

	/// <summary>
	/// These counters start at 1, not 0.
	/// </summary>
	public int NextDrawingId = 1;

	public int NextViewId = 1;

	public int NextPageId = 1;

	public int PageCount;

	public string Header;

	public string Content;

	public string Footer;

	public List<string> Labels = new List<string>();

	public List<string> DrawingGuids = new List<string>();

	public Identity2 Identity = new Identity2();

	public string Version;

	public int Sequence;

	public string Prefix = string.Empty;

	public string Suffix = string.Empty;

	private ModelState template;

	public ProjectSelection Output;

	public bool IsEnabled;

	public bool SkipFooter;

	public DrawingExportJob()
	{
	}

	/// <summary>
	/// Builds the preview request from DrawingName and Tag, always passing 0 as the third argument.
	/// </summary>
	public PreviewRequest BuildEntry()
	{
		return new PreviewRequest(DrawingName, Tag, 0);
	}

	public List<Drawing> GetDrawings()
	{
		return drawings;
	}

	public void SetDrawings(List<Drawing> drawings)
	{
		this.drawings = drawings;
	}

	/// <summary>
	/// Returns false both when no list has been set and when the list is empty.
	/// </summary>
	public bool HasDrawings()
	{
		if (GetDrawings() != null)
		{
			return GetDrawings().Any();
		}
		return false;
	}

	public bool GetLocked()
	{
		return locked;
	}

	public void SetLocked(bool locked)
	{
		this.locked = locked;
	}

	public bool GetHidden()
	{
		return hidden;
	}

	public void SetHidden(bool hidden)
	{
		this.hidden = hidden;
	}

	/// <summary>
	/// Encodes Content as UTF-8; BuildSourceElement passes these bytes to PathHelper.Build.
	/// </summary>
	public byte[] ToUtf8Bytes()
	{
		return Encoding.UTF8.GetBytes(Content);
	}

	public ModelState GetTemplate()
	{
		return template;
	}

	public void SetTemplate(ModelState template)
	{
		this.template = template;
	}

	/// <summary>
	/// Builds the root element, adds the child elements in a fixed order, and returns the
	/// serialized text.
	/// </summary>
	public string BuildXml(string rootValue)
	{
		XElement xElement2 = new XElement(Messages.Get(136301185));
		// BuildSourceElement reads SourceId.Value, so this check keeps it from being called when
		// no id is set.
		if (SourceId.HasValue)
		{
			XElement content = BuildSourceElement();
			xElement2.Add(content);
		}
		XElement xElement3 = new XElement(Messages.Get(136213231));
		xElement3.SetAttributeValue(Messages.Get(136213192), Identity.Id);
		xElement3.SetAttributeValue(Messages.Get(136230419), Identity.Kind);
		xElement3.SetAttributeValue(Messages.Get(136230434), Identity.Number);
		foreach (ViewItem viewItem in ViewItems)
		{
			XElement xElement4 = new XElement(Messages.Get(136231473));
			xElement4.Add(new XAttribute(Messages.Get(136235909), viewItem.Name));
			xElement4.Add(new XAttribute(Messages.Get(136230232), viewItem.Guid));
			xElement3.Add(xElement4);
		}
		xElement2.Add(xElement3);
		XElement xElement5 = new XElement(Messages.Get(136301297));
		// When OriginPoint is null both values are null, and SetAttributeValue then leaves the
		// attribute off, so the element is written empty.
		xElement5.SetAttributeValue(Messages.Get(136235909), OriginPoint?.Name);
		xElement5.SetAttributeValue(Messages.Get(136230232), OriginPoint?.Guid.ToString());
		xElement2.Add(xElement5);
		foreach (string item in Labels)
		{
			XElement xElement6 = new XElement(Messages.Get(136300912));
			xElement6.SetAttributeValue(Messages.Get(136235909), item);
			xElement2.Add(xElement6);
		}
		XElement xElement7 = new XElement(Messages.Get(136300815));
		xElement7.SetAttributeValue(Messages.Get(136198061), Prefix);
		xElement7.SetAttributeValue(Messages.Get(136229130), Suffix);
		xElement2.Add(xElement7);
		// Sequence is written as an attribute on the root element; LoadFromXml reads it back from
		// the root.
		xElement2.SetAttributeValue(Messages.Get(136211888), Sequence.ToString());
		foreach (KeyValuePair<string, string> customProperty in CustomProperties)
		{
			XElement xElement8 = new XElement(Messages.Get(136213170));
			xElement8.SetAttributeValue(Messages.Get(136235909), customProperty.Key);
			xElement8.SetAttributeValue(Messages.Get(136213071), customProperty.Value);
			xElement2.Add(xElement8);
		}
		// Without a rootValue, the root element carries no such attribute.
		if (rootValue != null)
		{
			xElement2.SetAttributeValue(Messages.Get(136213142), rootValue);
		}
		return xElement2.ToString();
	}

	/// <summary>
	/// Needs SourceId to have a value; otherwise reading .Value throws InvalidOperationException.
	/// </summary>
	public XElement BuildSourceElement()
	{
		XElement xElement = new XElement(Messages.Get(136203272));
		string value = PathHelper.Build(SourceId.Value, ToUtf8Bytes());
		xElement.SetAttributeValue(Messages.Get(136230232), value);
		xElement.SetAttributeValue(Messages.Get(136235909), SourceName);
		return xElement;
	}

	/// <summary>
	/// Labels and Identity are reset before any check, so a null string, a string without the
	/// marker, or a parse failure still leaves them empty.
	/// </summary>
	public void LoadFromXml(string xml)
	{
		Labels.Clear();
		Identity = new Identity2();
		if (xml == null)
		{
			return;
		}
		// Everything before the first ordinal match of the marker is dropped before parsing; if
		// there is no match, parsing is skipped.
		int num = xml.IndexOf(Messages.Get(136210860), StringComparison.Ordinal);
		if (num < 0)
		{
			return;
		}
		try
		{
			string msg = xml.Substring(num);
			xml = msg;
			XDocument xDocument = XDocument.Parse(xml);
			XElement xElement = xDocument.Descendants(Messages.Get(136213231)).FirstOrDefault();
			Identity = new Identity2
			{
				Id = xElement?.Attribute(Messages.Get(136213192))?.Value,
				Kind = xElement?.Attribute(Messages.Get(136230419))?.Value,
				Number = xElement?.Attribute(Messages.Get(136230434))?.Value
			};
			// Only direct children of the root count as labels, unlike the identity and drawing
			// elements, which are found at any depth.
			foreach (XElement item in xDocument.Root.Elements(Messages.Get(136300912)))
			{
				Labels.Add(item.Attribute(Messages.Get(136235909))?.Value);
			}
			XElement root = xDocument.Root;
			// If the attribute is missing or not an integer, Sequence keeps its earlier value;
			// "12" sets it to 12, "x" leaves it.
			if (root?.Attribute(Messages.Get(136211888)) is XAttribute && int.TryParse(root.Attribute(Messages.Get(136211888)).Value, out var result))
			{
				Sequence = result;
			}
			XElement xElement2 = xDocument.Descendants(Messages.Get(136203272)).FirstOrDefault();
			if (xElement2 != null)
			{
				string value = xElement2?.Attribute(Messages.Get(136230232))?.Value;
				Version = value;
			}
			XElement xElement3 = xDocument.Descendants(Messages.Get(136301297)).FirstOrDefault();
			// With SkipFooter set, Footer keeps its current value even when the element is
			// present.
			if (xElement3 != null && !SkipFooter)
			{
				Footer = xElement3.Attribute(Messages.Get(136230232))?.Value;
			}
			// Replaced on every successful parse, so guids from an earlier load do not build up; a
			// child without the guid attribute adds null.
			DrawingGuids = new List<string>();
			foreach (XElement item2 in xDocument.Descendants(Messages.Get(136231473)))
			{
				DrawingGuids.Add(item2.Attribute(Messages.Get(136230232))?.Value);
			}
			XElement xElement4 = xDocument.Descendants(Messages.Get(136300815)).FirstOrDefault();
			// If the element is missing, Prefix and Suffix keep their values, but a missing
			// attribute on a present element resets that one to empty.
			if (xElement4 != null)
			{
				XAttribute xAttribute = xElement4.Attribute(Messages.Get(136198061));
				XAttribute xAttribute2 = xElement4.Attribute(Messages.Get(136229130));
				Prefix = ((xAttribute == null) ? string.Empty : xAttribute.Value);
				Suffix = ((xAttribute2 == null) ? string.Empty : xAttribute2.Value);
			}
			UserAttributes.Clear();
			// On duplicate names the first value wins. If an element lacks the name or value
			// attribute, the exception goes to the empty catch, and the entries added so far stay.
			foreach (XElement item3 in xDocument.Root.Elements(Messages.Get(136213170)))
			{
				if (!UserAttributes.ContainsKey(item3.Attribute(Messages.Get(136235909)).Value))
				{
					UserAttributes.Add(item3.Attribute(Messages.Get(136235909)).Value, item3.Attribute(Messages.Get(136213071)).Value);
				}
			}
		}
		catch (Exception)
		{
		}
	}
}
