/// <summary>
/// A DocumentInfo subtype that adds a summary and a flag for sending a license confirmation email,
/// each kept in a private field with a getter and setter. CreateFromStore copies a DocumentRecord
/// across crosswise: author becomes name, document id becomes size, title fills both author and
/// category, and format fills revision and, once parsed by ReadItemCountFromText, priority.
/// CreateFromStore never sets the email flag, so it starts false.
/// </summary>
public sealed class CadModelFile : DocumentInfo
{
    private string _summary;

    private bool _needSendEmailLicenseConfirm;

    public static CadModelFile CreateFromStore(DocumentRecord record)
    {
        var file = new CadModelFile();
        file.SetName(record.GetAuthor());
        file.SetSize(record.GetDocumentId());
        file.SetAuthor(record.GetTitle());
        file.SetCreated(record.GetCreatedAt());
        file.SetReference(record.GetCategory());
        file.SetRevision(record.GetFormat());
        file.SetOwner(record.GetLanguage());
        file.SetSummary(record.GetSummary());
        file.SetCategory(record.GetTitle());
        file.SetPriority(UploadSettings.ReadItemCountFromText(record.GetFormat()));
        return file;
    }

    public string GetSummary()
    {
        return _summary;
    }

    public void SetSummary(string summary)
    {
        _summary = summary;
    }

    public bool GetNeedSendEmailLicenseConfirm()
    {
        return _needSendEmailLicenseConfirm;
    }

    public void SetNeedSendEmailLicenseConfirm(bool needSendEmailLicenseConfirm)
    {
        _needSendEmailLicenseConfirm = needSendEmailLicenseConfirm;
    }
}
