namespace Wizard
{
    /// <summary>A page or view model of the older export wizard that tells its page when its values change.</summary>
    public interface IPropertyNotifier
    {
    }
}
