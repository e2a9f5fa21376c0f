using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using Tekla.Structures;
using Tekla.Structures.Model;

namespace ChangeSummary
{
	public sealed partial class TeklaPluginApp : System.Windows.Application
	{
		public TeklaPluginApp()
		{
		}

		#region Events

		private Events m_Events;
		private Tekla.Structures.Model.Model m_model;

		#endregion

		#region Others

		private ProcessMonitor _processMonitor;
		private ExportService _exportService;
		private bool _exitCalled = false;

		#endregion

		#region Methods

		private static string _modelName = "CalbedexPluginEmptyModel";
		[STAThread()]
		private void onStartUp(object sender, System.Windows.StartupEventArgs e)
		{
			TaskRunner taskRunner = null;

			var args = e.Args;
			string sourceArg = args.Any() ? args[0].ToLower() : null;

			try
			{
				taskRunner = new TaskRunner();
				PluginRunner.lzk(taskRunner);
            } 
			catch (Exception err)
			{
				QuickFail(err);
				return;
			}

            // If this is a version request then return immediately
            if (sourceArg == "-checkversion")
            {
                RunCommand(sourceArg);
                ShutDown(0);
                return;
            }

            try
			{
				m_model = new Tekla.Structures.Model.Model();
				if (!m_model.GetConnectionStatus())
				{
                    System.Windows.Forms.MessageBox.Show("Please connect all models to the Model Sharing Service for the plugin to run correctly.", "Tekla Connection failed", System.Windows.Forms.MessageBoxButtons.OK);
                    ShutDown(0);
					return;
				}
				m_Events = new Tekla.Structures.Model.Events();
				m_Events.TeklaStructuresExit += new Events.TeklaStructuresExitDelegate(OnTeklaStructuresExit);
				m_Events.ModelUnloading += new Events.ModelLoadDelegate(OnTeklaStructuresExit);
				m_Events.Register();

				var cadVersion = new CADVersion(CadProgram.Tekla, "CalbedexTeklaPlugin", TeklaStructuresInfo.GetCurrentProgramVersion(), string.Concat(new string[] { TeklaStructuresInfo.GetCurrentProgramVersion(), StringTable.GetString(2140972678), TeklaStructuresInfo.GetRevisionDate(), StringTable.GetString(2140967597), TeklaStructuresInfo.GetBuildNumber() }), null);
				PluginVersion pluginVersion = new PluginVersion(BuildInfo.izy());
				CadProgramFactory.grr(cadVersion, pluginVersion);
				azs.mos();

				_modelName = m_model.GetInfo().ModelName;
				ContextHolder.dfv = GetModelName;

				int result = RunCommand(sourceArg);

                ShutDown(result);
			}
			catch (Exception error)
			{
				QuickFail(error);
			}
			finally
			{
				if (m_model != null && m_model.GetConnectionStatus() && m_Events != null)
				{
					m_Events.TeklaStructuresExit -= new Events.TeklaStructuresExitDelegate(OnTeklaStructuresExit);
					m_Events.ModelUnloading -= new Events.ModelLoadDelegate(OnTeklaStructuresExit);
					m_Events.UnRegister();
				}
			}
		}
	
		public int RunCommand(string sourceArg)
		{
			int result = 1;
			string command = sourceArg?.ToLower();
			if (command == StringTable.GetString(2140967770))
			{
				result = UploadModel();
			}
			else if (command == StringTable.GetString(2140967765))
			{
				result = RunSecondaryCommand();
			}
			else if (command == "-checkversion")
			{
				result = RunVersionCheck();
			}
			else if (command == StringTable.GetString(2140967750))
			{
				result = RunEmptyCommand();
			}
			else if (command == StringTable.GetString(2140967798))
			{
				result = RunInstaller();
			}
			else if (command == null)
			{
				System.Windows.MessageBox.Show(StringTable.GetString(2140967706), StringTable.GetString(2140967728), MessageBoxButton.OK);
				ShutDown(1);
			}
			else
			{
				throw new ArgumentException(StringTable.GetString(2140967724) + sourceArg + StringTable.GetString(2140967874));
			}
			return result;
		}

		private int RunEmptyCommand()
		{
			return 0;
		}

		private int UploadModel()
		{
			Logger.fvw(StringTable.GetString(2140967030), null);
			WindowFinder window = PluginRunner.lzq().__ne5caa78df52f585f8d33f129(StringTable.GetString(2140954549), Tekla.Structures.Dialog.MainWindow.Frame.Handle);
			if (window == null)
			{
				ShutDown(0);
				return 0;
			}

			EnvironmentClient environmentClient = new EnvironmentClient(apb.kld(window));
			PluginEnvironment.fxv(() => environmentClient.pos());
			if (!CheckPluginStatus(window.pdk(), environmentClient))
			{
				return 1;
			}

			ModelObjectEnumerator.AutoFetch = true;
			bool useNewUpload = false;
			try
			{
				useNewUpload = PluginEnvironment.fxr(PluginConfigKey.UseNewUpload) && UserConfig.GetProperty<bool>(config => config.UseNewUpload);
			}
			catch (Exception e)
			{
				Logger.fvy(StringTable.GetString(2140966933), e);
			}

			if (useNewUpload)
			{
				return UploadWithNewUploader();
			}
			return ModelUploader.inf(m_model, window, environmentClient) ? 0 : 1;
		}

