/*
 * Runs the Tekla plugin as a WPF application. Startup registers the plugin host, reads the first
 * command-line argument and dispatches it through PluginExecution, and the returned code becomes
 * the exit code passed to Shutdown, with 0 meaning success and 1 failure. A "restart" argument is
 * handled before any model access. Every other command first needs a connected Tekla model, hooks
 * Tekla exit and model-unload events so the plugin closes with Tekla, and validates the CAD and
 * plugin versions. Upload opens a host window, builds a JobContext from it and checks version
 * support through ApiService before starting a session.
 */
namespace PririLorExport
{
    using Calbedex.Plugins.Core.Client.Shared.Models;
    using Calbedex.Plugins.Core.Config;
    using Calbedex.Plugins.Core.Validation.VersionValidation;
    using System;
    using System.Linq;
    using System.Security.Principal;
    using System.Windows;
    using Tekla.Structures;
    using Tekla.Structures.Model;
    using MessageBox = System.Windows.MessageBox;

    public sealed partial class PluginApplication : System.Windows.Application
    {
        /// <summary>
        /// Tekla event source, subscribed during startup and unsubscribed in the startup finally
        /// block.
        /// </summary>
        private Events _events;
        private Model _model;
        private WebSocketService _webSocket;
        private ApiService _apiService;
        /// <summary>
        /// Set by the first OnTeklaExit call so that later exit or unload notifications do not
        /// start a second shutdown.
        /// </summary>
        private bool isRestart;
        /// <summary>
        /// Static and read by the DatasetService.GetModelName lambda on each call, so that lambda
        /// always returns the current value rather than one captured at startup.
        /// </summary>
        private static string modelName = "";

