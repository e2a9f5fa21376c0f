// PluginContext: another name that the property handlers of the older upload API (008 ModelAssetPropertyProvider,
// PluginWebProperty_ViewLevel) give to the upload window's plug-in that each handler call is handed, as UploadContext
// (010_CalbedexPlugins/src/Plugins/PropertyMapping/UploadContext.cs). The build holds it as UploadPluginBase
// (001_Garmeza/src/Calbedex/HomeForm/Models.cs). (The 001 page hosts ViewerHost and PluginWindow used the name for the
// program kind; they take ProgramKind.)
global using PluginContext = UploadPluginBase;