		private int UploadModelLegacy()
		{
			Logger.fvw(StringTable.GetString(2140967030), null);
			WindowFinder window = PluginRunner.lzq().__ne5caa78df52f585f8d33f129(StringTable.GetString(2140954549), Tekla.Structures.Dialog.MainWindow.Frame.Handle);
			if (window == null)
			{
				ShutDown(0);
				return 0;
			}

			EnvironmentClient environmentClient = new EnvironmentClient(apb.kld(window));
			PluginEnvironment.fxv(() => environmentClient.pos());
			if (!CheckPluginStatus(window.pdk(), environmentClient))
			{
				return 1;
			}

			ModelObjectEnumerator.AutoFetch = true;
			return ModelUploader.inf(m_model, window, environmentClient) ? 0 : 1;
		}

		private int RunVersionCheck()
		{
			PluginRunner.lzq().__n96558d96d480a2199bcd2fbc();
			return 0;
		}

		private int RunInstaller()
		{
			if (!AdminChecker.neu())
			{
				Logger.fvz(StringTable.GetString(2140967143), null);
				return 1;
			}
			InstallerDialog dialog = new InstallerDialog();
			DialogService.mku(dialog);
			return 0;
		}

		private void OnTeklaStructuresExit()
		{
			Logger.fvv("Exiting Tekla Shutdown", null);
            if (_exitCalled)
			{
				return;
			}
            _exitCalled = true;
            try
			{
				Current.Dispatcher.Invoke(() => ShutDown(0));
			}
			catch (Exception e)
			{
				Logger.fvy("Error on Teklastructures exit: " + e.Message, e);
			}

            Logger.fvv("Exiting Tekla Finished", null);
		}

		private bool CheckPluginStatus(string name, EnvironmentClient environmentClient)
		{
			if (_exportService == null)
			{
				ModelSettings settings = environmentClient.sav;
				_exportService = new ExportService(name, settings.rvx, 0);
			}

			string confirmationMessage = string.Empty;
			string confirmationLabel = string.Empty;
			LicenseStatus licenseStatus = LicenseService.gqr();
			bool isSupported = licenseStatus.hga();
			bool isDeprecated = licenseStatus.Status == SupportLevel.Deprecated;

			if (!isSupported)
			{
				confirmationMessage = StringTable.GetString(2140967222) + BuildInfo.izy() + StringTable.GetString(2140967369);
				confirmationLabel = StringTable.GetString(2140940929);
			}
			else if (isDeprecated)
			{
				confirmationMessage = StringTable.GetString(2140967330);
				confirmationLabel = StringTable.GetString(2140941008);
			}

			if (!string.IsNullOrEmpty(confirmationMessage))
			{
				MessageBoxResult answer = System.Windows.MessageBox.Show(confirmationMessage, confirmationLabel, MessageBoxButton.YesNo);
				if (answer == MessageBoxResult.Yes)
				{
					Process.Start(environmentClient.pom());
					ShutDown(1);
					return false;
				}
				if (!isSupported)
				{
					ShutDown(1);
					return false;
				}
			}

			return true;
		}

		private void OnExit(object sender, ExitEventArgs e)
		{
			Logger.fvv(StringTable.GetString(2140968455), null);
			_processMonitor?.Dispose();
			ModelUploader.imy?.Close();
		}

		private void QuickFail(Exception error)
		{
			Logger.fvy(StringTable.GetString(2140968487), error);
			_exportService?.__nda5a57be9bae4dbc9409dc6a(error.Message + StringTable.GetString(2140959594) + Logger.fwk());
			System.Windows.MessageBox.Show(StringTable.GetString(2140968655), StringTable.GetString(2140967728), MessageBoxButton.OK);
			ShutDown(1);
		}

		private void ShutDown(int result)
        {
            Shutdown(result);
		}

		private static bool IsAdministrator()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal principal = new WindowsPrincipal(identity);
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		private static string GetModelName()
		{
			return _modelName;
		}
		#endregion

		#region Properties

		private bool _InitializeComponentCalled;

		[System.Diagnostics.DebuggerNonUserCode()]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeApp()
		{
			if (_InitializeComponentCalled)
				return;
			_InitializeComponentCalled = true;
			this.Startup += onStartUp;
            this.Exit += OnExit;
            System.Uri resourceLocater = new System.Uri(StringTable.GetString(2140968600), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
		}

        [STAThread()]
		[System.Diagnostics.DebuggerNonUserCode()]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public static void Main()
		{
			var app = new TeklaPluginApp();
			app.InitializeApp();
			app.Run();
		}
		#endregion
	}
}
