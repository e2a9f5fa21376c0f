/// <summary>
/// Builds a ViewState once, in the constructor, from the source settings. It holds a PublishRequest
/// named after fileName, sourced from the context's native GUID, and carrying the settings' header,
/// footer and payload. The three level values are copied in as well. Target starts null. Publish
/// first requires that request to be non-null, then sets its Target to the settings' output target,
/// so Target stays null until Publish runs.
/// </summary>
public sealed class PublishPage : ModelContext
{
    private readonly ViewState viewState;

    public PublishPage(IfcFileEntry context, FileItem type, string fileName) : base(context, type)
    {
        ViewState nwd = new ViewState();
        PublishRequest request = new PublishRequest()
        {
            Target = null,
            Name = fileName,
            Source = context.GetNativeGuid()
        };
        request.SetHeader(GetSource().GetSettings().HeaderText);
        request.SetFooter(GetSource().GetSettings().FooterText);
        request.SetPayload(GetSource().GetSettings().PayloadData);
        nwd.Viewport = request;

        nwd.SetFirstLevel(GetSource().GetSettings().FirstLevel);
        nwd.SetSecondLevel(GetSource().GetSettings().SecondLevel);
        nwd.SetThirdLevel(GetSource().GetSettings().ThirdLevel);

        this.viewState = nwd;
    }

    public ViewState Report
    {
        get
        {
            return this.viewState;
        }
    }

    public void Publish()
    {
        ArgumentChecks.NotNull<PublishRequest>(this.Report.Viewport, "D:/ifc_export_7.66/i3DM_Auto_Exporter_C/NwdWrite.cs", "WriteNwd");
        this.Report.Viewport.Target = GetSource().GetSettings().OutputTarget;
    }
}
