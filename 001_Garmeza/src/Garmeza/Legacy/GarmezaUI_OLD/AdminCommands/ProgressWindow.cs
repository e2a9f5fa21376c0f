using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// The small window that MessageBoxService shows while a long operation runs: it shows the last progress
/// text it was given (OnEntry / OnMessage) and closes when the operation is over (OnStart from RefreshWindow,
/// OnFinished, Dispose). Calls from other threads are passed to the window's own thread.
/// </summary>
internal sealed class ProgressWindow : Window, IExportSession
{
   private readonly TextBlock messageText;
   private bool open;

   public ProgressWindow()
   {
      Title = ResourceStrings.LookupString(-337354312);
      Width = 420;
      SizeToContent = SizeToContent.Height;
      ResizeMode = ResizeMode.NoResize;
      WindowStartupLocation = WindowStartupLocation.CenterScreen;
      ShowInTaskbar = false;
      Topmost = true;
      messageText = new TextBlock { Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap };
      Content = messageText;
      open = true;
      Closed += (sender, args) => open = false;
   }

   public bool IsOpen() => open;

   public void OnEntry(MessageCatalog.FormattedMessage entry)
   {
      OnMessage(entry?.ToPlainText());
   }

   public void OnMessage(string message)
   {
      RunOnWindowThread(() => messageText.Text = message ?? string.Empty);
   }

   public void OnStart()
   {
      CloseWindow();
   }

   public void OnFinished(bool success)
   {
      CloseWindow();
   }

   /// <summary>Ends the operation; keepOpen leaves the window showing the last text until the user closes it.</summary>
   public void OnFinished(bool success, bool keepOpen)
   {
      if (keepOpen)
      {
         RunOnWindowThread(() => Title = ResourceStrings.LookupString(-337354312));
         return;
      }
      CloseWindow();
   }

   public void Dispose()
   {
      CloseWindow();
   }

   private void CloseWindow()
   {
      RunOnWindowThread(() =>
      {
         if (open)
         {
            Close();
         }
      });
   }

   private void RunOnWindowThread(Action action)
   {
      if (Dispatcher.CheckAccess())
      {
         action();
      }
      else
      {
         Dispatcher.Invoke(action);
      }
   }
}
