/*
 * Routes the application's dialogs. Message boxes and confirm dialogs go through MessageBoxHost.
 * Notices go through MessageBoxHelper2, with Windows Forms buttons, icons and results converted to
 * and from their WPF counterparts. A single progress window is held through a weak reference:
 * GetWindowState builds it on the UI thread through the UiDispatcher, later calls update it, and
 * after RefreshWindow releases it the next GetWindowState builds a new one.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using App;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;
using CommandIcon = TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon;

public sealed class MessageBoxService : IDialogHost
{
   /// <summary>
   /// This is set only during ShowMessageBoxOnce's inner ShowMessageBox call and is cleared in its
   /// finally block.
   /// </summary>
   private bool inside = false;
   private IntPtr parentHandle = IntPtr.Zero;
   private readonly IDialogService _dispatchToUIThread;
   /// <summary>
   /// Every use goes through TryGetTarget and treats a collected window the same as no window.
   /// </summary>
   private WeakReference<ProgressWindow> progressWindow;

   public MessageBoxService()
   {
      _dispatchToUIThread = new UiDispatcher();
      parentHandle = IntPtr.Zero;
   }

   /// <summary>
   /// ShowDialog uses these as the height (400) and width (200) when the options give none.
   /// </summary>
   private static readonly int DefaultClosingButtonPadding = 400;
   private static readonly int DefaultDisplayDuration = 200;
   private static readonly string DefaultTitleText = "  ";
   private static readonly string DefaultCaption = ResourceStrings.LookupString(-337354312);

   public void RegisterTranslator(string name, Func<string, object[], string> translate, Action<Action> dispatch)
   {
      // Each window the host asks for is a new WebViewWindow.
      MessageBoxHost.Initialize(name, _ => WebViewWindow.Create(), translate, dispatch, true);
   }

   public void CloseDialog()
   {
      _dispatchToUIThread?.Shutdown();
   }

   public void SetOwnerHandle(IntPtr handle)
   {
      parentHandle = handle;
   }

   public void ShowMessageBox(string messageText, string messageTitle, CommandIcon messageType, Action fallback, params MessageBoxButtonSpec[] buttonOptions)
   {
      MessageBoxHost.ShowMessageBox(messageText, messageTitle, messageType, fallback, buttonOptions);
   }
   public void ShowDialog(MessageBoxOptions options)
   {
      // This single Continue button of type Ok is used only when options.GetButtons() returns
      // null.
      MessageBoxButtonSpec[] buttons = new MessageBoxButtonSpec[1];
      buttons[0] = new MessageBoxButtonSpec
      {
         Text = MessageCatalog.Continue.ToPlainText(),
         ButtonType2 = ButtonType2.Ok
      };
      // Each missing option takes a default: title DefaultTitleText, message DefaultCaption,
      // height 400 and width 200. The caption and callback are passed as given.
      MessageBoxHost.ShowMessageBoxWithSize(options.GetTitle() ?? DefaultTitleText,
                              options.GetMessage() ?? DefaultCaption,
                              options.GetCaption(),
                              ToCommandIcon(options.GetIcon()),
                              options.GetHeight().HasValue ? options.GetHeight().Value : DefaultClosingButtonPadding,
                              options.GetWidth().HasValue ? options.GetWidth().Value : DefaultDisplayDuration,
                              options.GetCallback(),
                              options.GetButtons() ?? buttons);

   }
   /// <summary>
   /// Displays only one message box at a time; a call made while one is showing is dropped.
   /// </summary>
   public void ShowMessageBoxOnce(string messageText, string messageTitle, CommandIcon messageType, Action fallback, params MessageBoxButtonSpec[] buttonOptions)
   {
      if (inside)
      {
         // already showing a modal.
         Logger.LogWarning("ERROR: Modal display while we are already showing a modal, this may be what has caused the crash we've been looking at", null);
         return;
      }
      // The flag is set before the call and cleared in finally, so an exception from the dialog
      // cannot leave every later call dropped.
      inside = true;
      try
      {
         ShowMessageBox(messageText, messageTitle, messageType, fallback, buttonOptions);
      }
      finally
      {
         inside = false;
      }
   }

   /// <summary>
   /// Posting through the interface passes the once-only guard, so a post made while a box is open
   /// is logged and dropped.
   /// </summary>
   void IDialogHost.PostMessageBox(string messageText, string messageTitle, CommandIcon messageType, Action fallback, MessageBoxButtonSpec[] buttonOptions) => ShowMessageBoxOnce(messageText, messageTitle, messageType, fallback, buttonOptions);

   public ButtonResult? ShowConfirmDialog(string titleText, string messageText, string captionText, string button01Text, string button02Text)
   {
      return MessageBoxHost.ShowDialog(titleText, messageText, captionText, button01Text, button02Text);
   }

   public DialogResult ShowNotice(string messageText, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
   {
      return ToDialogResult(MessageBoxHelper2.ShowMessage(messageText, caption, ToMessageBoxButton(buttons), ToMessageBoxImage(icon)));
   }

   // The options carry the Windows icon; the web page's message box has its own set.
   private static CommandIcon ToCommandIcon(MessageBoxIcon icon)
   {
      // Exclamation becomes Warning. None and any value without a case become CommandIcon.None
      // rather than throwing.
      switch (icon)
      {
         case MessageBoxIcon.Error:
            return CommandIcon.Error;
         case MessageBoxIcon.Question:
            return CommandIcon.Question;
         case MessageBoxIcon.Exclamation:
            return CommandIcon.Warning;
         case MessageBoxIcon.Asterisk:
            return CommandIcon.Asterisk;
         default:
            return CommandIcon.None;
      }
   }

   private static System.Windows.MessageBoxButton ToMessageBoxButton(MessageBoxButtons buttons)
   {
      // Only OK, OKCancel, YesNoCancel and YesNo have WPF counterparts; any other button set, such
      // as RetryCancel, throws.
      switch (buttons)
      {
         case MessageBoxButtons.OK:
            return System.Windows.MessageBoxButton.OK;
         case MessageBoxButtons.OKCancel:
            return System.Windows.MessageBoxButton.OKCancel;
         case MessageBoxButtons.YesNoCancel:
            return System.Windows.MessageBoxButton.YesNoCancel;
         case MessageBoxButtons.YesNo:
            return System.Windows.MessageBoxButton.YesNo;
         default:
            throw new ArgumentOutOfRangeException(ResourceStrings.LookupString(-337356874), buttons, string.Format(ResourceStrings.LookupString(-337356887), buttons));
      }
   }

   private static System.Windows.MessageBoxImage ToMessageBoxImage(MessageBoxIcon icon)
   {
      // Error maps to WPF's Hand image, and a value without a case throws instead of falling back
      // to None.
      switch (icon)
      {
         case MessageBoxIcon.None:
            return System.Windows.MessageBoxImage.None;
         case MessageBoxIcon.Error:
            return System.Windows.MessageBoxImage.Hand;
         case MessageBoxIcon.Question:
            return System.Windows.MessageBoxImage.Question;
         case MessageBoxIcon.Exclamation:
            return System.Windows.MessageBoxImage.Exclamation;
         case MessageBoxIcon.Asterisk:
            return System.Windows.MessageBoxImage.Asterisk;
         default:
            throw new ArgumentOutOfRangeException(ResourceStrings.LookupString(-337356830), icon, string.Format(ResourceStrings.LookupString(-337356843), icon));
      }
   }

   private static DialogResult ToDialogResult(System.Windows.MessageBoxResult result)
   {
      switch (result)
      {
         case System.Windows.MessageBoxResult.None:
            return DialogResult.None;
         case System.Windows.MessageBoxResult.OK:
            return DialogResult.OK;
         case System.Windows.MessageBoxResult.Cancel:
            return DialogResult.Cancel;
         case System.Windows.MessageBoxResult.Yes:
            return DialogResult.Yes;
         case System.Windows.MessageBoxResult.No:
            return DialogResult.No;
         default:
            throw new ArgumentOutOfRangeException(ResourceStrings.LookupString(-337357303), result, null);
      }
   }

   public IExportSession GetWindowState(MessageCatalog.FormattedMessage message)
   {
      // An existing window is reused only while its target is alive and IsOpen is true. A closed
      // window clears the reference so a new one is built below.
      if (progressWindow != null && progressWindow.TryGetTarget(out ProgressWindow existing))
      {
         if (existing == null || !existing.IsOpen())
         {
            progressWindow = null;
         }
         else
         {
            existing.OnEntry(message);
            return existing;
         }
      }

      ProgressWindow created = null;
      // This is signalled in finally whether or not the window was built, so the wait ends once
      // the UI thread has tried.
      ManualResetEventSlim done = new();
      _dispatchToUIThread.BeginInvokeOnUiThread(ResourceStrings.LookupString(-337357188), () =>
      {
         try
         {
            created = new ProgressWindow();
            created.OnEntry(message);
            created.Show();
            progressWindow = new WeakReference<ProgressWindow>(created);
         }
         catch
         {
            // the window could not be created
         }
         finally
         {
            done.Set();
         }
      });
      // The wait lasts at most two seconds. If the UI action has not finished by then, created may
      // still be null, and null is returned.
      done.Wait(TimeSpan.FromSeconds(2));
      if (created != null)
      {
         progressWindow = new WeakReference<ProgressWindow>(created);
      }
      return created;
   }

   public void SetWindowState(MessageCatalog.FormattedMessage message)
   {
      // Only a window that is still held is updated; otherwise the message is dropped.
      if (progressWindow != null && progressWindow.TryGetTarget(out ProgressWindow window))
      {
         window.OnEntry(message);
      }
   }

   public void RefreshWindow()
   {
      // OnStart is called on the current window, which is then released, so the next
      // GetWindowState creates a new window instead of reusing it.
      if (progressWindow != null && progressWindow.TryGetTarget(out ProgressWindow window))
      {
         window.OnStart();
         progressWindow = null;
      }
   }

   public void SetWindowFlags(bool first, bool second = false)
   {
      if (progressWindow != null && progressWindow.TryGetTarget(out ProgressWindow window))
      {
         window.OnFinished(first, second);
      }
   }
}
