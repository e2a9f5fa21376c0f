/// <summary>
/// Document information filled from a document record
/// </summary>
public sealed class ExportRecord2 : DocumentInfo
{
    /// <summary>
    /// Caption and summary are the only state added here, and both come from the source attachment.
    /// </summary>
    private string caption;
    private string summary;

    /// <summary>
    /// Maps source getters onto setters with different names, such as author into SetName and
    /// document id into SetSize.
    /// </summary>
    public static ExportRecord2 FromSource(DocumentRecord source)
    {
        ExportRecord2 record = new ExportRecord2();
        record.SetName(source.GetAuthor());
        record.SetSize(source.GetDocumentId());
        // With no attachment, author, caption and summary stay null instead of throwing.
        record.SetAuthor(source.GetAttachment()?.GetFirstValue());
        record.SetCreated(source.GetCreatedAt());
        record.SetReference(source.GetCategory());
        record.SetRevision(source.GetFormat());
        record.SetOwner(source.GetLanguage());
        record.SetCaption(source.GetAttachment()?.GetSecondValue());
        record.SetCategory(source.GetTitle());
        record.SetSummary(source.GetAttachment()?.GetThirdValue());
        // Priority is parsed from the same format value that is stored as the revision.
        record.SetPriority(UploadSettings.ReadItemCountFromText(source.GetFormat()));
        return record;
    }

    public string GetCaption()
    {
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
    }

    public string GetSummary()
    {
        return summary;
    }

    public void SetSummary(string value)
    {
        summary = value;
    }
}
