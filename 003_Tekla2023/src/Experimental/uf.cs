using System.ComponentModel;

namespace a
{
    /// <summary>
    /// Base of the view models of the plug-in's small windows: raises <see cref="PropertyChanged"/>
    /// for a property whose value was set.
    /// </summary>
    public abstract class uf : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
