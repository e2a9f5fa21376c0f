using System.ComponentModel;

/// <summary>
/// Base of the selectable rows of the wizard pages (base points, drawings, views, folders, ...): a name to show
/// and PropertyChanged for the bindings. Declared in the global namespace: its users live in ChangeSummary, App.ExportWizard and Wizard.
/// </summary>
public abstract class ItemBase : INotifyPropertyChanged
{
	private string name;

	private bool isSelected;

	public event PropertyChangedEventHandler PropertyChanged;

	public virtual string Name
	{
		get
		{
			return name;
		}
		set
		{
			if (name != value)
			{
				name = value;
				OnPropertyChanged(nameof(Name));
			}
		}
	}

	public virtual bool IsSelected
	{
		get
		{
			return isSelected;
		}
		set
		{
			if (isSelected != value)
			{
				isSelected = value;
				OnPropertyChanged(nameof(IsSelected));
			}
		}
	}

	protected void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	public override string ToString()
	{
		return Name;
	}
}
