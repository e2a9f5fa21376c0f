/*
 * Builds an export package from files in a private working directory. Callers fill in the public
 * fields and Documents, and `Export` then picks one of three layouts from the first linked
 * document and the legacy flag. Each layout first writes an XML metadata file into the working
 * directory and then zips it together with the document files. Zip files go into the working
 * directory, except in the default layout, which uses a separate temp path. `Dispose` deletes the
 * working directory and that temp archive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Validation.VersionValidation;

public sealed class ExportPackage : IDisposable
{
	/// <summary>
	/// Set only by InitializeFromFile. Every document FilePath and every metadata file is resolved
	/// against this directory.
	/// </summary>
	private string workingDirectory;

	private bool legacyMode;

	private bool strictMode;

	public string ProjectName;

	private string sourceProgram;

	public Vector3D BasePoint;

	public double Rotation;

	public Vector3D Offset;

	/// <summary>
	/// May be null. Every writer that reads it checks for null before looping.
	/// </summary>
	public List<ItemData> Levels;

	public int ValidCount;

	public int InvalidCount;

	public int PendingCount;

	/// <summary>
	/// Files from `CreateMainFilePackage` and `CreateLinkedPackage` are created inside the working
	/// directory, so deleting the directory removes them. The default layout puts its archive at a
	/// separate temp path, which is why `Dispose` deletes this path on its own.
	/// </summary>
	public string Notes;

	public bool IsDraft;

	public string TempArchivePath;

	public string SecondaryArchivePath;

	public string PendingName;

	public string LastError;

	public string ArchiveFileName;

	public ModelUploadSettings Metadata;

	public string ReportTitle;

	public string ProjectIdentifier;

	public string Signature;

	public string ProjectCode;

	private bool disposedFlag;

	public List<FileReference2> Documents = new List<FileReference2>();

	public string ExportStamp = ResourceStrings.LookupString(-337337679);

	public List<XElement> ExtraElements = new List<XElement>();

	public ExportPackage(string workingDirectory)
	{
		InitializeFromFile(workingDirectory);
	}

	/// <summary>
	/// A temp file is created only to reserve a unique path. It must be deleted before
	/// InitializeFromFile, which throws if a file already exists at that path.
	/// </summary>
	public ExportPackage()
	{
		var path = TempWorkspace.CreateTempFile();

		File.Delete(path);

		InitializeFromFile(path);
	}

	public string WorkingDirectory
	{
		get => workingDirectory;

		private set => workingDirectory = value;
	}

	public bool GetLegacyMode()
	{
		return legacyMode;
	}

	public void SetLegacyMode(bool value)
	{
		legacyMode = value;
	}

	public bool GetStrictMode()
	{
		return strictMode;
	}

	public void SetStrictMode(bool value)
	{
		strictMode = value;
	}

	public string GetSourceProgram()
	{
		return sourceProgram;
	}

	private void SetSoftwarePlatform(string value)
	{
		sourceProgram = value;
	}

	/// <summary>
	/// Requires that nothing exists at the path yet, as a file or as a directory, so a package
	/// never reuses or wipes an existing folder.
	/// </summary>
	private void InitializeFromFile(string fileName)
	{
		if (File.Exists(fileName))
		{
			throw new Exception(ResourceStrings.LookupString(-337337685));
		}

		if (Directory.Exists(fileName))
		{
			throw new Exception(ResourceStrings.LookupString(-337337601));
		}

		Directory.CreateDirectory(fileName);

		WorkingDirectory = fileName;
	}

	/// <summary>
	/// Only the first document with IsLinked is checked. If none is linked, the `is` tests fail on
	/// null, and the default layout runs unless legacy mode is on.
	/// </summary>
	public void Export(CADVersion cadVersion, string label)
	{
		var linkedDocument = Documents.Find(document => document.IsLinked);

		if (linkedDocument is LabeledElementWriter)
		{
			CreateMainFilePackage(cadVersion, label);
			return;
		}

		if (linkedDocument is SizedElement || GetLegacyMode())
		{
			CreateLinkedPackage(cadVersion, label);
			return;
		}

		CreateDefaultPackage(cadVersion, label);
	}

	/// <summary>
	/// The metadata file must be saved before the zip is built, because the last AddFile reads it
	/// back from the working directory.
	/// </summary>
	private void CreateDefaultPackage(CADVersion cadVersion, string label)
	{
		WriteMetadata(cadVersion, label);

		TempArchivePath = TempWorkspace.CreateTempFile();
		File.Delete(TempArchivePath);

		var writer = new ZipPackageWriter(TempArchivePath, true);

		foreach (var document in Documents.Where(document => !document.IsLinked))
		{
			var fileName = document.FilePath;
			// Needs an exact runtime type match with GraphicElement, so subclasses of it are not
			// treated as graphic.
			var isGraphic = PluginProvider.IsAvailable()
				&& document.GetType() != typeof(GeoLayer)
				&& document.GetType() == typeof(GraphicElement);
			var skipExtension = RemoteConfigProvider.GetInt(PluginConfigKey.PurePdfState) == 2 && !isGraphic;

			// A file is left out only when its extension matches the configured one and the remote
			// PurePdfState setting is 2 and the document is not graphic. Every other non-linked
			// document is zipped.
			if (!(Path.GetExtension(fileName) == ResourceStrings.LookupString(-337338364) && skipExtension))
			{
				writer.AddFile(Path.Combine(WorkingDirectory, fileName), fileName);
			}
		}

		writer.AddFile(
			Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337337656)),
			ResourceStrings.LookupString(-337337656));
		writer.Close();
	}

	private void CreateMainFilePackage(CADVersion cadVersion, string label)
	{
		WriteMainFileMetadata(cadVersion, label);

		TempArchivePath = Path.ChangeExtension(
			Path.Combine(WorkingDirectory, Path.GetRandomFileName()),
			ResourceStrings.LookupString(-337330885));

		var writer = new ZipPackageWriter(TempArchivePath, true);

		// Needs a document with exactly this FilePath. Without one, `mainDocument` is null and the
		// next line throws.
		var mainDocument = Documents.Find(document => document.FilePath == ResourceStrings.LookupString(-337337785));
		writer.AddFile(Path.Combine(WorkingDirectory, mainDocument.FilePath), mainDocument.FilePath);
		writer.AddFile(
			Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337337656)),
			ResourceStrings.LookupString(-337337656));

		var attachmentsPath = Path.ChangeExtension(
			Path.Combine(WorkingDirectory, Path.GetRandomFileName()),
			ResourceStrings.LookupString(-337330899));

		// Documents that are DefaultNameProvider instances are not put in the attachments zip.
		// Every other document, linked or not, is included.
		var attachmentsWriter = new ZipPackageWriter(attachmentsPath, true);

		foreach (var document in Documents.Where(document => !(document is DefaultNameProvider)))
		{
			attachmentsWriter.AddFile(Path.Combine(WorkingDirectory, document.FilePath), document.FilePath);
		}

		attachmentsWriter.Close();

		// Callers learn the attachments archive only by its file name, and it sits in the working
		// directory next to the main archive.
		ArchiveFileName = Path.GetFileName(attachmentsPath);
		PendingCount = 0;
		ValidCount = 0;
		InvalidCount = 0;

		writer.Close();
	}

	private void CreateLinkedPackage(CADVersion cadVersion, string label)
	{
		WriteLinkMetadata(cadVersion, label);

		TempArchivePath = Path.ChangeExtension(
			Path.Combine(WorkingDirectory, Path.GetRandomFileName()),
			ResourceStrings.LookupString(-337330885));

		var writer = new ZipPackageWriter(TempArchivePath, true);

		var mainDocument = Documents.Find(document => document.FilePath == ResourceStrings.LookupString(-337337785));
		if (mainDocument != null)
		{
			writer.AddFile(Path.Combine(WorkingDirectory, mainDocument.FilePath), mainDocument.FilePath);
		}

		// The link metadata is saved under its own file name but stored in the zip under the
		// default metadata entry name, so readers find it at the usual name.
		writer.AddFile(
			Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337330910)),
			ResourceStrings.LookupString(-337337656));
		writer.Close();

		// Must run before the secondary archive is built, since that archive packs the manifest
		// file this call saves.
		WriteManifest();

		SecondaryArchivePath = Path.ChangeExtension(
			Path.Combine(WorkingDirectory, Path.GetRandomFileName()),
			ResourceStrings.LookupString(-337330935));

		var secondaryWriter = new ZipPackageWriter(SecondaryArchivePath, true);
		secondaryWriter.AddFile(
			Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337330824)),
			ResourceStrings.LookupString(-337337656));

		foreach (var document in Documents.Where(document => !(document is DefaultNameProvider)))
		{
			secondaryWriter.AddFile(Path.Combine(WorkingDirectory, document.FilePath), document.FilePath);
		}

		secondaryWriter.Close();

		ArchiveFileName = Path.GetFileName(SecondaryArchivePath);
	}

	/// <summary>
	/// ArchiCad gets its own label. Every other CadProgram value shares one label.
	/// </summary>
	private static string GetProgramLabel(CadProgram cadProgram)
	{
		if (cadProgram == CadProgram.ArchiCad)
		{
			return ResourceStrings.LookupString(-337334861);
		}

		return ResourceStrings.LookupString(-337330852);
	}

	private XDocument CreateDocument()
	{
		return new XDocument(
			new XDeclaration(
				ResourceStrings.LookupString(-337330860),
				ResourceStrings.LookupString(-337330866),
				ResourceStrings.LookupString(-337330878)));
	}

	private XElement CreateSoftwareNode(CADVersion cadVersion, string label, bool includeIdentifier)
	{
		// The element name and one of its attributes both come from the lower-cased program enum
		// name. That attribute holds the major version.
		var role = new XElement(cadVersion.ProgramType.ToString().ToLower());

		role.SetAttributeValue(ResourceStrings.LookupString(-337378063), label);
		role.SetAttributeValue(cadVersion.ProgramType.ToString().ToLower(), cadVersion.MajorVersion);

		if (includeIdentifier)
		{
			role.SetAttributeValue(ResourceStrings.LookupString(-337331104), ProjectIdentifier);
		}

		// Build and language are written only when they contain non-whitespace text. Otherwise the
		// attribute is left out entirely.
		if (!string.IsNullOrWhiteSpace(cadVersion.BuildVersion))
		{
			role.SetAttributeValue(ResourceStrings.LookupString(-337330718), cadVersion.BuildVersion);
		}

		if (!string.IsNullOrWhiteSpace(cadVersion.Language))
			role.SetAttributeValue(ResourceStrings.LookupString(-337330739), cadVersion.Language);

		foreach (var extraElement in ExtraElements)
			role.Add(extraElement);

		// Offset is written last with a fixed format string, after any ExtraElements have been
		// added as children.
		role.SetAttributeValue(
			ResourceStrings.LookupString(-337331140),
			Offset.ToString2(ResourceStrings.LookupString(-337330785)));

		return role;
	}

	private void WriteMetadata(CADVersion cadVersion, string label)
	{
		var doc = CreateDocument();

		// Root element
		var root = new XElement(ResourceStrings.LookupString(-337330885));
		doc.Add(root);

		// Root element attributes
		root.SetAttributeValue(ResourceStrings.LookupString(-337330764), ProjectName.Replace('\u001F', ' '));
		root.SetAttributeValue(ResourceStrings.LookupString(-337330778), ProjectCode);

		// The written origin is BasePoint minus Offset after Offset is rotated by Rotation. It is
		// the same formula WriteManifest uses.
		var origin = BasePoint - AngleMath.CreateRotation(Rotation).Transform(Offset);
		root.SetAttributeValue(
			ResourceStrings.LookupString(-337337813),
			origin.ToString2(ResourceStrings.LookupString(-337330785)));
		root.SetAttributeValue(
			ResourceStrings.LookupString(-337330804),
			Rotation.ToString(ResourceStrings.LookupString(-337330813), CultureInfo.InvariantCulture));
		root.SetAttributeValue(ResourceStrings.LookupString(-337330702), GetProgramLabel(cadVersion.ProgramType));

		var role = CreateSoftwareNode(cadVersion, label, false);
		root.Add(role);

		if (Levels != null)
			foreach (var level in Levels)
			{
				var xLevel = new XElement(ResourceStrings.LookupString(-337331167));
				root.Add(xLevel);
				xLevel.SetAttributeValue(ResourceStrings.LookupString(-337370042), level.Name.Replace('\u001F', ' '));
				// bool.ToString() gives "True" or "False" here. The IsDraft attribute in
				// WriteMainFileMetadata is passed as a bool, which LINQ to XML writes in lower
				// case.
				xLevel.SetAttributeValue(ResourceStrings.LookupString(-337331179), level.GetIsActive().ToString());
				xLevel.SetAttributeValue(ResourceStrings.LookupString(-337337414), level.GetTitle());
				// Elevation is stored relative to BasePoint.Y. For example, a weight of 12.5 with
				// BasePoint.Y at 2.5 is written as "10".
				xLevel.SetAttributeValue(
					ResourceStrings.LookupString(-337331191),
					(level.GetWeight() - BasePoint.Y).ToString(CultureInfo.InvariantCulture));
			}

		foreach (var document in Documents)
		{
			root.Add(document.ToXmlElement(Offset));
		}

		doc.Save(Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337337656)));
	}

	private void WriteMainFileMetadata(CADVersion cadVersion, string label)
	{
		var doc = CreateDocument();

		// Root element
		var root = new XElement(ResourceStrings.LookupString(-337330885));
		doc.Add(root);

		// Root element attributes
		root.SetAttributeValue(ResourceStrings.LookupString(-337330764), ProjectName.Replace('\u001F', ' '));
		root.SetAttributeValue(ResourceStrings.LookupString(-337330778), ProjectCode);
		// In this layout, origin, rotation and program label are fixed values rather than taken
		// from BasePoint, Rotation or the CAD version.
		root.SetAttributeValue(ResourceStrings.LookupString(-337337813), Vector3D.Zero());
		root.SetAttributeValue(ResourceStrings.LookupString(-337330804), ResourceStrings.LookupString(-337334869));
		root.SetAttributeValue(ResourceStrings.LookupString(-337330702), ResourceStrings.LookupString(-337330852));
		root.SetAttributeValue(ResourceStrings.LookupString(-337331079), IsDraft);

		var role = CreateSoftwareNode(cadVersion, label, false);
		root.Add(role);

		foreach (var document in Documents)
		{
			root.Add(document.ToXmlElement(Offset));
		}

		doc.Save(Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337337656)));
	}

	private void WriteLinkMetadata(CADVersion cadVersion, string label)
	{
		var doc = CreateDocument();

		// Root element
		var root = new XElement(ResourceStrings.LookupString(-337330885));
		doc.Add(root);

		// Root element attributes
		root.SetAttributeValue(ResourceStrings.LookupString(-337330764), ProjectName.Replace('\u001F', ' '));
		root.SetAttributeValue(ResourceStrings.LookupString(-337330702), ResourceStrings.LookupString(-337330852));
		root.SetAttributeValue(ResourceStrings.LookupString(-337330778), ProjectCode);

		// Only this layout passes true, so the software node carries ProjectIdentifier here.
		var role = CreateSoftwareNode(cadVersion, label, true);
		root.Add(role);

		// Only linked documents and the fixed main file are described, each through its link XML
		// form.
		foreach (var document in Documents.Where(document =>
			         document.IsLinked || document.FilePath == ResourceStrings.LookupString(-337337785)))
		{
			root.Add(document.ToLinkXml(Offset));
		}

		doc.Save(Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337330910)));
	}

	private void WriteManifest()
	{
		var doc = CreateDocument();

		// Root element
		var root = new XElement(ResourceStrings.LookupString(-337331109));
		// The manifest root carries ProjectCode under the same attribute name that the model node
		// below uses for ProjectIdentifier.
		root.SetAttributeValue(ResourceStrings.LookupString(-337331104), ProjectCode);

		var origin = BasePoint - AngleMath.CreateRotation(Rotation).Transform(Offset);
		root.SetAttributeValue(
			ResourceStrings.LookupString(-337337813),
			origin.ToString2(ResourceStrings.LookupString(-337330785)));
		root.SetAttributeValue(
			ResourceStrings.LookupString(-337330804),
			Rotation.ToString(ResourceStrings.LookupString(-337330813), CultureInfo.InvariantCulture));
		root.SetAttributeValue(ResourceStrings.LookupString(-337370999), ExportStamp);

		doc.Add(root);

		var modelMetadata = new XElement(ResourceStrings.LookupString(-337331126));
		modelMetadata.SetAttributeValue(ResourceStrings.LookupString(-337369486), ProjectName.Replace('\u001F', ' '));
		// Null until SetProgramType or SetDefaultProgram is called. SetAttributeValue with null
		// adds no attribute.
		modelMetadata.SetAttributeValue(ResourceStrings.LookupString(-337331009), GetSourceProgram());
		modelMetadata.SetAttributeValue(ResourceStrings.LookupString(-337331104), ProjectIdentifier);
		modelMetadata.SetAttributeValue(ResourceStrings.LookupString(-337330702), ResourceStrings.LookupString(-337330852));

		root.Add(modelMetadata);

		foreach (var document in Documents.Where(document => !(document is DefaultNameProvider)))
		{
			// The stream is opened and disposed per document, so only one file is open at a time.
			// A missing file makes this throw.
			using (var stream = File.OpenRead(Path.Combine(WorkingDirectory, document.FilePath)))
			{
				var hash = ComputeFileHash(stream);
				root.Add(document.ToXmlWithSource(hash));
			}
		}

		// The levels wrapper is written only when at least one level exists. An empty list
		// produces no element.
		if (Levels != null && Levels.Count > 0)
		{
			var xLevels = new XElement(ResourceStrings.LookupString(-337331026));

			foreach (var level in Levels)
			{
				var xLevel = new XElement(ResourceStrings.LookupString(-337331037));
				xLevel.SetAttributeValue(ResourceStrings.LookupString(-337370042), level.Name.Replace('\u001F', ' '));
				xLevel.SetAttributeValue(ResourceStrings.LookupString(-337331104), level.GetTitle());
				xLevel.SetAttributeValue(
					ResourceStrings.LookupString(-337331191),
					(level.GetWeight() - BasePoint.Y).ToString(CultureInfo.InvariantCulture));
				xLevels.Add(xLevel);
			}

			root.Add(xLevels);
		}

		doc.Save(Path.Combine(WorkingDirectory, ResourceStrings.LookupString(-337330824)));
	}

	/// <summary>
	/// The result is the prefix string joined to the EncodeStream result for the stream, and the
	/// whole string is then passed to Encode.
	/// </summary>
	private static string ComputeFileHash(FileStream stream)
	{
		var identifier = ResourceStrings.LookupString(-337331049);

		return Base64Encoder.Encode(identifier + Base64Encoder.EncodeStream(stream));
	}

	public void Dispose()
	{
		Dispose5(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Runs at most once, since the flag is set even when cleanup fails. A directory that could not
	/// be deleted is therefore never retried.
	/// </summary>
	protected void Dispose5(bool disposing)
	{
		if (disposedFlag)
		{
			return;
		}

		try
		{
			if (Directory.Exists(WorkingDirectory))
			{
				Directory.Delete(WorkingDirectory, recursive: true);
			}

			// This check exists for the default layout, whose archive path lies outside the
			// working directory.
			if (TempArchivePath != null && File.Exists(TempArchivePath))
			{
				File.Delete(TempArchivePath);
			}
		}
		catch (Exception)
		{
			// Trying to clean up resources, should not throw exceptions
		}

		disposedFlag = true;
	}

	/// <summary>
	/// Stores the enum name as text. WriteManifest later reads it back as the source program
	/// attribute.
	/// </summary>
	public void SetProgramType(CadProgram value)
	{
		SetSoftwarePlatform(value.ToString());
	}

	public void SetDefaultProgram()
	{
		SetSoftwarePlatform(ResourceStrings.LookupString(-337330946));
	}
}
