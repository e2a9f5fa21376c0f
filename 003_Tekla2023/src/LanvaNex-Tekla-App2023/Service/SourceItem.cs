using System.Collections.Generic;

/// <summary>
/// A source that an upload is built from (see AllocationBuilder and ModelUploader.QueryByFiles):
/// the report documents that go with it and the page it is published to.
/// </summary>
internal sealed class SourceItem
{
    private List<ReportDocument> reports = new List<ReportDocument>();

    private PublishPage publishPage;

    public List<ReportDocument> GetReports()
    {
        return reports;
    }

    public void SetReports(List<ReportDocument> value)
    {
        reports = value ?? new List<ReportDocument>();
    }

    public PublishPage GetPublishPage()
    {
        return publishPage;
    }

    public void SetPublishPage(PublishPage value)
    {
        publishPage = value;
    }
}
