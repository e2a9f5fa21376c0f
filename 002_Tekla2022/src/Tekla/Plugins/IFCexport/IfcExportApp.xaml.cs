/*
 * Starts a WPF application that reads the first command-line argument as a mode, connects to the
 * running Tekla Structures model, subscribes to its exit and unload events, starts a CAD session
 * and then dispatches the mode to uninstall, silent export or test work. The integer each command
 * returns becomes the Shutdown exit code. The model, the lazily created build job and the export
 * session are instance fields shared across these steps: PrepareBuildJob must succeed before an
 * export or cleanup runs, and the session and any active dialog are disposed on application exit.
 * Exceptions are logged, reported to the build job if one exists, shown to the user and end with
 * exit code 1.
 */
using System;
using System.Linq;
using System.Windows;
using Tekla.Structures;
using Tekla.Structures.Model;

namespace Wizard
{
    public sealed partial class IfcExportApp : Application
    {
        private Events events;
        private Model model;
        private ExportSession exportSession;
        private BuildJob buildJob;
        /// <summary>
        /// Set on the first unload or exit notification so that, when both events fire, shutdown is
        /// requested only once.
        /// </summary>
        private bool isClosing;

        /// <summary>
        /// Replaced at startup with the connected model's name; GetModelName returns whatever value
        /// is current when it is called.
        /// </summary>
        private static string modelName = "IFCexport_CSharp";

        [STAThread]
        private void OnApplicationStartup(object sender, StartupEventArgs e)
        {
            String[] args = e.Args;
            // Only the first argument counts and it is lower-cased, so "SilentMode" matches
            // "silentmode"; with no arguments mode stays null.
            String mode = args.Any() ? args[0].ToLower() : default(String);
            // Test mode runs before any model connection is attempted, so it works without Tekla
            // Structures running.
            if (mode == "test")
            {
                RunCommand(mode);
                CloseApplication(0);
                return;
            }

            try
            {
                IfcExportApp app = this;
                Model newModel = new Model();

                app.model = newModel;

                // Checked before events are registered, so a missing connection exits with code 0
                // and the finally block has nothing to unregister.
                if (!model.GetConnectionStatus())
                {
                    System.Windows.Forms.MessageBox.Show("No connection to Tekla Structures", "", System.Windows.Forms.MessageBoxButtons.OK);
                    CloseApplication(0);
                    return;
                }

                events = new Events();
                // Both the program exit and model unloading route to the same handler, which
                // closes this application.
                events.TeklaStructuresExit += new Events.TeklaStructuresExitDelegate(OnModelUnloading);
                events.ModelUnloading += new Events.ModelLoadDelegate(OnModelUnloading);
                events.Register();

                string programName = "IFCexport " + TeklaStructuresInfo.GetCurrentProgramVersion();
                String buildNumber = TeklaStructuresInfo.GetBuildNumber();
                PluginCore.RPC.CADServiceCommandsCADProgramEnum program = PluginCore.RPC.CADServiceCommandsCADProgramEnum.Tekla;
                String idsFilePath = BuildInfo.GetObjectIdsFilePath();
                CadSession.Start(program, buildNumber, programName, idsFilePath);

                modelName = model.GetInfo().ModelName;
                // A delegate is stored rather than the string, so readers always see the current
                // static value.
                ICommentHost.ModelNameProvider = GetModelName;

                int exitCode = RunCommand(mode);
                CloseApplication(exitCode);
            }
            catch (Exception exception)
            {
                HandleError(exception);
            }
            finally
            {
                // Runs after RunCommand and after HandleError; handlers are removed through new
                // delegate instances, which works because delegate equality compares target and
                // method.
                if (model != null && model.GetConnectionStatus() && events != null)
                {
                    events.TeklaStructuresExit -= new Events.TeklaStructuresExitDelegate(OnModelUnloading);
                    events.ModelUnloading -= new Events.ModelLoadDelegate(OnModelUnloading);
                    events.UnRegister();
                }
            }
        }

        public int RunCommand(String command)
        {
            // Stays 1 for any path that does not assign it, such as a null mode.
            int result = 1;
            string mode = command?.ToLower();
            if (mode == "uninstall")
            {
                result = Uninstall();
            }
            else if (mode == "silentmode")
            {
                result = ExportSilently();
            }
            else
            {
                if (mode != default(String))
                {
                    if (mode == "test")
                    {
                        result = RunTest();
                    }
                    else if (mode == "gui_options")
                    {
                        result = ShowOptions();
                    }
                    else if (mode == "create_data")
                    {
                        result = CreateData();
                    }
                    else
                    {
                        // An unknown non-null mode throws; from startup this reaches HandleError
                        // and exits with code 1.
                        throw new ArgumentException("Unexpected mode has been recognized in application event arguments:" + command + ".");
                    }
                }
                else
                {
                    // Reached when no argument was given, because mode is null.
                    MessageBox.Show("Could not recognise application mode. Shut down.", "Error", MessageBoxButton.OK);
                    CloseApplication(1);
                }
            }
            return result;
        }

