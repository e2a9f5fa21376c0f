namespace Wizard
{
    /// <summary>
    /// A step page of the older export wizard (UploadWizard.Steps): the wizard shows the current page's title and
    /// enables its Next button from the page.
    /// </summary>
    public interface IUploadView
    {
        string Title { get; }

        bool NextEnabled { get; }
    }

    /// <summary>A page or view model of the older export wizard that tells its page when its values change.</summary>
    public interface IPropertyNotifier
    {
    }
}
