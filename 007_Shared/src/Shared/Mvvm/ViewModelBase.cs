using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

/// <summary>
/// Base of the view models of the plug-in windows and wizard pages: raises PropertyChanged
/// (under the three names the view models use) and runs work on a window's dispatcher.
/// Declared in the global namespace: its users live in many namespaces (App.Wizard, PririLorExport, Wizard, ExportWizard, ...).
/// </summary>
public abstract class ViewModelBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>The shown name of the item (tree and list entries override it to add details).</summary>
    public virtual string Name { get; set; }

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(propertyName);

    protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(propertyName);

    /// <summary>Sets the field and raises PropertyChanged when the value changes; returns whether it changed.</summary>
    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }
        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    /// <summary>Runs the action on the dispatcher's thread (at once when already there, or when there is no dispatcher).</summary>
    protected void RunOnDispatcher(Dispatcher dispatcher, Action action)
    {
        if (dispatcher == null || dispatcher.CheckAccess())
        {
            action();
        }
        else
        {
            dispatcher.Invoke(action);
        }
    }
}