        private int ShowOptions()
        {
            int result = 0;
            return result;
        }

        private int CreateData()
        {
            return 0;
        }

        private int Uninstall()
        {
            Dialogs.Instance().Log("Clean importing directories", null, false, false);
            // A null selection means the user chose nothing; that is treated as a normal exit with
            // code 0.
            DialogModels.DialogSelection selection = DialogService.ShowSelection("Uninstall", Tekla.Structures.Dialog.MainWindow.Frame.Handle);
            if (selection == null)
            {
                CloseApplication(0);
                return 0;
            }

            ModelContext context = new ModelContext(selection.GetModelPath());
            // The build job is named after the selected model and placed at the model context's
            // location path.
            if (!PrepareBuildJob(selection.GetModelName(), context.GetLocation().GetPath()))
            {
                return 1;
            }

            ModelObjectEnumerator.AutoFetch = true;
            // Maps the cleanup result to an exit code: true gives 0, false gives 1.
            return ExportDialogHelper.CleanDirectories(model, selection, context) ? 0 : 1;
        }

        private int ExportSilently()
        {
            Dialogs.Instance().Log("Silent export", null, false, false);
            // Any earlier session is disposed before a new one is created, so only one is held at
            // a time.
            exportSession?.Dispose();

            // Returns 1 before any session is created.
            if (!LicenseChecker.IsValid())
            {
                Dialogs.Instance().Log("Could not open IFC export settings file", null, false, true);
                return 1;
            }

            exportSession = ExportSession.Create<ExportSession>(model);

            if (exportSession == null)
            {
                // A null session returns 0, the same code as a completed export.
                return 0;
            }

            DialogModels.DialogSelection selection = exportSession.GetSelection();
            ModelLocation location = exportSession.GetLocation();
            // The build job and ids file must exist before Export runs; on failure the application
            // has already been asked to shut down.
            if (!PrepareBuildJob(selection.GetModelName(), location.GetPath()))
            {
                return 1;
            }

            exportSession.Export();
            return 0;
        }

        private int RunTest()
        {
            DialogService.RunTest();
            return 0;
        }

        private void OnModelUnloading()
        {
            Dialogs.Instance().Log("Model unloading", null, false, false);

            if (isClosing)
            {
                return;
            }
            isClosing = true;

            try
            {
                // Tekla events may arrive on another thread, and Shutdown must run on the
                // application's dispatcher thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    CloseApplication(0);
                });
            }
            catch (Exception exception)
            {
                Dialogs.Instance().Log("IFCexport close event could not be executed! " + exception.Message, exception, false, false);
            }

            Dialogs.Instance().Log("Model unloaded", null, false, false);
        }

        private bool PrepareBuildJob(String name, String path)
        {
            // Created only once; later calls with a different name or path reuse the first job.
            if (buildJob == null)
            {
                buildJob = new BuildJob(name, path);
            }

            // The ids file is recreated on every call, even when the job already exists.
            if (!ValidationService.TryCreateIdsFile(buildJob, BuildInfo.GetObjectIdsFilePath(), true))
            {
                Dialogs.Instance().Log("ModelObjectsIds file: " + BuildInfo.GetObjectIdsFilePath() + " could not be created! Shut down.", null, false, true);
                // Returns false after requesting shutdown so callers can return exit code 1 at
                // once.
                CloseApplication(1);
                return false;
            }
            return true;
        }

        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            Dialogs.Instance().Log("Aplication exit", null, false, false);

            exportSession?.Dispose();
            ((System.Windows.Forms.Form)ExportDialogHelper.ActiveDialog)?.Close();
        }

        private void HandleError(System.Exception exception)
        {
            Dialogs.Instance().Log($"{exception.Message}, {exception.TargetSite}, {exception.StackTrace}", exception, false, true);
            // buildJob is null when the error occurs before PrepareBuildJob, and then nothing is
            // reported.
            buildJob?.ReportError(exception.Message + " " + Dialogs.Instance().LogFilePath());
            MessageBox.Show("Could not export IFC file properly. Please find the log file.", "Error", MessageBoxButton.OK);
            CloseApplication(1);
        }

        private void CloseApplication(int exitCode)
        {
            // The value passed to Shutdown becomes the process exit code.
            this.Shutdown(exitCode);
        }

        private static String GetModelName()
        {
            return modelName;
        }
    }
}
