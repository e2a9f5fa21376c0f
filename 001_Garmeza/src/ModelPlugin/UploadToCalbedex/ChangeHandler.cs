/// <summary>
/// A web-view window built on a fixed default range with a resource-string label and description;
/// it navigates only when a reported model change is marked modified.
/// </summary>
public sealed class ChangeHandler : App.WebViewWindow
{
    public ChangeHandler()
        : base(CreateDefaultRange())
    {
    }

    private static ValueRange CreateDefaultRange()
    {
        ValueRange range = new ValueRange();
        range.label = ResourceStrings.LookupString(-337324725);
        range.rank = 1000;
        range.level = 500;
        range.description = ResourceStrings.LookupString(-337324627);
        return range;
    }

    public void HandleChange(object sender, ModelChangedEventArgs e)
    {
        if (e.IsModified)
        {
            // The id of the model's kind is passed to navigation as text.
            LongId id = e.Model.Kind.Value;
            NavigateWithParameters(e.Message, ResourceStrings.LookupString(-337356388), id.ToString());
        }
    }
}
