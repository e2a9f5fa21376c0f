using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Calbedex.Plugins.Core.RPC;
using Application = System.Windows.Application;
using MessageBoxButton = System.Windows.MessageBoxButton;

namespace a {
    public sealed partial class PluginApplication : Application {
        Tekla.Structures.Model.Events? Ev;
        Tekla.Structures.Model.Model? Model;
        SessionHandle? MF;
        LevelService? FV;

        bool loaded;
        bool active = false;

        [STAThread]
        void OnStartup(object sender, StartupEventArgs e) {
            string? arg = e.Args.Any() ? e.Args[0].ToLower() : null;

            try {
                MainWorkflow ap = new MainWorkflow();
                PluginHost.kpd(ap);
            } catch (Exception ag) {
                HandleError(ag);
                return;
            }

            if (arg == StringTable.GetString(258916124)) {
                RunCommand(arg);
                LoadDynamicInputParameters(0);
                return;
            }

            try {
                Model = new Tekla.Structures.Model.Model();

                if (!Model.GetConnectionStatus()) {
                    System.Windows.Forms.MessageBox.Show(StringTable.GetString(258916329), StringTable.GetString(258878810), System.Windows.Forms.MessageBoxButtons.OK);
                    LoadDynamicInputParameters(0);
                    return;
                }

                Ev = new Tekla.Structures.Model.Events();
                Ev.TeklaStructuresExit += OnModelClosing;
                Ev.ModelUnloading += OnModelClosing;
                Ev.Register();

                string TVersion = StringTable.GetString(258916291) + Tekla.Structures.TeklaStructuresInfo.GetCurrentProgramVersion();
                string bn = Tekla.Structures.TeklaStructuresInfo.GetBuildNumber();
                CADServiceCommandsCADProgramEnum Program = CADServiceCommandsCADProgramEnum.Tekla;
                string AddinVersion = ProductSettings.eiz();
                string? sv = null;

                CadReporter.dmg(Program, bn, TVersion, AddinVersion, sv);

                modelName = Model.GetInfo().ModelName;
                ModelNameProvider.gbu = GetModelName;

                int returnValue = RunCommand(arg);
                LoadDynamicInputParameters(returnValue);
                
            } catch (Exception ag) {
                HandleError(ag);
            } finally {
                if (Model is not null)
                    if (Model.GetConnectionStatus() && Ev is not null) {
                        Ev.TeklaStructuresExit -= OnModelClosing;
                        Ev.ModelUnloading -= OnModelClosing;
                        Ev.UnRegister();
                    }
            }
        }

        public int RunCommand(string? commandparameter) {
            int returnValue = 1;
            string? command = commandparameter?.ToLower();
            if (command == StringTable.GetString(258916304)) {
                returnValue = Publish();
            } else if (command == StringTable.GetString(258916317)) {
                returnValue = CloseCommand();
            } else if (command == StringTable.GetString(258916124)) {
                returnValue = CheckEss();
            } else if (command == StringTable.GetString(258916268)) {
                returnValue = DeleteOldLog();
            } else if (command == StringTable.GetString(258916284)) {
                returnValue = Settings();
            } else if (command == StringTable.GetString(258916236)) {
                returnValue = ShowLicense();
            } else if (command == null) {
                MessageBox.Show(StringTable.GetString(258915936), StringTable.GetString(258915914), MessageBoxButton.OK);
                LoadDynamicInputParameters(1);
            } else {
                throw new ArgumentException(StringTable.GetString(258915926) + commandparameter + StringTable.GetString(258915896));
            }

            return returnValue;
        }

        int DeleteOldLog() {
            int result = 0;
            return result;
        }

        int Settings() => 0;

