/*
 * Builds the options for a local file mapping page and launches it through the upload controller,
 * and checks an export package's folder for a manifest XML file. MappingUploadTask caches the
 * mapping rows built from the controller's upload state and the shared context. When no rows
 * result, it writes the service's source and target mappings into the context instead.
 * ManifestValidator loads the manifest and adds validation failures for a missing file, unreadable
 * XML, a missing root, missing root attributes or a missing project entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using FluentValidation;
using System.Xml.Linq;

#region Choice_and_value
/// <summary>
/// Holds mapping rows between LoadPendingMappings and later reads. AllEntriesSelected returns true
/// for an empty list, because All is true when there are no items.
/// </summary>
sealed class MappingUploadTask : IStructureProvider
{
private readonly IUploadController controller; // Upload controller
private readonly ComponentContext context; // Shared plugin state
/// <summary>
/// Stays null until LoadPendingMappings runs, so GetPendingMappings returns null before that.
/// </summary>
private System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_LocalFileMappingData> pendingMappings; // Cached mapping data
private readonly IMappingService mappingService; // Mapping operations
public MappingUploadTask(IUploadController controller, ComponentContext context, IMappingService mappingService)
{
this.controller = controller;
this.context = context;
this.mappingService = mappingService;
}
// Builds the options for the local file mapping page
public ImportOptions GetStructure()
{
var chooseFolder = new ImportOptions();
chooseFolder.SetName(ResourceStrings.LookupString(-337346269));
chooseFolder.SetIndex(1000);
chooseFolder.SetLevel(1200);
chooseFolder.SetOffset(500);
chooseFolder.SetPriority(600);
// The controller's display name plus a looked-up suffix forms the first part of the page URL.
var address = controller.GetDisplayName() + ResourceStrings.LookupString(-337363007);
// Build the data for the item list data source
var commands = new System.Collections.Generic.List<ServiceCommands>();
commands.Add(new Calbedex.Plugins.Core.Upload.RPC.Commands.LocalFileMappingServiceCommands(this));
// Construct the URL for the item list
var url = new System.Uri(String.Join(ResourceStrings.LookupString(-337367521), address, ResourceStrings.LookupString(-337346294))).ToString();
// The Uri constructor throws if the joined text is not a valid absolute URI, so a bad display name
// stops the build here.
chooseFolder.SetCode(url);
chooseFolder.SetItems(commands);
// The controller can add its own service commands after this task's command, which is added first.
controller.CollectServices(ref commands);
return chooseFolder;
}
// Determines if the mapping table is ready and notifies the UI when it isn't
public bool LoadPendingMappings()
{
// Rebuilt on every call from groups, documents, model files and records, replacing any earlier
// cache.
this.pendingMappings = mappingService.BuildMappingFiles(this.controller.GetUploadState().GetGroups(), this.controller.GetUploadState().GetDocuments(), context.GetModelFiles(), context.GetRecords());
if (this.pendingMappings.Count == 0)
{
// When no rows are pending, the service's own mappings go into the context, and the false result
// tells the caller there is no table to show.
context.SetMapping(mappingService.GetSourceMappings(), mappingService.GetTargetMappings());
return false;
}
return true;
}
public void SubmitUploadRequest()
{
// The structure is rebuilt each time. The request returned by RegisterPlugin is what LaunchPlugin
// needs, so registering must come first.
var settings = this.GetStructure();
var request = this.controller.GetContext().RegisterPlugin(settings);
this.controller.GetContext().LaunchPlugin(request);
}
// Returns the upload folder from the shared state
public string GetUploadFolder() => this.context.GetFolderIdText();
// Returns the latest mapping results
public System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_LocalFileMappingData> GetPendingMappings() => this.pendingMappings;
// Checks that all rows have a selected entry before saving
public bool AllEntriesSelected(System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_LocalFileMappingData> mappingData) => mappingData.All(mapping => mapping.CalbedexFiles.SelectedEntry != null);
// Splits the mappings into files and records and passes them to the shared state
public void ReportMappingIssues(System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_LocalFileMappingData> mappingData)
{
// The split rows are stored through the same SetMapping call used when nothing is pending.
var (files, records) = this.mappingService.SplitMappingFiles(mappingData);
this.context.SetMapping(files, records);
}
}
#endregion

#region Choice_on_variants
sealed class ManifestValidator : EntityValidator2<ExportPackage>
{
/// <summary>
/// The marker is matched anywhere in each full path, and only the top directory is searched.
/// Directory.GetFiles throws if the folder does not exist.
/// </summary>
private static bool ContainsManifestFile(string path) => System.IO.Directory.GetFiles(path).Any(file => file.Contains(ResourceStrings.LookupString(-337341626)));
/// <summary>
/// A missing or whitespace-only attribute adds one failure naming the project, element and
/// attribute.
/// </summary>
private static void RequireAttribute(System.Xml.Linq.XElement element, string attributeName, FluentValidation.ValidationContext<ExportPackage> validationContext, string projectName)
{
var attribute = element.Attribute(attributeName);
if (attribute == null || string.IsNullOrWhiteSpace(attribute.Value))
{
validationContext.AddFailure(ResourceStrings.LookupString(-337330567) + projectName + ResourceStrings.LookupString(-337341460) + element.Name.LocalName + ResourceStrings.LookupString(-337341489) + attributeName + ResourceStrings.LookupString(-337353593));
}
}
private static void ValidateManifest(string path, FluentValidation.ValidationContext<ExportPackage> validationContext)
{
// Null when there is no instance, which joins into the message as empty text.
var projectIdentifier = validationContext.InstanceToValidate?.ProjectIdentifier;
// Takes the first path with the manifest marker that lacks the excluded marker.
var imxFilePath = System.IO.Directory.GetFiles(path).FirstOrDefault(file => file.Contains(ResourceStrings.LookupString(-337341626)) && !file.Contains(ResourceStrings.LookupString(-337330824)));
if (imxFilePath == null)
{
validationContext.AddFailure(ResourceStrings.LookupString(-337330567) + projectIdentifier + ResourceStrings.LookupString(-337341916));
return;
}
System.Xml.Linq.XDocument document;
try
{
document = System.Xml.Linq.XDocument.Load(imxFilePath);
}
catch (System.Exception e)
{
// Load errors such as malformed XML become a failure carrying the exception message, and no
// further checks run.
validationContext.AddFailure(ResourceStrings.LookupString(-337330567) + projectIdentifier + ResourceStrings.LookupString(-337341840)+ e.Message);
return;
}
var root = document.Root;
if (root == null)
{
validationContext.AddFailure(ResourceStrings.LookupString(-337330567) + projectIdentifier + ResourceStrings.LookupString(-337341763));
return;
}
// A missing root attribute is recorded, but checking continues.
RequireAttribute(root, ResourceStrings.LookupString(-337330778), validationContext, projectIdentifier);
// Only direct children of the root are searched.
var projectEntry = root.Elements().FirstOrDefault(element => element.Attribute(ResourceStrings.LookupString(-337378063)) != null);
if (projectEntry == null)
{
validationContext.AddFailure(ResourceStrings.LookupString(-337330567) + projectIdentifier + ResourceStrings.LookupString(-337341706));
return;
}
}
}
#endregion
