#nullable disable
/// <summary>
/// The service's answer to a ProjectFileRecord request (IModelImporter.ImportFileRecord):
/// whether the file record was imported, and the service's message.
/// </summary>
internal sealed class ImportFileRecordResult : FileRequestBase
{
}
