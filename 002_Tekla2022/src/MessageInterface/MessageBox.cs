/*
 * Shows a WPF message box from any thread and parents it to the application's main window when one
 * exists. If there is no WPF Application, it shows a box with no owner. On the UI thread it shows
 * the box directly. From any other thread it runs the call through the application dispatcher and
 * returns the result it captured.
 */
using System;
using System.Windows;
using System.Windows.Threading;

internal sealed class MessageBoxHelper
{
    public static MessageBoxResult Show(string messageBoxText, string title, MessageBoxButton button, MessageBoxImage icon)
    {
        // Stays None unless the dispatched delegate overwrites it; only the cross-thread path
        // returns it.
        MessageBoxResult r = MessageBoxResult.None;
        // Only null is replaced with the fixed caption; an empty title is kept as given.
        if (title == null)
            title = "Calbedex Upload";

        if (Application.Current == null)
        {
            // Don't know where to show the message, just do it the old way.
            return System.Windows.MessageBox.Show(messageBoxText, title, button, icon);
        }

        if (Application.Current.Dispatcher.CheckAccess())
        {
            if (Application.Current.MainWindow == null)
            {
                return System.Windows.MessageBox.Show(messageBoxText, title, button, icon);
            }
            else
                return System.Windows.MessageBox.Show(Application.Current.MainWindow, messageBoxText, title, button, icon);
        }

        // Invoke blocks the calling thread until the UI thread has run the delegate, so r already
        // holds the user's choice when it is returned.
        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
        {
            if (Application.Current.MainWindow == null)
            {
                r = System.Windows.MessageBox.Show(messageBoxText, title, button, icon);
            }
            else
                r = System.Windows.MessageBox.Show(Application.Current.MainWindow, messageBoxText, title, button, icon);
        }));

        return r;
    }
}
