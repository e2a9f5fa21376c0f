/*
 * Runs as a WPF application that takes one command-line command, connects to the open Tekla
 * Structures model and passes the command to a handler, using the handler's return value as the
 * process exit code (0 for success or cancel, 1 for failure). One command is handled before any
 * model connection. Every other path first needs a connected model, hooks Tekla's exit and
 * model-unload events so the app closes with Tekla, and records the program version and model name
 * before calling RunCommand. Handlers that reach the service go through CheckBuildStatus, which
 * creates the shared MappingClient once. Exceptions on the startup path end in HandleException,
 * and the finally block unhooks the events.
 */
using PluginCore.RPC;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Tekla.Structures;
using Tekla.Structures.Model;
using Application = System.Windows.Application;

namespace App.Wizard
{
    public sealed partial class ModelPluginApplication : Application
    {
        #region private var

        /// <summary>
        /// Tekla event source whose two exit-type events share one handler; it is unregistered in
        /// Application_Startup's finally block.
        /// </summary>
        private Events Events;
        private Model Model;
        /// <summary>
        /// Set by BoxSync; an earlier instance is disposed before a new one is made, and
        /// Application_Exit disposes the last one.
        /// </summary>
        private iz? BoxSyncDialog;
        /// <summary>
        /// Created lazily by the first CheckBuildStatus call and reused after that, so later calls
        /// keep the first token and project ID; HandleException reports to it only if it exists.
        /// </summary>
        private MappingService? MappingClient;
        /// <summary>
        /// Guards the exit handler, which both TeklaStructuresExit and ModelUnloading invoke, so
        /// shutdown is requested only once.
        /// </summary>
        private bool IsShuttingDown;
        /// <summary>
        /// Static placeholder until startup reads the real model name; RetrieveModelName returns
        /// whatever it holds at the time of the call.
        /// </summary>
        private static string ModelName = "ModelName";

        #endregion

        #region Launch

        [STAThread]
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var args = e.Args;
            // Only the first argument is used, lowercased; with no arguments the command is null,
            // and RunCommand shows a message and exits with code 1.
            var command = args.Any() ? args[0].ToLower() : null;

            // This command runs before any Model is created, so it works without an open model;
            // the app exits with 0 whatever RunCommand returns.
            if (command == ResourceStrings.GetString(1300098388))
            {
                RunCommand(command);
                ExitApplication(0);
                return;
            }

            try
            {
                Model = new Model();

                if (Model.GetConnectionStatus() == false)
                {
                    System.Windows.Forms.MessageBox.Show("A model is not open. Please open a model and restart the process again.", ResourceStrings.GetString(1300097264), MessageBoxButtons.OK);
                    ExitApplication(0);
                    return;
                }

                Events = new Events(); //Set event
                Events.TeklaStructuresExit += modelEvents_TeklaStructuresExit; //If Tekla is closed, also exit program
                // ModelUnloading shares the exit handler, so unloading the model also ends the
                // app.
                Events.ModelUnloading += modelEvents_TeklaStructuresExit;
                Events.Register();

                string version = ResourceStrings.GetString(1300098479) + TeklaStructuresInfo.GetCurrentProgramVersion();
                string build = TeklaStructuresInfo.GetBuildNumber();
                CadProgramProvider.hwe(CADServiceCommandsCADProgramEnum.Tekla, build, version, TextDecoder.dec());
                ModelName = Model.GetInfo().ModelName;

                // Hands over a delegate rather than the string, so ModelName is read again each
                // time the delegate is called.
                ft.chq = RetrieveModelName;

                var exitCode = RunCommand(command);

                ExitApplication(exitCode);
            }
            catch (System.Exception error)
            {
                // Errors from RunCommand, including the ArgumentException for an unknown command,
                // end here with exit code 1.
                HandleException(error);
                return;
            }
            finally
            {
                // Unhooks only if the model is still connected and events were registered; Events
                // is still null when the connection check failed.
                if (Model != null && Model.GetConnectionStatus() && Events != null)
                {
                    Events.TeklaStructuresExit -= modelEvents_TeklaStructuresExit;
                    Events.ModelUnloading -= modelEvents_TeklaStructuresExit;
                    Events.UnRegister();
                }
            }
        }


        public int RunCommand(string? command)
        {
            var exitCode = 1;
            // Matching is exact equality against the resource strings, so a command matches only
            // if its resource value is lowercase.
            var lowerCommand = command?.ToLower();
            if (lowerCommand == ResourceStrings.GetString(1300098456))
            {
                exitCode = PublishDrawing();
            }
            else if (lowerCommand == ResourceStrings.GetString(1300098453))
            {
                exitCode = BoxSync();
            }
            else if (lowerCommand == ResourceStrings.GetString(1300098388))
            {
                exitCode = LaunchViewer();
            }
            else if (lowerCommand == ResourceStrings.GetString(1300098436))
            {
                exitCode = OpenSettings();
            }
            else if (lowerCommand == ResourceStrings.GetString(1300098548))
            {
                exitCode = UploadModel();
            }
            else if (lowerCommand == null)
            {
                // A null command tells the user, requests shutdown with code 1 and also returns 1.
                System.Windows.MessageBox.Show(ResourceStrings.GetString(1300098532), ResourceStrings.GetString(1300098098), MessageBoxButton.OK);
                ExitApplication(1);
            }
            else
            {
                throw new ArgumentException("Unsupported command: " + command + ".");
            }

            return exitCode;
        }


