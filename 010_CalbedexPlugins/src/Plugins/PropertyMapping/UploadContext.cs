// UploadContext: the name that the property handlers of the older upload API (010, 011, 001, 008) give to the upload
// window's plug-in that they are handed (first parameter of each handler call). The build holds it as UploadPluginBase
// (001_Garmeza/src/Calbedex/HomeForm/Models.cs), which the built handlers (FilePropertyHandler) take at the same spot.
global using UploadContext = UploadPluginBase;
