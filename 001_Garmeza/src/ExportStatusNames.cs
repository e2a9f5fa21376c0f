// The names under which the copies of the export status window (002 Wizard.BuildProgressWindow and
// Wizard.ProcessingWindow, 008 ChangeSummary.ProcessingWindow, 010 ExportProgressWindow, 001 PreviewWindow and
// PririLorExport.ProcessingWindow) name the types of the built one, Tekla2020.ExportStatusWindow
// (009_PluginCore/src/PluginMain/UI/): a row of its step list (IconPath, Status, ShowDetail, Detail), its view model
// (CalbedexLogo, Statuses, Success, Processing, PreviewReady, EnableExit, ProcessingText) and the export's steps.
global using StatusItem = ExportTaskItem;
global using StepItem = ExportTaskItem;
global using ProcessingViewModel = ExportViewModel;
global using ExportStep = ExportTaskType;
