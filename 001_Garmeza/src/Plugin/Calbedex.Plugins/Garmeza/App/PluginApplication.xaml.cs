/*
 * Starts as a WPF application that takes its first command-line argument as a command, runs it
 * against the open Tekla Structures model and shuts down with the command's result as the exit
 * code. Startup first installs the message-box and error-logging services. It then connects to the
 * model, hooks the exit and unload events, and records CAD and plugin version data before
 * dispatching through RunCommand. The box handlers share the Plugin field, which OpenTeklaPlugin
 * replaces and ApplicationClosed disposes. CheckPluginVersion creates CrashReporter on first use,
 * and LogImportExportData uses it; every caught exception ends the application with exit code 1.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;

namespace App
{
    /// <summary>
    /// Interaction logic for PluginApplication.xaml
    /// </summary>
    public sealed partial class PluginApplication : Application
    {
        /// <summary>
        /// Assigned only after the model connection succeeds, so the finally block in
        /// ApplicationStartup null-checks it before unhooking.
        /// </summary>
        private Tekla.Structures.Model.Events Events;
        private Tekla.Structures.Model.Model Model;
        /// <summary>
        /// Holds the single live plugin; OpenTeklaPlugin disposes the previous instance before
        /// creating a new one.
        /// </summary>
        private TeklaPlugin Plugin;
        /// <summary>
        /// Stays null until CheckPluginVersion first runs, so errors raised earlier are logged and
        /// shown but not uploaded.
        /// </summary>
        private CrashReportUploader CrashReporter;
        /// <summary>
        /// Set by the first ApplicationExit call so that the exit and unload events together
        /// request shutdown only once.
        /// </summary>
        private bool IsModalWindowOpen;

        /// <summary>
        /// Static, so the static GetModelInfo can return it; it holds this placeholder until
        /// startup overwrites it with the model name.
        /// </summary>
        private static string ModelInfo = "Model Info";

        /// <summary>
        /// Connects to the open Tekla Structures model, validates the versions and runs the
        /// command passed as the first argument.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [STAThread]
        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            // Stays null when no argument is given, which RunCommand treats as an unsupported
            // command.
            string actionOnStart = null;
            string[] argumentments = e.Args;
            if (argumentments.Any())
            {
                actionOnStart = argumentments[0].ToLower();
            }

            // The message-box and logger services are set up before anything else so later
            // failures can be logged and shown; if this setup throws, the application exits with
            // 1.
            try
            {
                MessageBoxService messageBoxService = new MessageBoxService();
                MessageBoxHelper.SetSession(messageBoxService);
                ErrorLogger errorLogger = new ErrorLogger();
                ActiveSourceRelay.SetSource(errorLogger);
            }
            catch (Exception ex)
            {
                LogImportExportData(ex);
                return;
            }

            // The clear-source command needs no model connection, so it runs and exits with 0
            // before connecting.
            if (actionOnStart == ResourceStrings.LookupString(-337324142))
            {
                RunCommand(actionOnStart);
                TerminateApplication(0);
                return;
            }

            try
            {
                this.Model = new Tekla.Structures.Model.Model();
                // With no open model the application exits with 0 after the message rather than
                // with an error code.
                if (!this.Model.GetConnectionStatus())
                {
                    MessageBox.Show("Please open the Tekla Structures model", ResourceStrings.LookupString(-337354422), MessageBoxButton.OK);
                    TerminateApplication(0);
                    return;
                }
                this.Events = new Tekla.Structures.Model.Events();

                // Both leaving the program and unloading the model route to ApplicationExit;
                // Register starts delivery of the hooked events.
                this.Events.TeklaStructuresExit += (ApplicationExit);
                this.Events.ModelUnloading += ApplicationExit;
                this.Events.Register();

                string plugInVersion = string.Empty;
                // The plugin version is read by reference into the empty string declared above.
                Tekla.Structures.TeklaStructuresSettings.GetAdvancedOption(ResourceStrings.LookupString(-337324055), ref plugInVersion);

                // The fourth argument joins program version, revision date and build number with
                // looked-up separators into one full version string.
                CADVersion cadVersion = new CADVersion(CadProgram.Tekla,
                        ResourceStrings.LookupString(-337324069),
                        Tekla.Structures.TeklaStructuresInfo.GetCurrentProgramVersion(),
                        Tekla.Structures.TeklaStructuresInfo.GetCurrentProgramVersion() + ResourceStrings.LookupString(-337329382) + Tekla.Structures.TeklaStructuresInfo.GetRevisionDate() + ResourceStrings.LookupString(-337324094) + Tekla.Structures.TeklaStructuresInfo.GetBuildNumber(),
                        plugInVersion,
                        null);
                PluginVersion pluginVersion = new PluginVersion(DefaultLabels.GetDefaultTitle());
                ValidationState.Initialize(cadVersion, pluginVersion);
                ErrorHandling.RegisterUnhandledHandler();
                AssemblyLoader.Initialize();

                // The model name is stored before SessionKeyProvider is assigned, so the provider
                // returns it from the start.
                ModelInfo = this.Model.GetInfo().ModelName;
                CommentsPluginBase.SessionKeyProvider = GetModelInfo;
                // The handler's return code becomes the process exit code.
                int state = this.RunCommand(actionOnStart);
                TerminateApplication(state);
            }
            catch (Exception ex)
            {
                LogImportExportData(ex);
            }
            finally
            {
                // Events are unhooked only while the model is still connected and registration
                // actually happened.
                if (this.Model != null && this.Model.GetConnectionStatus())
                {
                    if (this.Events != null)
                    {
                        this.Events.TeklaStructuresExit -= ApplicationExit;
                        this.Events.ModelUnloading -= ApplicationExit;
                        this.Events.UnRegister();
                    }
                }
            }
        }

        /// <summary>
        /// Validates the passed task and executes the corresponding method.
        /// </summary>
        /// <param name="task"></param>
        public int RunCommand(string task)
        {
            // Remains 1 for the null-command case, which matches its shutdown code.
            int returnCode = 1;
            // Lowercased so the comparisons are case-insensitive; a null task stays null and
            // reaches the null branch.
            string command = task?.ToLower();
            if (command == ResourceStrings.LookupString(-337324491))
            {
                returnCode = RecieveBoxListCommand();
            }
            else if (command == ResourceStrings.LookupString(-337324502))
            {
                returnCode = RecieveBoxAddCommand();
            }
            else if (command == ResourceStrings.LookupString(-337324142))
            {
                returnCode = RecieveClearSourceCommand();
            }
            else if (command == ResourceStrings.LookupString(-337324519))
            {
                returnCode = RecieveBoxOpenCommand();
            }
            else if (command == null)
            {
                MessageBox.Show("Unsupported command.", "Error", MessageBoxButton.OK);
                TerminateApplication(1);
            }
            else
            {
                // Unknown commands throw; ApplicationStartup catches this, logs it and exits with
                // 1.
                throw new ArgumentException(ResourceStrings.LookupString(-337324461) + task + ResourceStrings.LookupString(-337324371));
            }
            return returnCode;
        }

        /// <summary>
        /// Receives the call to clear the active source
        /// </summary>
        /// <returns></returns>
        private int RecieveClearSourceCommand()
        {
            ActiveSourceRelay.GetInstance().ClearSource();
            return 0;
        }

        /// <summary>
        /// Receives the call to list the boxes: checks the plugin version and opens the box list of the model's project
        /// </summary>
        /// <returns></returns>
        private int RecieveBoxListCommand()
        {
            // A null stop code means a plugin was created and its version accepted.
            int? stopCode = OpenTeklaPlugin(new PluginRegistry(BasePointHelper.GetMainWindowHandle()));
            if (stopCode.HasValue)
            {
                return stopCode.Value;
            }
            // The plugin is closed after its window has run, and the command reports success.
            this.Plugin.TryClose();
            return 0;
        }

        /// <summary>
        /// Receives the call to add to a box: checks the plugin version, opens the upload window and runs the upload of the model
        /// </summary>
        /// <returns></returns>
        private int RecieveBoxAddCommand()
        {
            // One registry, built from the main window handle, is shared by the plugin and the
            // upload window.
            PluginRegistry registry = new PluginRegistry(BasePointHelper.GetMainWindowHandle());
            int? stopCode = OpenTeklaPlugin(registry);
            if (stopCode.HasValue)
            {
                return stopCode.Value;
            }
            // The upload window reuses the plugin's session view and receives a data provider
            // wrapping the connected model.
            UploadWindowPlugin upload = ComponentHostBase.Create<UploadWindowPlugin>(registry, this.Plugin.GetSessionView(), new object[] { new TeklaModelDataProvider(this.Model) });
            // A missing or cancelled upload window ends the command with 1 before any export
            // starts.
            if (upload == null || !upload.CanContinue())
            {
                return 1;
            }
            // Start runs the export and upload with the model, the upload window and a drawing
            // exporter; the window is closed afterwards.
            new ModelFileNameResolver(this.Model, upload, new DrawingExporter(this.Model)).Start();
            upload.TryClose();
            return 0;
        }

        /// <summary>
        /// Creates the Tekla plugin of the signed-in session and checks the plugin version
        /// </summary>
        /// <param name="registry"></param>
        /// <returns>The exit code when the command ends here: 0 without a session, 1 when the version is not accepted.</returns>
        private int? OpenTeklaPlugin(PluginRegistry registry)
        {
            // Disposing first keeps only one plugin instance alive when several commands run.
            this.Plugin?.Dispose();
            this.Plugin = ComponentHostBase.Create<TeklaPlugin>(registry, ModelLoader.Validating.Load(registry), new object[] { this.Model });
            // No plugin means no session, which counts as a normal end with 0.
            if (this.Plugin == null)
            {
                return 0;
            }
            // A rejected version returns 1; CheckPluginVersion has already requested shutdown.
            if (!CheckPluginVersion(DefaultLabels.GetDefaultTitle(), this.Plugin.GetSessionView().GetSessionOptions()))
            {
                return 1;
            }
            // Null tells the caller to continue with its command.
            return null;
        }

        /// <summary>
        /// Receives the call to open the plugin window
        /// </summary>
        /// <returns></returns>
        private int RecieveBoxOpenCommand()
        {
            // When there is nothing to export, the failure is logged as fatal and the command
            // returns 1 without opening a window.
            if (!ErrorReporter.CanProceed())
            {
                Logger.LogFatal("No data to export", null);
                return 1;
            }
            IntPtr handle = BasePointHelper.GetMainWindowHandle();
            PluginRegistry registry = new PluginRegistry(handle);
            // Opens the plugin window modally over the main window; the command returns 0 once it
            // comes back.
            ConnectionWatcher.OpenModal(registry);
            return 0;
        }

        /// <summary>
        /// Shuts down the app when Tekla Structures exits or the model is unloaded.
        /// </summary>
        private void ApplicationExit()
        {
            Logger.LogDebug("...", null);

            // Later exit or unload events return at once, after the first one has requested
            // shutdown.
            if (this.IsModalWindowOpen)
            {
                return;
            }

            this.IsModalWindowOpen = true;
            try
            {
                // Dispatcher.Invoke runs Shutdown on the application's dispatcher thread,
                // whichever thread raised the event.
                Application.Current.Dispatcher.Invoke(new Action(() => TerminateApplication(0)));
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, because an exception must not escape an
                // event callback.
                Logger.LogError("Error closing from code." + ex.Message, ex);
            }

            Logger.LogDebug("...", null);
        }

        /// <summary>
        /// Checks whether the plugin version is supported and offers to open the download page.
        /// </summary>
        /// <param name="applicationName"></param>
        /// <param name="config"></param>
        /// <returns>False when the application is shutting down.</returns>
        private bool CheckPluginVersion(string applicationName, EnvironmentConfig config)
        {
            // Created once, on first use, from the current upload target's key.
            if (this.CrashReporter == null)
            {
                UploadSpec target = config.CurrentTarget;
                this.CrashReporter = new CrashReportUploader(applicationName, target.Key, 0);
            }

            string message = string.Empty;
            string caption = string.Empty;
            ValidationResult2 status = VersionGate.LoadStatus();
            bool isSupported = status.IsValid();
            // An update is offered only when the outcome is Outdated; an unsupported version takes
            // the first branch instead.
            bool hasUpdate = status.GetOutcome() == ValidationOutcome.Outdated;
            if (!isSupported)
            {
                message = ResourceStrings.LookupString(-337325630) + DefaultLabels.GetDefaultTitle() + ResourceStrings.LookupString(-337326049);
                caption = ResourceStrings.LookupString(-337349569);
            }
            else if (hasUpdate)
            {
                message = ResourceStrings.LookupString(-337325898);
                caption = ResourceStrings.LookupString(-337349240);
            }

            // No message means the version is supported and current, so the method returns true
            // without showing a dialog.
            if (!string.IsNullOrEmpty(message))
            {
                // Yes opens the download site and exits with 1 in both cases. No exits with 1 when
                // the version is unsupported, but returns true when it is only outdated.
                MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    Process.Start(config.GetWebHost());
                    TerminateApplication(1);
                    return false;
                }
                if (!isSupported)
                {
                    TerminateApplication(1);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cleans up resources on application exit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationClosed(object sender, ExitEventArgs e)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337325871), null);
            // Releases the plugin when the application exits, whichever path led there.
            this.Plugin?.Dispose();
        }

        /// <summary>
        /// Logs the exception and uploads its message with the log text when a crash reporter
        /// exists, then shows a generic message and exits with 1.
        /// </summary>
        private void LogImportExportData(Exception ex)
        {
            Logger.LogError("", ex);
            this.CrashReporter?.Upload(ex.Message + ResourceStrings.LookupString(-337367624) + Logger.ReadLogText());
            MessageBox.Show("Something went wrong. Please try again or contact support.", "Error", MessageBoxButton.OK);
            TerminateApplication(1);
        }

        /// <summary>
        /// Termainte Applcation
        /// </summary>
        /// <param name="resultState"></param>
        private void TerminateApplication(int resultState)
        {
            // Application.Shutdown passes resultState on as the process exit code.
            Shutdown(resultState);
        }

        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrator role.
        /// </summary>
        private static bool IsRunningAsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Serves as the session key provider and returns the stored model name, or the placeholder
        /// before startup sets it.
        /// </summary>
        private static string GetModelInfo()
        {
            return ModelInfo;
        }
    }
}
