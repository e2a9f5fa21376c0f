/*
 * Runs a WPF application that reads its first command-line argument, dispatches it to one tab or
 * action, and shuts down with that action's exit code: 0 for success and 1 for failure. OnStartup
 * handles the showUnknownTab command before touching the model. For every other command it
 * connects to the Tekla model, registers model exit and unloading callbacks, creates the client
 * info, stores the model name for a static lookup, and then calls RunCommand. The model, service
 * and export client live in fields so that the tab methods, AttemptAuthenticate_le,
 * HandleFatalErrors and OnExit can share them.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using PluginCore.RPC;
using Tekla.Structures;
using Tekla.Structures.Model;
using MessageBox = System.Windows.MessageBox;

namespace App.ExportWizard
{
    public sealed partial class PluginApplication : Application
    {
        /// <summary>
        /// Guard set by the first CleanupModelLinked call, so repeated exit or unloading callbacks
        /// request shutdown only once.
        /// </summary>
        bool _isInitialized = false;

        private Events _events;
        private Model _model;
        /// <summary>
        /// Each image-choice run replaces this service, disposing the previous one first, and
        /// OnExit disposes it too.
        /// </summary>
        private ObjectBasedServiceModel? _service;
        /// <summary>
        /// Created on the first authentication and reused afterwards, so later token and interval
        /// values do not replace the first ones.
        /// </summary>
        private ExportClient? _watcher;
        /// <summary>
        /// Static so that the static GetModelName can serve as the lookup delegate.
        /// </summary>
        private static string _modelName = "";
        
        [STAThread]
        void OnStartup(object sender, StartupEventArgs e)
        {
            string[] args = e.Args;
            // Only the first argument is used, and it is lowercased so command matching ignores
            // case. With no arguments the value is null, which RunCommand answers with a message
            // and exit code 1.
            string? commandIn = args.Any() ? args[0].ToLower() : null;
            
            // The unknown tab needs no model connection, so it runs before any Model is created.
            bool willExitEarly = commandIn == Commands.showUnknownTab;
            if (willExitEarly)
            {
                RunCommand(commandIn);
                ExitAppGracefully_le(0);
                return;
            }

            try
            {
                _model = new Model();
                if (!_model.GetConnectionStatus())
                {
                    System.Windows.Forms.MessageBox.Show("Tekla is not open. ModelId cannot be retrieved", "ModelId could not be retrieved", System.Windows.Forms.MessageBoxButtons.OK);
                    ExitAppGracefully_le(0);
                    return;
                }
                
                _events = new Events();
                // Both the program exit and the model unloading route to the same cleanup, which
                // shuts the application down.
                _events.TeklaStructuresExit += CleanupModelLinked;
                _events.ModelUnloading += CleanupModelLinked;
                _events.Register();
                
                string teklaInfo = "Tekla " + TeklaStructuresInfo.GetCurrentProgramVersion();
                string buildNum = TeklaStructuresInfo.GetBuildNumber();
                AppInfo.CreateClient(CADServiceCommandsCADProgramEnum.Tekla, buildNum, teklaInfo, Constant.productId);
                
                _modelName = _model.GetInfo().ModelName;
                ICommentHost.ModelIdLookup = GetModelName;
                
                // Any ArgumentException from an unrecognised command is caught below and reported
                // through HandleFatalErrors, giving exit code 1.
                int exitValue = RunCommand(commandIn);
                ExitAppGracefully_le(exitValue);
            }
            catch (Exception excep)
            {
                HandleFatalErrors(excep);
            }
            finally
            {
                // Unsubscribes only while the model connection is still live and the events object
                // was created.
                if (_model != null && _model.GetConnectionStatus())
                {
                    if (_events != null)
                    {
                        _events.TeklaStructuresExit -= CleanupModelLinked;
                        _events.ModelUnloading -= CleanupModelLinked;
                        _events.UnRegister();
                    }
                }
            }
        }

        private void OnExit(object sender, ExitEventArgs e)
        {
            DialogService.GetInstance().Log("Application exiting", null, false, false);
            // The service may hold model resources, so it is released before the process ends.
            _service?.Dispose();
            DrawingHelper.CurrentForm?.Close();
        }
        
        public int RunCommand(string? commandIn)
        {
            // Starts at failure, so the null case ends with 1 unless a branch assigns another
            // value.
            int exitValue = 1;
            switch (commandIn?.ToLower())
            {
                case null:
                    MessageBox.Show("Tekla is not open. ModelId cannot be retrieved", "ModelId could not be retrieved", MessageBoxButton.OK);
                    ExitAppGracefully_le(1);
                    break;
                
                case Commands.configHandler:
                    exitValue = RunTeklaTab_le();
                    break;
                
                case Commands.showImageModifyTab:
                    exitValue = RunImageChoiceTab_le();
                    break;
                
                case Commands.showUnknownTab:
                    exitValue = RunOnLoadException_le();
                    break;
                
                case Commands.runReferenceSelect:
                    exitValue = RunUnknownRun_le();
                    break;
                
                case Commands.runConflict:
                    exitValue = RunConflict_le();
                    break;
                
                default:
                    throw new ArgumentException("Unable to run tab: " + commandIn);
            }
            return exitValue;
        }

        private int RunUnknownRun_le()
        {
            return 0;
        }
        
        private int RunConflict_le()
        {
            return 0;
        }

        private int RunTeklaTab_le()
        {
            DialogService.GetInstance().Log("Running model-dependent tab", null, false, false);
            
            // A null result means the login window closed without a sign-in, which counts as a
            // normal exit with code 0.
            LoginWindow.LoginResultEventArgs? result = TabUtils.ShowLoginWindow("Sign in", Tekla.Structures.Dialog.MainWindow.Frame.Handle);
            if (result == null)
            {
                ExitAppGracefully_le(0);
                return 0;
            }
            
            ConfigObject config = new ConfigObject(result.GetEmail());
            // On failure AttemptAuthenticate_le has already requested Shutdown(1), so this only
            // returns.
            if (!AttemptAuthenticate_le(result.GetAccessToken(), config.GetDefaultValues().GetInitialInterval()))
                return 1;
            
            ModelObjectEnumerator.AutoFetch = true;
            
            // Maps the export result to an exit code: true gives 0 and false gives 1.
            int exitVal = DrawingHelper.ExportDrawings(_model, result, config) ? 0 : 1;
            return exitVal;
        }

        private int RunImageChoiceTab_le()
        {
            DialogService.GetInstance().Log("Running model-independent tab", null, false, false);
            
            // Disposes any earlier service before a new one replaces it in the field.
            _service?.Dispose();
            
            bool hasModel = MyImageExporter.HasOpenModel();
            if (!hasModel)
            {
                DialogService.GetInstance().Log($@"Showing {nameof(Commands.showUnknownTab)} to indicate there is no model loaded", null, false, true);
                return 1;
            }
                
            _service = ObjectBasedServiceModel.New<ObjectBasedServiceModel>(_model, Array.Empty<object>());
            // A null service returns 0 and shows no tab.
            if (_service == null)
                return 0;
            
            LoginWindow.LoginResultEventArgs data = _service.FindTabData();
            DefaultValues defaults = _service.GetDefaultValues();
            // The access token comes from the service's stored tab data rather than from a login
            // window.
            if (!AttemptAuthenticate_le(data.GetAccessToken(), defaults.GetInitialInterval()))
                return 1;
            
            _service.ShowModifyTab();
            
            return 0;
        }

        private int RunOnLoadException_le()
        {
            TabUtils.ShowUnknownTab();
            return 0;
        }

        private void CleanupModelLinked()
        {
            DialogService.GetInstance().Log("Teklas shutdown", null, false, false);
            // Later callbacks return here after logging, because one shutdown request is enough.
            if (_isInitialized) return;
            _isInitialized = true;
            
            try
            {
                // These callbacks are not guaranteed to arrive on the UI thread, so
                // Dispatcher.Invoke runs ExitWithSuccess on the thread that owns the Application,
                // where Shutdown must be called.
                Current.Dispatcher.Invoke(new Action(ExitWithSuccess));
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so they do not escape back into the event
                // callback.
                var exception = e;
                DialogService.GetInstance().Log($@"Something went wrong in Events {exception.Message}", exception, false, false);
            }
            
            DialogService.GetInstance().Log("Exiting Events", null, false, false);
        }
        
        /// <summary>
        /// Validates user and requests
        /// </summary>
        private bool AttemptAuthenticate_le(string accessToken, string interval)
        {
            // The null-coalescing assignment builds the client only when none exists yet.
            _watcher ??= new ExportClient(accessToken, interval);

            bool isAuth = ServiceApi.Authenticate(_watcher, Constant.productId, true);
            if (!isAuth)
            {
                DialogService.GetInstance().Log($@"User is not authenticated. Product Id: {Constant.productId}", null, false, true);
                ExitAppGracefully_le(1);
                return false;
            }

            return true;
        }

        private void HandleFatalErrors(Exception ex)
        {
            DialogService.GetInstance().Log(
                $@"Fatal error: {ex.Message}, {ex.TargetSite}, Stack Trace: {ex.StackTrace}",
                ex,
                false,
                true
            );
            // Sends the error together with the full accumulated log text, but only once an export
            // client exists.
            _watcher?.LogError(ex.Message + '\n' + DialogService.GetInstance().GetLogText());
            
            MessageBox.Show(Constant.fatalErrorMsg, "Message", MessageBoxButton.OK);
            ExitAppGracefully_le(1);
        }

        /// <summary>
        /// Shutdown only requests the exit and returns, so callers add their own return right after
        /// calling this.
        /// </summary>
        private void ExitAppGracefully_le(int value) => Shutdown(value);
        
        static bool IsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        
        /// <summary>
        /// Return model name
        /// </summary>
        private static string GetModelName() => _modelName;

        /// <summary>
        /// Parameterless wrapper so it can be passed to Dispatcher.Invoke as an Action.
        /// </summary>
        private void ExitWithSuccess() => ExitAppGracefully_le(0);
    }
}
