/*
 * Hosts a plugin application that reads a command from its first startup argument and runs it,
 * either directly or after connecting to an open Tekla Structures model. In the model path,
 * startup checks the connection, subscribes to Tekla exit and model-unloading events, validates
 * the CAD and plugin versions and initializes the session before dispatching the command through
 * RunCommand. The command's result becomes the process exit code. Any failure goes through
 * HandleException, which logs it, shows a message and shuts down with code 1. The event
 * subscriptions are removed in a finally block so they do not outlive the run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using Tekla.Structures;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
namespace TeklaStructuresPlugin {
	/// <summary>
	/// Interaction logic for PluginApp class.
	/// </summary>
	public sealed partial class PluginApp : Application {
		private Tekla.Structures.Model.Events modelEvents;
		private Tekla.Structures.Model.Model model;
		private ModelWatcher modelWatcher;
		private ErrorReporter errorReporter;
		/// <summary>
		/// Set on the first close notification so that a second notification, from the other
		/// subscribed event, does not request shutdown again.
		/// </summary>
		private bool closingTeklaFromModel = false;

		/// <summary>
		/// Holds a resource default until startup replaces it with the loaded model's name;
		/// GetModelName returns this field.
		/// </summary>
		private static string modelName = ResourceStrings.Get(-905591888);

		/// <summary>
		/// Entry point.
		/// </summary>
		[STAThread]
		private void Application_Startup(object sender, StartupEventArgs events)
		{
			ModelCommand command = null;
			string[] args = events.Args;
			// Lowercased first argument, or null when no arguments were given; a null value
			// reaches the null branch in RunCommand.
			string commandName = args.Any() ? args[0].ToLower() : null;
			try
			{
				command = new ModelCommand();
				CommandRunner.Start(command);
			}
			catch (Exception ex)
			{
				this.HandleException(ex);
				return;
			}
			// Only the command that RunCommand routes to RunStandaloneCommand skips the model
			// connection; every other command, including null, needs a connected model.
			bool runsWithoutModel = commandName == ResourceStrings.Get(-905591718);
			if (runsWithoutModel) {
				this.RunCommand(commandName);
				this.ShutdownApp(0);
			} else {
				try {
				model = new Tekla.Structures.Model.Model();
				if (!model.GetConnectionStatus()) {
					System.Windows.Forms.MessageBox.Show(ResourceStrings.Get(-905591697), ResourceStrings.Get(-905610619), System.Windows.Forms.MessageBoxButtons.OK);
					this.ShutdownApp(0);
					return;
				}
					modelEvents = new Tekla.Structures.Model.Events();
					// Both Tekla exiting and the model unloading are routed to the same handler;
					// Register must follow the subscriptions for them to start firing.
					modelEvents.TeklaStructuresExit += new Tekla.Structures.Model.Events.TeklaStructuresExitDelegate(ClosingTekla);
					modelEvents.ModelUnloading += new Tekla.Structures.Model.Events.ModelLoadDelegate(ClosingTekla);
					modelEvents.Register();
					string advancedOption = string.Empty;
					// The option value is read into a string that starts empty.
					Tekla.Structures.TeklaStructuresSettings.GetAdvancedOption(ResourceStrings.Get(-905591695), ref advancedOption);
					// The detailed version string joins the program version, revision date and
					// build number with resource separators between them.
					var cadVer = new CADVersion(
						CadProgram.Tekla,
						ResourceStrings.Get(-905591805),
						TeklaStructuresInfo.GetCurrentProgramVersion(), string.Concat(new string[] { TeklaStructuresInfo.GetCurrentProgramVersion(), ResourceStrings.Get(-905587096), TeklaStructuresInfo.GetRevisionDate(), ResourceStrings.Get(-905591766), TeklaStructuresInfo.GetBuildNumber() }),
						advancedOption,
						null
					);
					var plugVer = new PluginVersion(VersionInfo.GetVersion());
					// An exception from version validation, session setup or the command itself
					// ends in the catch below, so none of the later steps run.
					VersionChecker.Validate(cadVer, plugVer);
					
					SessionInitializer.Initialize();
					
					modelName = model.GetInfo().ModelName;
					// The provider reads the static field on each call, so callers see the name
					// set just above.
					AppContext.ModelNameProvider = new Func<string>(GetModelName);

					int arg = this.RunCommand(commandName);
					this.ShutdownApp(arg);
				}
				catch (Exception ex)
				{
					this.HandleException(ex);
				}
				finally
				{
					// The handlers are detached only while the model connection still holds.
					if (model != null && model.GetConnectionStatus() && modelEvents != null)
					{
						modelEvents.TeklaStructuresExit -= new Tekla.Structures.Model.Events.TeklaStructuresExitDelegate(ClosingTekla);
						modelEvents.ModelUnloading -= new Tekla.Structures.Model.Events.ModelLoadDelegate(ClosingTekla);
						modelEvents.UnRegister();
					}
				}
			}			
		}
		public int RunCommand(string value)
		{
			// Stays 1 for the null case, which shows a message and requests shutdown with code 1.
			int result = 1;
			// The comparisons below are exact, so each resource key must match the lowercased text
			// of its command.
			string text = value?.ToLower();
			if (text == ResourceStrings.Get(-905591747)) {
				result = this.ImportFromTransactionFile();
			} else if (text == ResourceStrings.Get(-905591758)) {
				result = this.ShowHelp();
			} else if (text == ResourceStrings.Get(-905591718)) {
				result = this.RunStandaloneCommand();
			} else if (text == ResourceStrings.Get(-905591615)) {
				result = this.ShowMainWindow();
			} else if (text == null) {
				MessageBox.Show(ResourceStrings.Get(-905591571), ResourceStrings.Get(-905591673), MessageBoxButton.OK);
				this.ShutdownApp(1);
			} else {
				// An unknown command is thrown, not returned, so it reaches HandleException in the
				// startup code.
				throw new ArgumentException(ResourceStrings.Get(-905591653) + value + ResourceStrings.Get(-905591627));
			}
			return result;
		}
		/// <summary>
		/// Run the command that needs no model.
		/// </summary>
		/// <returns>the exit code.</returns>
		private int RunStandaloneCommand()
		{
			CommandRunner.GetInstance().Run();
			return 0;
		}
		/// <summary>
		/// Show the main window.
		/// </summary>
		/// <returns>the exit code.</returns>
		private int ShowMainWindow()
		{
			// Without privileges the main window is never shown, and the warning plus exit code 1
			// are the only outcome.
			bool notAllowed = !PrivilegeChecker.HasPrivileges();			
			if(notAllowed) {				
				Logger.Warn(ResourceStrings.Get(-905591303), null);
				return 1;
			} else {
				IntPtr handle = HandleFactory.GetMainWindowHandle();
				// The main window handle becomes the owner of the shown window.
				WindowHandleHolder owner = new WindowHandleHolder(handle);
				WindowManager.Show(owner);
				return 0;
			}
		}
		/// <summary>
		/// Window was closed from Tekla. Shutdown.
		/// </summary>
		private void ClosingTekla()
		{
			Logger.Info(ResourceStrings.Get(-905591379), null);
			if (closingTeklaFromModel) return;
			closingTeklaFromModel = true;
			try {
				// Dispatcher.Invoke runs the shutdown synchronously on the UI thread, whatever
				// thread raised the Tekla event; a failure here is logged and not rethrown.
				Current.Dispatcher.Invoke(new Action(ShutdownNormally));
			} catch (Exception ex) {
				Logger.Error(ResourceStrings.Get(-905591226) + ex.Message, ex);
			}
			Logger.Info(ResourceStrings.Get(-905591177), null);
		}
		/// <summary>
		/// Check the license and offer an update.
		/// </summary>
		/// <param name="applicationId">application id.</param>
		/// <param name="updateInfo">the update information.</param>
		/// <returns>true if allowed to continue.</returns>
		private bool CheckLicense(string applicationId, UpdateInfo updateInfo) {
			// The reporter is created once, on the first call, from the application id and the
			// selected item's name.
			if (errorReporter == null) {
				SelectionItem selection = updateInfo.Selection;
				errorReporter = new ErrorReporter(applicationId, selection.Name, 0);
			}
			string message = string.Empty;
			string caption = string.Empty;
			LicenseInfo license = LicenseProvider.GetLicense();
			bool isValid = license.IsValid();
			bool isExpiring = license.GetState() == LicenseState.Expiring;
			if(!isValid) {
				message = ResourceStrings.Get(-905591254) + VersionInfo.GetVersion() + ResourceStrings.Get(-905591097);
				caption = ResourceStrings.Get(-905618962);
			} else if(isExpiring) {
				message = ResourceStrings.Get(-905591106);
				caption = ResourceStrings.Get(-905619169);
			}
			// An empty message means the license is valid and not expiring, so the method returns
			// true without prompting. Yes opens the update address and shuts down with code 1. No
			// stops only an invalid license, while an expiring one continues.
			if(!string.IsNullOrEmpty(message)) {
				MessageBoxResult answer = MessageBox.Show(message, caption, MessageBoxButton.YesNo);
				if(answer == MessageBoxResult.Yes) {
					Process.Start(updateInfo.GetUpdateUrl());
					this.ShutdownApp(1);
					return false;
				}
				if(!isValid) {
					this.ShutdownApp(1);
					return false;
				}
			}
			return true;
		}
		private void ShutdownApp(int exitCode) {
			Shutdown(exitCode);
		}
		private void ShutdownNormally() {
			this.ShutdownApp(0);
		}
		/// <summary>
		/// Application exit event. Dispose everything.
		/// </summary>
		private void Application_Exit(object sender, ExitEventArgs events)
		{

			Logger.Info(ResourceStrings.Get(-905591015), null);
			// The watcher may never have been created, hence the null-conditional call.
			modelWatcher?.Dispose();
		}

		/// <summary>
		/// Handle an exception by showing a message box and closing window.
		/// </summary>
		/// <param name="exception">Exception that was thrown.</param>
		private void HandleException(Exception exception)
		{

			Logger.Error(ResourceStrings.Get(-905590983), exception);
			// Reporting is skipped while no reporter exists; the log file path is appended to the
			// exception message.
			errorReporter?.Report(exception.Message + ResourceStrings.Get(-905627448) +
				Logger.GetLogFilePath());
			MessageBox.Show(ResourceStrings.Get(-905590847), ResourceStrings.Get(-905591673), MessageBoxButton.OK);
			this.ShutdownApp(1);
		}

		/// <summary>
		/// Check current user is administrator.
		/// </summary>
		/// <returns>true if the user is an administrator.</returns>
		private static bool IsAdministrator() {
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal principal = new WindowsPrincipal(identity);

			// True only when the current Windows identity is in the built-in Administrators role.
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		private static string GetModelName() {
			return modelName;
		}
	}
}
