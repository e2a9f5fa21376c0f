/*
 * Reads and applies discipline and sub-discipline values for the drawing files of an upload,
 * working entirely through an UploadPluginBase adapter. GetStructure registers a service command
 * bound to this provider, and that command uses the public getters for option lists, current
 * selections and per-file values. CommitDisciplineMapping validates incoming property changes,
 * merges them into the export discipline held in the adapter's upload settings, writes the values
 * onto every drawing file via ApplyDiscipline and refreshes the files. ApplyDisciplineMapping
 * reapplies the stored settings in the same way. The class itself holds only the adapter and a
 * selection builder.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;


internal sealed class UploadDataProvider : IStructureProvider
{
	private readonly UploadPluginBase adapter;
	private readonly DisciplineSelectionBuilder disciplineSelectionBuilder;

	public UploadDataProvider(UploadPluginBase adapter) {
		this.adapter = adapter;
		this.disciplineSelectionBuilder = new DisciplineSelectionBuilder();
	}

	public ImportOptions GetStructure() {
		var settings = new ImportOptions();
		settings.SetName(ResourceStrings.LookupString(-337339108));
		settings.SetIndex(1000);
		settings.SetLevel(1200);
		settings.SetOffset(500);
		settings.SetPriority(600);
		settings.SetHandle(adapter.GetHandle());

		var baseAddress = adapter.GetDisplayName() + ResourceStrings.LookupString(-337363007);
		var commands = new List<ServiceCommands>();
		commands.Add(new DisciplineMappingServiceCommands(this));

		// Joins the base address and a second looked-up segment with a looked-up separator and
		// passes the result through Uri, so the stored code is the normalized URI text; an invalid
		// result throws UriFormatException.
		settings.SetCode(new Uri(string.Join(ResourceStrings.LookupString(-337367521), new string[] { baseAddress, ResourceStrings.LookupString(-337339132) })).ToString());
		settings.SetItems(commands);
		// This runs after SetItems has taken the list reference, so if the adapter assigns a new
		// list through ref, the settings keep the earlier instance.
		adapter.CollectServices(ref commands);
		return settings;
	}

	public PluginWeb_DisciplineSelection GetDisciplineSelection() {
		var adapterConfig = adapter.GetUploadState2();
		return adapterConfig.Settings.GetExportDiscipline();
	}

	public List<PluginWeb_File> GetDrawingFiles() {
		var adapterConfig = adapter.GetUploadState2();
		var drawingInformations = adapterConfig.GetFilesByType(m => m.IsDrawing());

		return drawingInformations;
	}

	/// <summary>
	/// Pairs the two property ids that the rest of the class writes to, discipline and
	/// sub-discipline, with their display names.
	/// </summary>
	public static List<KeyValueRpc_IdString> CreateDefaultDisciplineValues() {
		return new List<KeyValueRpc_IdString> {
			new KeyValueRpc_IdString((LongId)PropertiesConfig_Discipline.fixedDefinitionId, PropertiesConfig_Discipline.GetDisplayName2()),
			new KeyValueRpc_IdString((LongId)DisciplinePropertyProvider.PropertyId, DisciplinePropertyProvider.GetPropertyName()),
		};
	}

	/// <summary>
	/// The first entry always has id -1 and the constant marker text. Gateway keys follow in
	/// enumeration order with descending ids: a start index S and keys A, B, C give S, S-1 and S-2.
	/// </summary>
	public List<KeyValueRpc_IdString> CreateDisciplineOptions() {
		var disciplineFileValues = new List<KeyValueRpc_IdString> {
		   new KeyValueRpc_IdString((LongId)(-1L), ResourceStrings.LookupString(-337339087))
		};

		var sortOrderConstents = adapter.GetUploadSession().GetGateway().GetKeys();

		var runningIndex = DisciplineHelper.GetStartIndex();
		foreach (var enumItem in sortOrderConstents) {
			disciplineFileValues.Add(new KeyValueRpc_IdString((LongId)runningIndex, enumItem));
			runningIndex--;
		}
		return disciplineFileValues;
	}

	/// <summary>
	/// Produces at most one entry per property, so the result has zero to two items. A mapped name
	/// wins; otherwise the constant flag adds the marker text instead of the constant value. A null
	/// selection gives an empty list.
	/// </summary>
	public List<KeyValueRpc_IdString> GetSelectedDisciplineValues() {
		var listDiscipline = new List<KeyValueRpc_IdString>();

		var disciplineSelection = GetDisciplineSelection();

		if (disciplineSelection == null) {
			return listDiscipline;
		}

		if (!string.IsNullOrEmpty(disciplineSelection.Discipline)) {
			listDiscipline.Add(new KeyValueRpc_IdString((LongId)PropertiesConfig_Discipline.fixedDefinitionId, disciplineSelection.Discipline));
		}
		else if (disciplineSelection.ConstantDiscipline) {
			listDiscipline.Add(new KeyValueRpc_IdString((LongId)PropertiesConfig_Discipline.fixedDefinitionId, ResourceStrings.LookupString(-337339087)));
		}

		if (!string.IsNullOrEmpty(disciplineSelection.SubDiscipline)) {
			listDiscipline.Add(new KeyValueRpc_IdString((LongId)DisciplinePropertyProvider.PropertyId, disciplineSelection.SubDiscipline));
		}
		else if (disciplineSelection.ConstantSubDiscipline) {
			listDiscipline.Add(new KeyValueRpc_IdString((LongId)DisciplinePropertyProvider.PropertyId, ResourceStrings.LookupString(-337339087)));
		}

		return listDiscipline;
	}

	/// <summary>
	/// Unlike GetSelectedDisciplineValues, an entry depends only on the constant flag, whatever the
	/// mapped name is, and it carries the constant value itself, with null turned into an empty
	/// string.
	/// </summary>
	public List<KeyValueRpc_IdString> GetConstantDisciplineValues() {
		var listDiscipline = new List<KeyValueRpc_IdString>();

		var disciplineSelection = GetDisciplineSelection();

		if (disciplineSelection == null) {
			return listDiscipline;
		}

		//Constant Discipline
		if (disciplineSelection.ConstantDiscipline) {
			listDiscipline.Add(new KeyValueRpc_IdString((LongId)PropertiesConfig_Discipline.fixedDefinitionId, disciplineSelection.ConstantValueDiscipline ?? string.Empty));
		}

		//Constant Sub-Discipline
		if (disciplineSelection.ConstantSubDiscipline) {
			listDiscipline.Add(new KeyValueRpc_IdString((LongId)DisciplinePropertyProvider.PropertyId, disciplineSelection.ConstantValueSubDiscipline ?? string.Empty));
		}

		return listDiscipline;
	}

	/// <summary>
	/// Has two stages. If the preset check fails, a message box is shown and false is returned
	/// without running the validator. Otherwise each change is validated and any failures are
	/// reported. exceptionMsg is set only in the first case.
	/// </summary>
	private bool GetPropertyChangesForApply(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> originalData, out string exceptionMsg) {
		exceptionMsg = string.Empty;
		MessageBoxOptions messageBox;
		if (!IsPresetFilled(propertyChanges, originalData)) {
			exceptionMsg = ResourceStrings.LookupString(-337339006);

			messageBox = MessageBoxOptions.SecondaryBox;
			messageBox.SetCaption(MessageCatalog.Instance.GetDiagnosticMessage());
			MessageBoxHelper.ShowMessage(messageBox);
			return false;
		}

		// VALIDATION RULE
		var validationResult = ValidationExtensions.ValidateEach(new PropertyChangeValidator(), propertyChanges);
		var isValid = !ValidationExtensions.HasFailures(validationResult);

		if (!isValid) {
			ValidationReporter.ReportResult(validationResult, MessageBoxOptions.PrimaryBox);
		}

		return isValid;
	}

	/// <summary>
	/// For each drawing file, a non-null constValue wins, even an empty one. Otherwise the gateway
	/// value for that file's guid under drawingMapping is used, and a missing guid gives an empty
	/// string. Each file gets its own upload call, and the column toggle runs once after the loop.
	/// </summary>
	private void ApplyDiscipline(string drawingMapping, int keyDisciplineMapping, string constValue, bool isSetDisciplineByPreset) {
		// Where and Select are lazy, so the file list is enumerated when the loop runs.
		var listNativeDrawingFileGuid = adapter.GetUploadState2().Files.Where(m => m.IsDrawing()).Select(m => m.NativeFileGuid);

		var dictConstMapDrawing = adapter.GetUploadSession().GetGateway().GetValues(drawingMapping);

		foreach (var drawingFileGuid in listNativeDrawingFileGuid) {
			var recordData = string.Empty;
			// check is UI Constant
			if (constValue != null) {
				recordData = constValue;
			}
			else {
				if (dictConstMapDrawing.TryGetValue(drawingFileGuid, out var value)) {
					recordData = value;
				}
			}

			adapter.UploadFilesToFolder(new List<string> { drawingFileGuid }, (LongId)keyDisciplineMapping, recordData, isSetDisciplineByPreset);
		}

		adapter.ToggleCustomColumnVisibility((LongId)keyDisciplineMapping);

	}

	/// <summary>
	/// Returns false with nothing changed if the adapter is null or validation fails. The merged
	/// selection is stored in the settings before any file is written. Discipline is applied first
	/// and sub-discipline second, each flagged as set by preset.
	/// </summary>
	public bool CommitDisciplineMapping(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> mappings) {
		if (adapter == null || !GetPropertyChangesForApply(propertyChanges, mappings, out _)) {
			return false;
		}

		var config = adapter.GetUploadState2().Settings;
		var drawingMapping = disciplineSelectionBuilder.MapDiscipline(config.GetExportDiscipline(), propertyChanges, mappings);
		config.SetExportDiscipline(drawingMapping);

		ApplyDiscipline(drawingMapping.Discipline, PropertiesConfig_Discipline.fixedDefinitionId, drawingMapping.ConstantValueDiscipline, true);
		ApplyDiscipline(drawingMapping.SubDiscipline, DisciplinePropertyProvider.PropertyId, drawingMapping.ConstantValueSubDiscipline, true);

		adapter.RefreshFiles();

		return true;
	}

	public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName, LongId propertyId) {
		var values = new List<KeyValueStringString>();
		// The source is chosen once for all files. If any handler has a matching definition id,
		// values are read through the adapter; otherwise they come from the gateway by property
		// name. A null guid list yields an empty result, and null values become empty strings.
		bool isPluginProperty = adapter.GetUploadState2().FindHandler(h => (long)h.GetPropertyDefinitionId() == (long)propertyId) != null;
		foreach (string fileGuid in fileGuids ?? new List<string>()) {
			string value = isPluginProperty
				? adapter.GetPropertyValue(fileGuid, propertyId)
				: adapter.GetUploadSession().GetGateway().GetValue(propertyName, fileGuid);
			values.Add(new KeyValueStringString(fileGuid, value ?? string.Empty));
		}
		return values;
	}

	public bool ApplyDisciplineMapping() {
		if (adapter == null) {
			return false;
		}

		var config = adapter.GetUploadState2().Settings;
		// Runs before the export discipline is read, so the mapping applied below is read after
		// this commit.
		config.CommitParsedValues();

		var drawingMapping = config.GetExportDiscipline();
		// Always true here, matching what CommitDisciplineMapping passes.
		var isSetDisciplineByPreset = true;

		ApplyDiscipline(drawingMapping.Discipline, PropertiesConfig_Discipline.fixedDefinitionId, drawingMapping.ConstantValueDiscipline, isSetDisciplineByPreset);
		ApplyDiscipline(drawingMapping.SubDiscipline, DisciplinePropertyProvider.PropertyId, drawingMapping.ConstantValueSubDiscipline, isSetDisciplineByPreset);

		adapter.RefreshFiles();

		return true;
	}
    // VALIDATION RULE
	private bool IsPresetFilled(List<PluginWeb_PropertyChanges> propertyChanges, List<KeyValueRpc_IdString> originalData) {
		// Returns false only when some original entry holds the constant marker text and the first
		// change set sets that key to a null or empty value. For example, {discipline: marker}
		// with the change {discipline: ""} gives false, and with no change for that key it gives
		// true.
		if (propertyChanges == null || propertyChanges.Count <= 0) {
			// No PatchData
			return true;
		}

		var constantEntries = originalData.FindAll(m => m.Value == ResourceStrings.LookupString(-337339087));

		if (constantEntries.Count <= 0) {
			return true;
		}

		var keyList = constantEntries.Select(key => key.Key);

		foreach (var item in keyList) {
			// Only propertyChanges[0] is inspected, and keys are compared as long values.
			var isChanged = propertyChanges[0].Changes.Find(key => (long)key.Key == (long)item);
			if (isChanged != null && string.IsNullOrEmpty(Convert.ToString(isChanged.Value))) {
				return false;
			}
		}

		return true;
	}
}
