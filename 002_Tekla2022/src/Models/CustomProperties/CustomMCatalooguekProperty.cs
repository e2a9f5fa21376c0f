/*
 * Wraps a file record as an upload item that also carries its sheet number, drawing external id
 * and source model GUID, all copied from the record at construction. The title starts null and can
 * only be set afterwards through UpdateTitle2.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class SheetFileModel : FileUploadItem
{
    string _sheetNumber;
    string _title;

    public SheetFileModel(PluginWeb_File file) : base(file)
    {
        SetSheetNumber(file.SheetNumber);
        DrawingExternalId = file.DrawingExternalId;
        SourceModelGuid = file.SourceModelGuid;
    }

    public string GetSheetNumber()
    {
        return _sheetNumber;
    }

    void SetSheetNumber(string sheetNumber)
    {
        _sheetNumber = sheetNumber;
    }

    public string DrawingExternalId { get; set; }

    public string SourceModelGuid { get; private set; }

    public string GetTitle()
    {

        return _title;
    }

    void SetTitle(string title)
    {
        _title = title;
    }

    public void UpdateTitle2(string title)
    {
        SetTitle(title);
    }
}
