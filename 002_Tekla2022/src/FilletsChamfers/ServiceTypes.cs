using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Net.Http;
using System.IO;
using System.Linq;

[GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class TypedApiException<TResult> : ApiException
{
	private TResult result;

	public TypedApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
		: base(message, statusCode, response, headers, innerException)
	{
		SetResult(result);
	}

	public TResult GetResult()
	{
		return result;
	}

	private void SetResult(TResult value)
	{
		result = value;
	}
}

internal abstract class XmlElementNode
{
	public bool IsMarked;

	private readonly List<XmlElementNode> children;

	public abstract string GetElementName();

	protected XmlElementNode()
	{
		children = new List<XmlElementNode>();
	}

	protected List<XmlElementNode> GetChildren()
	{
		return children;
	}

	public virtual System.Xml.Linq.XElement CreateElement()
	{
		return new System.Xml.Linq.XElement(GetElementName());
	}

	public virtual void AddChild(XmlElementNode child)
	{
		GetChildren().Add(child);
	}
}

internal sealed class AttachmentUploader
{
	private readonly UploadSession session;

	public AttachmentUploader(UploadSession session)
	{
		this.session = session;
	}

	internal void UploadFiles(List<FileDocument> documents, List<FileItem> items)
	{
		int count = items.Count((FileItem candidate) => candidate.dje_z788TD53J_ejd.Any((LinkedFile linked) => linked.UseFileNameOnly) || candidate.pmq());
		List<string> fileNames = GetFileNames(session.GetOffset(), count);
		ConnectionProfile profile = session.Source.taq;
		FileStorageClient storageClient = new FileStorageClient(profile.GetCertificateThumbprint(), TimeSpan.FromMinutes(20.0));
		int nameIndex = 0;
		for (int i = 0; i < documents.Count; i++)
		{
			FileDocument document = documents[i];
			FileItem item = items[i];
			if (item.dje_z788TD53J_ejd.Any((LinkedFile linked) => linked.UseFileNameOnly) || item.pmq())
			{
				string path = System.IO.Path.Combine(item.tgn, item.dje_zU2JVQEYB_ejd);
				string fileName = fileNames[nameIndex];
				byte[] content = File.ReadAllBytes(path);
				string hash = TokenHasher.ToUrlSafeHash(content);
				storageClient.UploadFile(content, Path.GetFileName(path), fileName, hash);
				document.Category = fileName;
				nameIndex++;
			}
		}
	}

	private List<string> GetFileNames(long offset, int count)
	{
		return ServiceLocator2.mdi().__na4b7e6718c121cedeb0f47f7().ListFileNames(offset, new Token(count));
	}
}

    internal sealed class DualValue : XmlElementBase2
    {
        public Point2D Value;

        public DualValue(Point2D value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return "Position: " + Value.X + ", " + Value.Y;
        }

        public override void ApplyEntry(Point2D offset)
        {
            Value += offset;
        }

        public override void ApplyScalar(double factor)
        {
            Value *= factor;
        }

        public override void __n54f0d3b6561265d45fcde241(double angle, Point2D center)
        {
            Value = Value.RotatedAround(angle, center);
        }

        public override void InitState(BoundingBox3 box)
        {
            box.Extend(Value);
        }

        public override void CollectEntries(ref List<Point2D> points, ref List<int> indices, BoundingBox3 box)
        {
        }

        public override System.Xml.Linq.XElement ToElement(bool includeIds, int digits = 5)
        {
            string format = XmlElementBase2.MakeIndent(digits);
            return new System.Xml.Linq.XElement("Position", new System.Xml.Linq.XAttribute("P", Value.Format(format)), includeIds ? new System.Xml.Linq.XAttribute("ElementIds", Depth.ToString()) : null);
        }

        public override bool IsReady()
        {
            return false;
        }

        internal static DualValue FromXElement(System.Xml.Linq.XElement element)
        {
            return new DualValue(Point2D.Parse(element.Attribute("P").Value));
        }
    }

internal static class ListExtensions
{
	public static void MoveToFront<T>(this List<T> list, int index)
	{
		T val = list[index];
		for (int num = index; num > 0; num--)
		{
			list[num] = list[num - 1];
		}
		list[0] = val;
	}

	public static void SwapItems<T>(this List<T> list, int first, int second)
	{
		T val = list[first];
		list[first] = list[second];
		list[second] = val;
	}
}

internal sealed class ItemListClient : ClientBase
{
	private readonly RetryHandler retryHandler;

	public ItemListClient(HttpClient httpClient, ServiceConfig config)
		: base(config.GetBaseUrl(), httpClient)
	{
		retryHandler = new RetryHandler(config);
	}
}

internal sealed class ItemClient : SingleClientBase
{
	private readonly RetryHandler retryHandler;

	public ItemClient(HttpClient httpClient, ServiceConfig config)
		: base(config.GetBaseUrl(), httpClient)
	{
		retryHandler = new RetryHandler(config);
	}
}