        int Publish() {
            Diagnostics2.bch().bcm(StringTable.GetString(258916035), null, false, true);
            PickResult? api = PluginHost.kpj().__n2bb726c3108aa401063e5094(StringTable.GetString(258882903), Tekla.Structures.Dialog.MainWindow.Frame.Handle);
            bool noSelection = api == null;
            if (noSelection) {
                LoadDynamicInputParameters(0);
                return 0;
            }

            UpdateInfo PI = new UpdateInfo(api.lje());

            bool act = CheckVersion(api.ljc(), PI);
            if(!act) {
                return 1;
            }

            Tekla.Structures.Model.ModelObjectEnumerator.AutoFetch = true;
            int flag = ViewChecks.brz(Model, api, PI) ? 0 : 1;

            return flag;
        }

        int CheckEss() {
            PluginHost.kpj().__ned02569083cff22dfe21f85c();
            return 0;
        }

        int ShowLicense() {
            bool denied = !PermissionCheck.hzc();
            if (denied){
                Diagnostics2.bch().bcm(StringTable.GetString(258916021), null, false, true);
                return 1;
            }

            LicenseWindow window = new LicenseWindow();
            WindowService.dou(window);
            return 0;
        }

        void OnModelClosing() {
            Diagnostics2.bch().bcm(StringTable.GetString(258914657), null, false, true);
            bool vf = this.active;
            if(vf){ return; }
            this.active = true;
            try {
                Current.Dispatcher.Invoke(new Action(CloseFromDispatcher));
            } catch (Exception m) {
                Diagnostics2.bch().bcm(StringTable.GetString(258914634) + m.Message, m, false, true);
            }

            Diagnostics2.bch().bcm(StringTable.GetString(258914619), null, false, true);
            return;
        }

        bool CheckVersion(string? address, UpdateInfo PI) {
            ProductInfo product = default;
            if(FV == null) { 
                product = PI.nya;
                FV = new LevelService(address, product.nyv); 
            }
            ResponseVersionInfo versionInfo = null;
            string message = string.Empty;
            string caption = string.Empty;
            MessageBoxResult result = MessageBoxResult.None;
            versionInfo = FV.jwa(ProductSettings.eiz());
            if (!versionInfo.VersionValid) {
                message = StringTable.GetString(258877099) + ProductSettings.eiz() + StringTable.GetString(258877072);
                caption = StringTable.GetString(258875703);
            } else if (versionInfo.NewVersionAvailable) {
                message = StringTable.GetString(258875900);
                caption = StringTable.GetString(258875807);
            }
            if (!string.IsNullOrEmpty(message)) {
                result = MessageBox.Show(message, caption, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes) {
                    Process.Start(PI.hzt());
                    LoadDynamicInputParameters(1);
                    return false;
                }else if(!versionInfo.VersionValid) {
                    LoadDynamicInputParameters(1);
                    return false;
                }
            }
            return true;
        }

        void OnExit(object sender, ExitEventArgs e) {
            Diagnostics2.bch().bcm(StringTable.GetString(258914790), null, false, true);

            MF?.Dispose();
            ((System.Windows.Forms.Form)ViewChecks.brr)?.Close();
            return;
        }

        void HandleError(Exception customException) {
            Diagnostics2.bch().bcm(string.Format(StringTable.GetString(258914758), customException.Message, customException.TargetSite, customException.StackTrace), customException, false, true);

            FV?.jvu(customException.Message + StringTable.GetString(258872391) + Diagnostics2.bch().bcv());

            MessageBox.Show(StringTable.GetString(258914746), StringTable.GetString(258915914), MessageBoxButton.OK);

            LoadDynamicInputParameters(1);
            return;
        }

        void LoadDynamicInputParameters(int exitCode) {
            Shutdown(exitCode);
        }

        void CloseFromDispatcher() => LoadDynamicInputParameters(0);

        static string modelName = StringTable.GetString(258916098);
        static string GetModelName() => modelName;


        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void LoadComponents() {
            if (this.loaded) {
                return;
            }
            this.loaded = true;
            this.Startup += new StartupEventHandler(OnStartup);
            this.Exit += new ExitEventHandler(OnExit);
            Uri resourceLocater = new Uri(StringTable.GetString(258914409), UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [STAThread]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public static void Main() {
            PluginApplication app = new PluginApplication();
            app.LoadComponents();
            app.Run();
        }
    }
}
