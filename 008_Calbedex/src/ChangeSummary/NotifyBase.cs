using System;
using System.ComponentModel;

namespace ChangeSummary
{
	/// <summary>
	/// Base of the view models of the change-summary wizard: raises PropertyChanged for the bindings,
	/// and lets a window listen to any change with a plain EventHandler (AddPropertyChanged).
	/// </summary>
	public abstract class NotifyBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void AddPropertyChanged(EventHandler handler)
		{
			if (handler != null)
			{
				PropertyChanged += (sender, e) => handler(sender, e);
			}
		}
	}
}
