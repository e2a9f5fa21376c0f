using System;
using System.Threading;
using System.Windows.Threading;

internal sealed class UiDispatcher : IDialogService
{
   /// <summary>
   /// A background STA thread + dispatcher.
   /// </summary>
   private static Thread thread;
   private static Dispatcher dispatcher;


   private static void _makeDispatcherThread()
   {
      ManualResetEventSlim dispatcherStarted = new();

      // Create and Run the dispatcher
      thread = new Thread(() =>
      {
         // cache dispatcher, to make life easy
         dispatcher = Dispatcher.CurrentDispatcher;

         // signal that have set up the dispatcher
         dispatcherStarted.Set();

         // Run the dispatcher loop (blocs)
         try
         {
            Dispatcher.Run();
         }
         catch (Exception ex)
         {
            Logger.LogError("Error raised within WPF Dispatcher, this likely means we could not start main view!", ex);
         }
      });

      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true; // makes cleanup simple
      thread.Start();

      dispatcherStarted.Wait(TimeSpan.FromSeconds(1));
   }
   public void InvokeOnUiThread(string logString, System.Action action)
   {
      if (thread == null)
      {
         _makeDispatcherThread();
      }

      // cross fingers that the dispatcher will know what to do
      if (dispatcher != null && !dispatcher.HasShutdownStarted && !dispatcher.HasShutdownFinished)
      {
         Logger.LogInfo("Invoking sync " + logString + ResourceStrings.LookupString(-337357992), null);
         _ = dispatcher.Invoke(DispatcherPriority.Normal, action); // syncronous
      }
      else
      {
         Logger.LogWarning("windows threading dispatcher was null or shutting down or down!", null);
      }
   }

   public void BeginInvokeOnUiThread(string LogString, Action action)
   {
      if (thread == null)
      {
         _makeDispatcherThread();
      }

      // cross fingers that the dispatcher will know what to do
      if (dispatcher != null && !dispatcher.HasShutdownStarted && !dispatcher.HasShutdownFinished)
      {
         Logger.LogInfo("Invoking async " + LogString + ResourceStrings.LookupString(-337357992), null);
         _ = dispatcher.BeginInvoke(DispatcherPriority.Normal, action); // asyncronous
      }
      else
      {
         Logger.LogWarning(ResourceStrings.LookupString(-337358276) + LogString + ResourceStrings.LookupString(-337358311), null);
      }
   }

   private static void _dispose()
   {
      try
      {
         if (dispatcher != null && !dispatcher.HasShutdownStarted)
         {
            dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
         }
         dispatcher = null; // its already disposing on its own
      }
      catch
      {
         // dont care, shutting down
      }
      try
      {
         _ = (thread?.Join(TimeSpan.FromSeconds(0.5))); // at this point should be already disposing or completed
         thread = null;
      }
      catch
      {
         // dont care, wpf can do what it wants
      }
   }
   public void Shutdown()
   {
      _dispose();
   }
}