        private int OpenSettings()
        {
            return 0;
        }

        private int UploadModel()
        {
            return 0;
        }

        private int PublishDrawing()
        {
            AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300098235), null, false, false);

            // A null result is treated as the user not signing in and ends the app with exit code
            // 0, not as an error.
            LoginWindow.AuthenticatedEventArgs authentication = apl.kai(ResourceStrings.GetString(1300098211), Tekla.Structures.Dialog.MainWindow.Frame.Handle);
            if (authentication == null)
            {
                ExitApplication(0);
                return 0;
            }

            ProjectSource projectSource = new ProjectSource(authentication.GetEmail());
            // When this returns false, CheckBuildStatus has already requested shutdown with code
            // 1.
            if (!CheckBuildStatus(authentication.GetAccessToken(), projectSource.gfj().ewk()))
            {
                return 1;
            }

            // Static Tekla API switch, so it affects every ModelObjectEnumerator created
            // afterwards.
            ModelObjectEnumerator.AutoFetch = true;
            // Maps the validation result to an exit code: true gives 0, false gives 1.
            return ViewValidator.azj(Model, authentication, projectSource) ? 0 : 1;
        }


        private int BoxSync()
        {
            AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300098299), null, false, false);

            BoxSyncDialog?.Dispose();
            if (!sp.ess())
            {
                AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300098273), null, false, true);
                return 1;
            }

            BoxSyncDialog = iz.cup<iz>(Model, Array.Empty<object>());
            // A null dialog returns 0, the same as a cancel rather than a failure.
            if (BoxSyncDialog == null)
            {
                return 0;
            }

            LoginWindow.AuthenticatedEventArgs authentication = BoxSyncDialog.hjk();
            ProjectInfo project = BoxSyncDialog.hjl();
            if (!CheckBuildStatus(authentication.GetAccessToken(), project.ewk()))
            {
                return 1;
            }

            BoxSyncDialog.hjh();
            return 0;
        }

        private int LaunchViewer()
        {
            apl.kaj();
            return 0;
        }


        private void modelEvents_TeklaStructuresExit()
        {
            AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300095805), null, false, false);

            // When both events fire, the second call logs and returns here.
            if (IsShuttingDown)
            {
                return;
            }
            IsShuttingDown = true;

            try
            {
                // Runs ExitApplication synchronously on the application's dispatcher thread; a
                // failure there is logged, not rethrown into the Tekla event.
                Current.Dispatcher.Invoke(() =>
                {
                    ExitApplication(0);
                });
            }
            catch (System.Exception ex)
            {
                AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300095754) + ex.Message, ex, false, false);
            }

            AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300095835), null, false, false);
        }

        #endregion

        #region Debug and troubleshooting

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300095997), null, false, false);
            // Final cleanup: the BoxSync dialog is disposed and anything held in ViewValidator.aze
            // is closed.
            BoxSyncDialog?.Dispose();

            ViewValidator.aze?.Close();
        }
        private void HandleException(System.Exception ex)
        {
            AppInfo.GetMessageService().ffk($"Message: {ex.Message}\n\nTargetSite: {ex.TargetSite}\n\nStackTrace:{ex.StackTrace}", ex, false, true);

            // Sends the message plus the message service's log text, but only once
            // CheckBuildStatus has created a client.
            MappingClient?.eom(ex.Message + ResourceStrings.GetString(1300097992) + AppInfo.GetMessageService().ffq());
            System.Windows.MessageBox.Show("An error occured while the command was executing. Log file has been saved. Please contact software support.", ResourceStrings.GetString(1300098098), MessageBoxButton.OK);

            ExitApplication(1);
        }
        #endregion

        #region General functions

        private void ExitApplication(int exitCode)
        {
            // WPF uses this value as the process exit code, and Application_Exit runs during the
            // shutdown; Shutdown does not stop the calling method, so callers return right after
            // it.
            Shutdown(exitCode);
        }

        private static string RetrieveModelName()
        {
            return ModelName;
        }

        private bool CheckBuildStatus(string accessToken, string projectId)
        {
            // Created only on the first call; later calls ignore their accessToken and projectId
            // arguments.
            if (MappingClient == null)
            {
                MappingClient = new MappingService(accessToken, projectId);
            }

            // On failure it logs, requests exit with code 1 and returns false, and callers then
            // return 1.
            if (!sj.erx(MappingClient, TextDecoder.dec(), true))
            {
                AppInfo.GetMessageService().ffk(ResourceStrings.GetString(1300095926) + TextDecoder.dec() + ResourceStrings.GetString(1300095882), null, false, true);
                ExitApplication(1);
                return false;
            }

            return true;
        }

        #endregion
    }
}
