/*
 * Runs a WPF plugin application for Tekla Structures, driven by a single command-line argument.
 * App_Startup initializes TaskRunner and handles the auth-only command before touching the model.
 * Otherwise it checks the model connection, subscribes to Tekla exit and unload events, validates
 * the CAD and plugin versions, initializes shared services and dispatches to RunCommand, whose
 * result becomes the process exit code. Each path through App_Startup ends in ExitApplication, and
 * App_Exit disposes the resource scope. The model name is cached in a static field and exposed
 * through a provider delegate, and a flag lets OnApplicationExit shut down only once.
 */
using Calbedex.Plugins.Core.Client.Build;
using Calbedex.Plugins.Core.Client.Build.Resources;
using Calbedex.Plugins.Core.Client.Build.Resources.Retry;
using Calbedex.Plugins.Core.Client.Build.Resources.Version;
using Calbedex.Plugins.Core.Client.Build.Windows.Login;
using Calbedex.Plugins.Core.Client.Shared.Services;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Calbedex.Plugins.Core.Client.Build.Enums;
using Calbedex.Plugins.Core.Client.Build.PlugInHandling.Plugins;
using Tekla.Structures;
using Tekla.Structures.Model;
using Calbedex.Plugins.Core.Client.Build.Services;
using Calbedex.Plugins.DataAccess;
using Calbedex.Plugins.Core.Client.Shared.Models;
using PluginsBox.Build.PlugInHandling.Plugins;
using ExportToWebV2.Dialogs;
using ExportToWebV2.UpdateTab.PluginsBox;
using Calbedex.Plugins.Core.Integration.PluginsBoxApi.V2.ModelAdapters.Responses;
using Calbedex.Plugins.Core.Client.Build.Services.PluginsBox;
using PluginsBoxApi.Core.Entities;
using Calbedex.Plugins.Core.Client.Build.Services.UserCredentials;
using Calbedex.Plugins.CoreInterop.Interfaces;
using Calbedex.Plugins.Core.Client.Build.Services.InvocationProgram;
using PluginsBox.Build.PlugInHandling;
using Calbedex.Shard.Discovery.ApiClient.Client;
using ExportToWebV2.UpdateTab.Shard;
using Calbedex.Plugins.Core.Client.Shared.Handlers;
using System.Diagnostics;
using System.Security.Principal;
using ExportToWebV2.Dialogs.ClaimTransfer;