        [STAThread]
        private void OnAppStartup(object sender, StartupEventArgs e)
        {
            // Registration comes first; if it fails, the error is reported and startup stops
            // before any argument is read.
            PluginBase p;
            try
            {
                p = new PluginBase();
                PluginHost.Register(p);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return;
            }

            var args = e.Args;
            // Only the first argument counts, lowercased; with no arguments it stays null, which
            // PluginExecution treats as a launch from the Plugins menu.
            var arg = args.Any() ? args[0].ToLower() : null;

            // Restart is dispatched before the Model is created, so it runs even when no model is
            // open.
            if (arg == "restart")
            {
                PluginExecution(arg);
                Shutdown(0);
                return;
            }

            try
            {
                _model = new Model();
                // Without a live model connection nothing else can work, so the app exits with
                // code 0 after telling the user.
                if (!_model.GetConnectionStatus())
                {
                    System.Windows.Forms.MessageBox.Show("Please ensure that a model is open before launching the plugin.", "Unable to connect to Tekla Structures", System.Windows.Forms.MessageBoxButtons.OK);
                    Shutdown(0);
                    return;
                }

                _events = new Events();

                //Shutdown when exiting Tekla or switch models.

                _events.TeklaStructuresExit += OnTeklaExit;
                // Closing Tekla and switching models both end in OnTeklaExit.
                _events.ModelUnloading += OnTeklaExit;
                _events.Register();

                // The current program version appears twice, alone and as "version - revision date
                // - build number".
                var version = new CADVersion(CadProgram.Tekla, Localizer.GetString(-587888681), TeklaStructuresInfo.GetCurrentProgramVersion(), TeklaStructuresInfo.GetCurrentProgramVersion() + " - " +
                    TeklaStructuresInfo.GetRevisionDate() + " - " + TeklaStructuresInfo.GetBuildNumber(), null);

                var pluginVersion = new PluginVersion(TitleInfo.GetGarmezaVersion());

                // A validation failure throws and is handled by the catch below, which shuts down
                // with code 1.
                CadProgramProvider.ValidateVersions(version, pluginVersion);

                Utility.InstallChromium();

                modelName = _model.GetInfo().ModelName;

                DatasetService.GetModelName = () => modelName;

                // The command's return code goes straight to Shutdown as the process exit code.
                var success = PluginExecution(arg);
                Shutdown(success);
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
            finally
            {
                // Handlers are removed only while the model is still connected and the events were
                // created.
                if (_model != null && _model.GetConnectionStatus())
                    if (_events != null)
                    {
                        _events.TeklaStructuresExit -= OnTeklaExit;
                        _events.ModelUnloading -= OnTeklaExit;
                        _events.UnRegister();
                    }
            }
        }

        /// <summary>
        /// Public entry point to the same command dispatch used at startup.
        /// </summary>
        public int RunCommand(string arg)
        {
            return PluginExecution(arg);
        }

        public int PluginExecution(string arg)
        {
            // Starts at 1, so any path that does not set it reports failure.
            var nReturnvalue = 1;
            // Lowercased here as well, so RunCommand callers may pass any casing.
            switch (arg?.ToLower())
            {
                case "upload":
                    nReturnvalue = Upload();
                    break;

                case "exportichub":
                    nReturnvalue = ExportIcHub();
                    break;

                case "restart":
                    nReturnvalue = Restart();
                    break;

                case "about":
                    nReturnvalue = AboutPlugin();
                    break;

                case "testuploadpanel":
                    nReturnvalue = TestUploadPanel();
                    break;

                // A missing argument shuts down with code 1, and 1 is also returned.
                case null:
                    MessageBox.Show("The Tekla 2.0 plugin is not available in the Plugins menu. Use the Tekla 2.0 ribbon at the top of the window to open.", "Invalid sequence", MessageBoxButton.OK);
                    ApplicationExit(1);

                    break;

                default:
                    // In OnAppStartup this exception reaches HandleException, which reports it and
                    // exits with 1.
                    throw new ArgumentException($"Unsupported argument:\r\n{arg}");
            }

            return nReturnvalue;
        }

        /// <summary>
        ///     Uploads the open model.
        /// </summary>
        private int Upload()
        {
            Logger.Info(Localizer.GetString(-587889375));
            // The window is parented to Tekla's main frame; if none is created, the app exits with
            // 0.
            var window = PluginHost.GetCurrent().CreateWindow(Localizer.GetString(-587904275), Tekla.Structures.Dialog.MainWindow.Frame.Handle);
            if (window == null)
            {
                Shutdown(0);
                return 0;
            }

            var context = new JobContext(EnvironmentFactory.Create(window));
            // The provider reads the context's environment each time it is called, not once here.
            PluginSettings.SetEnvironmentProvider(() => context.GetEnvironment());

            // CheckVersionSupport has already called Shutdown(1) when it returns false.
            if (!CheckVersionSupport(window.GetHost(), context))
                return 1;

            ModelObjectEnumerator.AutoFetch = true;

            var useNewUpload = false;
            try
            {
                // The new uploader needs both the plugin-level setting and the user's own flag; if
                // reading either throws, the error is logged and the existing Session upload runs
                // instead.
                useNewUpload = PluginSettings.IsEnabled(PluginConfigKey.UseNewUpload) && UserConfig.GetProperty<bool>(c => c.UseNewUpload);
            }
            catch (Exception ex)
            {
                Logger.ErrorException(Localizer.GetString(-587889344), ex);
            }

            if (useNewUpload)
                return UploadWithNewUploader();

            // Maps Session.Start's result to an exit code: true gives 0, false gives 1.
            return !Session.Start(_model, window, context) ? 1 : 0;
        }

        /// <summary>
        ///     Exports the open model.
        /// </summary>
        private int Export()
        {
            Logger.Info(Localizer.GetString(-587889375));
            var window = PluginHost.GetCurrent().CreateWindow(Localizer.GetString(-587904275), Tekla.Structures.Dialog.MainWindow.Frame.Handle);
            if (window == null)
            {
                Shutdown(0);
                return 0;
            }

            var context = new JobContext(EnvironmentFactory.Create(window));
            PluginSettings.SetEnvironmentProvider(() => context.GetEnvironment());

            if (!CheckVersionSupport(window.GetHost(), context))
                return 1;

            ModelObjectEnumerator.AutoFetch = true;

            return !Session.Start(_model, window, context) ? 1 : 0;
        }

        private int Restart()
        {
            PluginHost.GetCurrent().Restart();

            return 0;
        }

        private int AboutPlugin()
        {
            return 0;
        }

        private int TestUploadPanel()
        {
            // Without a login, the error is logged and 1 is returned before any panel is shown.
            if (!Authorization.IsLoggedIn())
            {
                Logger.Error(Localizer.GetString(-587889230));
                return 1;
            }

            var viewModel = new UploadPanelViewModel();
            WindowLauncher.Show(viewModel);

            return 0;
        }

        /// <summary>
        ///     Checks whether this plugin version is still supported and lets the user fetch a newer one.
        /// </summary>
        /// <returns>false if the plugin should not continue</returns>
        private bool CheckVersionSupport(string host, JobContext context)
        {
            if (_apiService == null)
                _apiService = new ApiService(host, context.Account.Token, 0);

            var message = string.Empty;
            var caption = string.Empty;

            var info = VersionSupport.GetInfo();
            var isSupported = info.IsSupported();
            var isDeprecated = info.Status == SupportStatus.Deprecated;

            // Unsupported takes priority over deprecated; a supported, non-deprecated version
            // leaves the message empty and returns true below.
            if (!isSupported)
            {
                message = Localizer.GetString(-587889567) + TitleInfo.GetGarmezaVersion() + Localizer.GetString(-587889532);
                caption = Localizer.GetString(-587907111);
            }
            else if (isDeprecated)
            {
                message = Localizer.GetString(-587889427);
                caption = Localizer.GetString(-587907192);
            }

            if (string.IsNullOrEmpty(message))
                return true;

            // Yes opens the download URL and exits with 1 in both cases; No stops an unsupported
            // version but lets a deprecated one continue.
            var answer = MessageBox.Show(message, caption, MessageBoxButton.YesNo);
            if (answer == MessageBoxResult.Yes)
            {
                System.Diagnostics.Process.Start(context.GetDownloadUrl());
                Shutdown(1);
                return false;
            }

            if (!isSupported)
            {
                Shutdown(1);
                return false;
            }

            return true;
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            Logger.Debug(Localizer.GetString(-587889838));

            // Releases the web socket and closes the session's main form when the application
            // exits.
            _webSocket?.Dispose();

            Session.MainForm?.Close();
        }

        /// <summary>
        ///     The application shutdown and exits with code.
        /// </summary>
        /// <param name="exitCode">The code in which indicates something happened during plugin execution</param>
        private void ApplicationExit(int exitCode)
        {
            Shutdown(exitCode);
        }

        private void OnTeklaExit()
        {
            Logger.Debug("OnTeklaExit");
            if (isRestart)
                return;

            isRestart = true;

            try
            {
                // Marshals the shutdown onto the application's dispatcher thread, which WPF
                // Application.Shutdown requires.
                Dispatcher.Invoke(
                    () => { ApplicationExit(0); });
            }
            catch (Exception e)
            {
                Logger.ErrorException("OnTeklaExit: Error when shutting plugin down: " + e.Message, e);
            }

            Logger.Debug("OnTeklaExit Complete");
        }

        /// <summary>
        ///     Handles a critical exception that has static content for message and caption. </summary>
        /// <param name="exception">
        ///     exception to handel </param>
        private void HandleException(Exception exception)
        {
            Logger.ErrorException("Unknown Error", exception);

            // Sends the message plus the latest log entry only if ApiService has been created by a
            // version check.
            _apiService?.CaptureExceptionAndContext(exception.Message + "\r\n" + Logger.GetMostRecentLog());

            MessageBox.Show("Please contact Calbedex support, quote any error messages and last log-entry.", "Invalid sequence", MessageBoxButton.OK);

            Shutdown(1);
        }

        private static bool IsUserAdministrator()
        {
            var user = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(user);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
