namespace App.Wizard
{
    /// <summary>
    /// Base of the rows that the wizard pages show in their lists (drawings, folders, files, packages):
    /// a name that a list shows, and change notification for the row's properties.
    /// </summary>
    public abstract class NamedItemBase : ViewModelBase
    {
        private string name;

        public virtual string Name
        {
            get => name;
            set => name = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