namespace Bootstrap
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public sealed partial class PluginApplication : Application
    {
        /// <summary>
        /// Created only after a successful connection check; the finally block in App_Startup
        /// unregisters it only when it is non-null.
        /// </summary>
        Events events;
        Model model;
        /// <summary>
        /// Disposed in App_Exit; the null-conditional call there tolerates it being unset.
        /// </summary>
        ResourceScope resourceScope;
        /// <summary>
        /// Created lazily by CheckIfPluginIsUpToDate and used by ShowErrorMessageAndExit to report
        /// failures; while it is null, errors are only logged and shown.
        /// </summary>
        PluginSession pluginSession;
        /// <summary>
        /// Set by the first OnApplicationExit call so that TeklaStructuresExit and ModelUnloading
        /// together cause only one shutdown.
        /// </summary>
        bool _exitOnModelUnloadOrTeklaExit = false;

        [STAThread]
        private void App_Startup(object sender, StartupEventArgs e)
        {
            string invocationCommand = null;

            // Only the first argument is used, lowercased so it matches the InvokationCommands
            // constants regardless of case; with no arguments the command stays null and
            // RunCommand reports it.
            if (e.Args.Any())
            {
                invocationCommand = e.Args[0].ToLower();
            }

            try
            {
                // TaskRunner must be initialized before any command runs, including auth-only,
                // because DoOnlyAuthIfPossible calls TaskRunner.GetCurrent().
                WorkerHandle workerHandle = new WorkerHandle();
                TaskRunner.Initialize(workerHandle);
            }
            catch (Exception ex)
            {
                ShowErrorMessageAndExit(ex);
                return;
            }

            // Check run command
            if (invocationCommand == InvokationCommands.AuthOnly)
            {
                // Auth-only runs before any Model is created, so it works without a model
                // connection; its return value is ignored and the exit code is 0.
                RunCommand(invocationCommand);
                ExitApplication(0);
                return;
            }

            try
            {
                model = new Model();

                // Check model and connection        
                if (!model.GetConnectionStatus())
                {
                    // Without a connection the app exits with 0 rather than an error code, and
                    // events is still null, so the finally block skips unregistering.
                    System.Windows.Forms.MessageBox.Show("Connection to Tekla Structures model is not available! Please connect to a Tekla Structures model and try again.", "Export to Web", System.Windows.Forms.MessageBoxButtons.OK);
                    ExitApplication(0);
                    return;
                }

                // Setup model events
                events = new Events();
                // Both handlers are attached before Register so a Tekla exit or model unload
                // during a long-running command shuts the app down.
                events.TeklaStructuresExit += OnApplicationExit;
                events.ModelUnloading += OnApplicationExit;
                events.Register();

                string currentLang = string.Empty;
                TeklaStructuresSettings.GetAdvancedOption("XS_FIRMWARE_LANGUAGE", ref currentLang);   // fetch Tekla language settings
                // The full version string joins version, revision date and build number with dots,
                // e.g. version V, date R and build B give "V.R.B"; the language read above is
                // passed along with it.
                var cadVersion = new Calbedex.Plugins.Core.Validation.VersionValidation.CADVersion(
                    CadProgram.Tekla,
                    "Export to Web",
                    TeklaStructuresInfo.GetCurrentProgramVersion(),
                    TeklaStructuresInfo.GetCurrentProgramVersion() + "." +
                    TeklaStructuresInfo.GetRevisionDate() + "." +
                    TeklaStructuresInfo.GetBuildNumber(),
                    currentLang,
                    null
                    );

                var pluginDetails = new Calbedex.Plugins.Core.Validation.VersionValidation.PluginVersion(VersionInfo.GetVersion());
                // Any exception from validation or the later steps lands in the catch below, which
                // logs it and exits with code 1.
                VersionValidator.Ensure(cadVersion, pluginDetails);

                Initializer.Init();
                // The name is read once and cached; ModelNameHost reads it through GetModelName,
                // so a later change of model is not reflected.
                _modelName = model.GetInfo().ModelName;
                ModelNameHost.ModelNameProvider = GetModelName;

                // RunCommand runs after Initializer.Init and the name provider are set, so
                // commands can rely on both.
                int exitCode = RunCommand(invocationCommand);
                ExitApplication(exitCode);
                return;
            }
            catch (Exception ex)
            {
                ShowErrorMessageAndExit(ex);
                return;
            }
            finally
            {
                // finally also runs after the returns above, so events are unregistered on success
                // and on failure; the connection check avoids calling into a model that has gone
                // away.
                if (model != null && model.GetConnectionStatus() && events != null)
                {
                    //Unregister model events
                    events.TeklaStructuresExit -= OnApplicationExit;
                    events.ModelUnloading -= OnApplicationExit;
                    events.UnRegister();
                }
            }
        }
        /// <summary>
        /// Maps a lowercased command to its handler and returns its exit code, defaulting to 1. A
        /// null command shows a message, requests shutdown with 1 and returns 1; an unknown command
        /// throws, which App_Startup's catch turns into the generic error and exit code 1.
        /// </summary>
        public int RunCommand(string invocationCommand)
        {
            int exitCode = 1;
            // The null-conditional keeps a null command null so it reaches the null branch below
            // instead of throwing.
            var command = invocationCommand?.ToLower();

            if (command == InvokationCommands.Export)
            {
                exitCode = DoExport();
            }
            else if (command == InvokationCommands.StdClaimTransfer)
            {
                exitCode = StdClaimTransfer();
            }
            else if (command == InvokationCommands.AuthOnly)
            {
                exitCode = DoOnlyAuthIfPossible();
            }
            else if (command == InvokationCommands.GetFromBuildingInformation)
            {
                exitCode = DoInvocationFromModel();
            }
            else if (command == null)
            {
                MessageBox.Show("No launch command provided.", "Plugin Error", MessageBoxButton.OK);
                ExitApplication(1);
            }
            else
            {
                throw new ArgumentException("Invalid argument '" + invocationCommand + "'. Please check the Export to Web BIMStandard/Basic.xml file for valid arguments.");
            }
            return exitCode;
        }

        /// <summary>
        /// Runs the current task runner and reports success with 0.
        /// </summary>
        private int DoOnlyAuthIfPossible()
        {
            TaskRunner.GetCurrent().Run();
            return 0;
        }
        
        /// <summary>
        /// Returns 1 when no user is logged in; otherwise shows the owner window service parented
        /// to the main window handle and returns 0.
        /// </summary>
        private int DoInvocationFromModel()
        {
            if (!PrerequisiteChecker.IsUserLoggedIn())
            {
                Logger.LogWarning("Auth from Tekla Model command was called but no user was logged in. Returning", null);
                return 1;
            }
            nint _mainWindowHandle = WindowHandleProvider.GetMainWindowHandle();

            WindowWrapper owner = new WindowWrapper(_mainWindowHandle);
            OwnerWindowService.Show(owner);
            return 0;
        }
        /// <summary>
        /// Handler for both Tekla exit and model unload. The flag makes any later call return
        /// early, and the shutdown runs on the application's dispatcher thread through
        /// Dispatcher.Invoke; an exception there is logged, not rethrown.
        /// </summary>
        private void OnApplicationExit()
        {
            Logger.Log("Trying to exit application", null);
            if (_exitOnModelUnloadOrTeklaExit == true) return;
            _exitOnModelUnloadOrTeklaExit = true;
            try
            {
                Dispatcher.Invoke(delegate
                {
                    // Ensure there is no running executable and the application is closed.
                    ExitApplication(0);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError($"Exception while shutting down. Ex.Message: {ex.Message}", ex);
            }
            Logger.Log("Exiting application", null);
        }

        /// <summary>
        /// Returns false after requesting exit with 1 when the user opens the update page, or when
        /// the license state is invalid whatever the answer; returns true when there is nothing to
        /// report or the user declines a warning. On first call it creates the plugin session from
        /// the config's plugin id.
        /// </summary>
        private bool CheckIfPluginIsUpToDate(string sessionName, PluginInfo pluginInfo)
        {
            if (pluginSession == null)
            {
                PluginConfig config = pluginInfo.Config;
                pluginSession = new PluginSession(sessionName, config.PluginId, 0);
            }

            string message = string.Empty;
            string caption = string.Empty;
            LicenseState licenseState = LicenseStateProvider.GetState();
            bool isValid = licenseState.IsValid();
            bool hasWarning = licenseState.GetLevel() == LicenseLevel.Warning;
            // Invalid state takes precedence over the warning level, since the warning branch runs
            // only when the state is valid.
            if (!isValid)
            {
                message = "New version of " + VersionInfo.GetVersion() +
                    " is available. It is recommended to update to latest version before exporting. Open plugin update page?";
                caption = "Newer version available";
            }
            else if (hasWarning)
            {
                message = "A newer version of the plugin is available. Open plugin update page?";
                caption = "Update available";
            }

            if (!string.IsNullOrEmpty(message))
            {
                MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // The app exits after opening the page so the user can install the update.
                    Process.Start(pluginInfo.GetPluginDetailsUrl());
                    ExitApplication(1);
                    return false;
                }
                if (!isValid)
                {
                    // Always require plugin to be up to date
                    ExitApplication(1);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handler for the application's Exit event, which follows Shutdown.
        /// </summary>
        private void App_Exit(object sender, ExitEventArgs e)
        {
            Logger.Log("Application exit", null);
            resourceScope?.Dispose();
        }

        /// <summary>
        /// Logs the exception, reports the message plus the log path through the session only if
        /// one exists, shows a generic message and requests exit with 1.
        /// </summary>
        private void ShowErrorMessageAndExit(Exception ex)
        {
            Logger.LogError("Error starting program", ex);
            pluginSession?.ReportError(ex.Message + "\n" + Logger.GetLogPath());
            MessageBox.Show("An error occured in plugin. Please try again.", "Plugin Error", MessageBoxButton.OK);
            ExitApplication(1);
            return;
        }

        /// <summary>
        /// Single point for ending the application; the argument becomes the process exit code.
        /// </summary>
        private void ExitApplication(int i)
        {
            Shutdown(i);
        }

        /// <summary>
        /// Default until App_Startup reads the connected model's name.
        /// </summary>
        private static string _modelName = "Unknown Model";
        private static string GetModelName()
        {
            return _modelName;
        }

        /// <summary>
        /// True when the current Windows identity is in the built-in Administrators role.
        /// </summary>
        private static bool IsUserAdministrator()
        {
            //get the currently logged in user
            WindowsIdentity user = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(user);
            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }
    }
}
