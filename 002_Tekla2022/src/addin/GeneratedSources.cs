/*
 * Holds pieces of an upload add-in: a data-contract request for registering an uploaded file, an
 * uploader that hands bytes to a multipart client, a CAD-to-BIM enum mapping, a fixed named
 * descriptor, an immutable 2D vector, an XML serializer for base-point metadata, and a registrar
 * of upload dialog buttons. The serializer's ToXml writes the base-point and source elements, and
 * its FromXml locates that same root element inside a larger string and reads them back into its
 * fields. The other types stand alone and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Tekla.Structures.Model;

/// <summary>
/// Request that registers an uploaded file with a project
/// </summary>
internal sealed class UploadFileRecord3 : RequestBase<ListResult>
{
    /// <summary>
    /// All seven properties are marked required, so a data-contract deserializer rejects a payload
    /// that lacks any one of them.
    /// </summary>
    [DataMember(IsRequired = true)]
    public long ProjectId { get; set; }

    [DataMember(IsRequired = true)]
    public string FileId { get; set; }

    [DataMember(IsRequired = true)]
    public string NativeId { get; set; }

    [DataMember(IsRequired = true)]
    public string FileName { get; set; }

    [DataMember(IsRequired = true)]
    public long DisciplineId { get; set; }

    [DataMember(IsRequired = true)]
    public string CheckSum { get; set; }

    [DataMember(IsRequired = true)]
    public string BinarySlotGuid { get; set; }
}

/// <summary>
/// Uploads whole files or chunks of files through a multipart client
/// </summary>
internal sealed class FileStorageClient : IFileUploader
{
    /// <summary>
    /// The one multipart client this uploader uses; both upload methods append parts to it.
    /// </summary>
    private readonly TimeoutNode client;

    /// <summary>
    /// A null timeout is passed to the client unchanged.
    /// </summary>
    public FileStorageClient(string baseAddress, TimeSpan? timeout = null)
    {
        client = new TimeoutNode(baseAddress, timeout);
    }

    public void UploadFile(byte[] content, string fileName, string contentType, string partName)
    {
        client.AddFilePart(content, fileName, contentType, partName);
    }

    /// <summary>
    /// The offset and total length travel with the chunk, so the receiver can place it within the
    /// whole file: for example, offset 1024 with total length 4096 marks the second 1 KB piece of a
    /// 4 KB file.
    /// </summary>
    public void UploadChunk(byte[] content, string fileName, string contentType, long offset, long totalLength, string partName)
    {
        client.AddFilePartWithMetadata(content, fileName, contentType, offset, totalLength, partName);
    }
}

/// <summary>
/// Maps CAD programs to BIM software values
/// </summary>
internal static class CadProgramExtensions2
{
    /// <summary>
    /// Four programs map to the BIM value of the same program; any other value throws
    /// UnsupportedEnumException instead of picking a default.
    /// </summary>
    public static BimSoftware ToCadSoftware(this CadProgram program)
    {
        switch (program)
        {
            case CadProgram.Revit:
                return BimSoftware.Revit;
            case CadProgram.ArchiCad:
                return BimSoftware.ArchiCAD;
            case CadProgram.Navisworks:
                return BimSoftware.Navisworks;
            case CadProgram.Tekla:
                return BimSoftware.Tekla;
            default:
                throw new UnsupportedEnumException(program);
        }
    }
}

internal sealed class EmptyDescriptor : NamedItem
{
    public sealed override string Name()
    {
        return StringPool.GetString(744461264);
    }

    /// <summary>
    /// Each call returns a new empty list, so callers can't change one shared instance.
    /// </summary>
    public sealed override IReadOnlyList<string> Aliases()
    {
        return new List<string>();
    }

    /// <summary>
    /// The descriptor names itself as its parent.
    /// </summary>
    public sealed override IVersionKey GetParent()
    {
        return this;
    }

    /// <summary>
    /// Builds a fresh two-element composite on each call: this descriptor first, then a new
    /// ChildNode.
    /// </summary>
    public sealed override IVersionKey Source()
    {
        IVersionKey[] items = new IVersionKey[2];
        items[0] = this;
        items[1] = new ChildNode();
        return new CompositeItem(items);
    }

    public sealed override bool IsReadOnly()
    {
        return false;
    }
}

/// <summary>
/// Immutable two-dimensional vector
/// </summary>
public sealed class Vector2D2
{
    /// <summary>
    /// Both components are set only in the constructor, so every arithmetic operation returns a new
    /// vector.
    /// </summary>
    private readonly double x;
    private readonly double y;

    public Vector2D2(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    internal double GetX()
    {
        return x;
    }

    internal double GetY()
    {
        return y;
    }

    public override string ToString()
    {
        return string.Format(StringPool.GetString(744366004), x, y);
    }

    /// <summary>
    /// Both operand orders of scalar multiplication go to Scale, so 2 * v equals v * 2; for
    /// example, 2 * (1.5, -3) gives (3, -6).
    /// </summary>
    public static Vector2D2 operator *(double factor, Vector2D2 vector)
    {
        if (vector == null)
            throw new ArgumentNullException(StringPool.GetString(744365989));

        return vector.Scale(factor);
    }

    public static Vector2D2 operator *(Vector2D2 vector, double factor)
    {
        if (vector == null)
            throw new ArgumentNullException(StringPool.GetString(744366040));

        return vector.Scale(factor);
    }

    public static Vector2D2 operator -(Vector2D2 left, Vector2D2 right)
    {
        if (left == null)
            throw new ArgumentNullException(StringPool.GetString(744366031));

        if (right == null)
            return null;

        return left.Subtract(right);
    }

    public static Vector2D2 operator +(Vector2D2 left, Vector2D2 right)
    {
        if (left == null)
            throw new ArgumentNullException(StringPool.GetString(744366018));

        if (right == null)
            return null;

        return left.Add(right);
    }

    /// <summary>
    /// Subtracts component by component: (5, 2) - (1, 4) gives (4, -2).
    /// </summary>
    private Vector2D2 Subtract(Vector2D2 other)
    {
        if (other == null)
            throw new ArgumentNullException(StringPool.GetString(744366073));

        return new Vector2D2(x - other.GetX(), y - other.GetY());
    }

    /// <summary>
    /// Adds component by component: (5, 2) + (1, 4) gives (6, 6).
    /// </summary>
    private Vector2D2 Add(Vector2D2 other)
    {
        if (other == null)
            throw new ArgumentNullException(StringPool.GetString(744366060));

        return new Vector2D2(x + other.GetX(), y + other.GetY());
    }

    private Vector2D2 Scale(double factor)
    {
        return new Vector2D2(x * factor, y * factor);
    }

    public void Print()
    {
        UnitConverter.ToMetricLength(y);
        UnitConverter.ToMetricLength(x);
    }
}

/// <summary>
/// Writes and reads the selected base point in a document's XML metadata
/// </summary>
internal sealed class BasePointXmlSerializer : DocumentBase
{
    /// <summary>
    /// These three fields start unset and are filled only by FromXml; the private setters keep
    /// outside code from changing them.
    /// </summary>
    private string guid;
    private string name;
    private string positionIndex;

    public string GetGuid()
    {
        return guid;
    }

    private void SetGuid(string value)
    {
        guid = value;
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    public string GetPositionIndex()
    {
        return positionIndex;
    }

    private void SetPositionIndex(string value)
    {
        positionIndex = value;
    }

    /// <summary>
    /// Both outputs start empty, but a matching element that lacks an attribute leaves that output
    /// null, because of the conditional access.
    /// </summary>
    private static void ReadBasePoint(XDocument document, out string basePointName, out string basePointGuid)
    {
        basePointName = string.Empty;
        basePointGuid = string.Empty;
        if (document != null)
        {
            // Only the first matching element anywhere in the document is read.
            XElement element = document.Descendants(StringPool.GetString(744488494)).FirstOrDefault();
            if (element != null)
            {
                basePointName = element.Attribute(StringPool.GetString(744419172))?.Value;
                basePointGuid = element.Attribute(StringPool.GetString(744388418))?.Value;
            }
        }
    }

    /// <summary>
    /// The key is the base-point GUID text read by FromXml, so it stays null until a successful
    /// parse.
    /// </summary>
    public override string GetKey()
    {
        return GetGuid();
    }

    protected override string GetElementName()
    {
        return StringPool.GetString(744488542);
    }

    /// <summary>
    /// Any non-empty item notes are put in front of the XML root. If notes are empty or equal the
    /// empty GUID's text, they are dropped.
    /// </summary>
    public override string ToXml(string fileName, FileUploadItem item, UploadSession session)
    {
        string result = string.Empty;
        string notes = item?.GetNotes();
        if (!string.IsNullOrEmpty(notes) && notes != Guid.Empty.ToString())
        {
            result += notes;
        }

        // The base class adds source, header, settings and extras before the base-point elements
        // are appended.
        XElement root = new XElement(GetElementName());
        AppendSource(root, fileName);
        AppendHeader(root);
        AppendSettings(root);
        AppendExtras(root);

        // The base-point and source elements are written only when the session is a
        // BasePointSettings; other sessions get the root without them.
        BasePointSettings settings = session as BasePointSettings;
        if (settings != null)
        {
            XElement basePointElement = new XElement(StringPool.GetString(744488494));
            basePointElement.SetAttributeValue(StringPool.GetString(744419172), settings.SelectedBasePoint?.Name);
            BasePoint basePoint = settings.SelectedBasePoint;
            // With no selected base point, both attributes are set to null, and XElement then
            // leaves them out.
            basePointElement.SetAttributeValue(StringPool.GetString(744388418), basePoint == null ? null : basePoint.Guid.ToString());
            root.Add(basePointElement);

            // A missing SourceId is written as 0, so the attribute is always present.
            int sourceId = settings.SourceId.HasValue ? settings.SourceId.Value : 0;
            XElement sourceElement = new XElement(StringPool.GetString(744365926));
            sourceElement.SetAttributeValue(StringPool.GetString(744388418), sourceId);
            sourceElement.SetAttributeValue(StringPool.GetString(744419172), settings.Label);
            root.Add(sourceElement);
        }

        result += root.ToString();
        return result;
    }

    /// <summary>
    /// The base class parses first. This override then fills the guid, name and position index.
    /// </summary>
    public override void FromXml(string xml)
    {
        base.FromXml(xml);
        if (EnumUtils.IsEmptyOrNull(xml))
            return;

        // Searching for the marker plus the root name skips any notes that ToXml put before the
        // root, so parsing starts at the element itself.
        string marker = StringPool.GetString(744369170) + GetElementName();
        int index = xml.IndexOf(marker, StringComparison.Ordinal);
        // If the marker isn't found, the three fields keep their previous values; malformed text
        // after the marker makes XDocument.Parse throw.
        if (index >= 0)
        {
            XDocument document = XDocument.Parse(xml.Substring(index));
            XElement sourceElement = document.Descendants(StringPool.GetString(744365926)).FirstOrDefault();
            if (sourceElement != null)
            {
                // The position index comes from the same attribute that ToXml fills with the
                // source id.
                SetPositionIndex(sourceElement.Attribute(StringPool.GetString(744388418))?.Value);
            }

            string basePointName, basePointGuid;
            ReadBasePoint(document, out basePointName, out basePointGuid);
            SetName(basePointName);
            SetGuid(basePointGuid);
        }
    }
}

/// <summary>
/// Registers the buttons of the upload dialog
/// </summary>
internal sealed class ModelCommandRegistrar : IPropertyChangeHandler
{
    /// <summary>
    /// A shared-file plugin first gets an extra SharedFileButtonSource. Every plugin then gets the
    /// same three sources in a fixed order, and the callbacks are disabled last.
    /// </summary>
    public void ApplyChanges(IUploadCallbacks callbacks, UploadPluginBase plugin, List<FilePluginBase> files)
    {
        if (UploadPluginBase.IsSharedFile(plugin))
        {
            callbacks.SetUploadState(new SharedFileButtonSource());
        }

        callbacks.SetUploadState(new DefaultButtonSource());
        callbacks.SetUploadState(new CommentsButtonProvider());
        callbacks.SetUploadState(new UploadPlugin2());
        callbacks.SetEnabled(false);
    }
}
