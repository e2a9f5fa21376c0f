using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Web.WebView2.Core;

namespace a
{
    public sealed class dje_q3THD8GL2Q64WDMSAEHH2JCPXDSC6P2HK4A4GGQMZQGDV7LFBCHUZC548ZK7XHVWWLG4L9M46GMTZ33EQHF6HTRPY838G5XEVKPQVX7A_ejd : System.Windows.Controls.UserControl, lx, bp, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private cz completed;
        private System.EventHandler nextEnabledChanged;
        private bool contentLoaded;
        public dje_q3THD8GL2Q64WDMSAEHH2JCPXDSC6P2HK4A4GGQMZQGDV7LFBCHUZC548ZK7XHVWWLG4L9M46GMTZ33EQHF6HTRPY838G5XEVKPQVX7A_ejd() : base()
        {
            InitializeComponent();
            kfm(new dje_q3THD8GL2Q64WDMSAEHH2JCPXDSC6P2HK4A4GGQMZQGDV7LFBCHUZC548ZK7XHVWWLG4L9M46GMTZ33EQHF6HTRPY838G5XEVKPQVX7A_ejd.aqd());
            kfl().kga((object x, System.EventArgs y) =>
            {
                System.EventHandler handler = this.nextEnabledChanged;
                if (handler != null)
                {
                    handler(x, y);
                }
                return;
            });
        }
        public aqd kfl()
        {
            return (aqd)this.DataContext;
        }
        public void kfm(aqd x)
        {
            this.DataContext = x;
        }
        public dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd Options
        {
            get
            {
                return kfl().Options;
            }
            set
            {
                kfl().Options = value;
            }
        }
        public sealed class aqd : gx, bp
        {
            private bool nextEnabled;
            private abw<aip> list;
            private System.EventHandler nextEnabledChangedHandlers;
            private dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd options;
            private System.ComponentModel.AsyncOperation asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation(null);
            public aqd() : base()
            {

            }
            public void kga(System.EventHandler x)
            {
                System.EventHandler current = nextEnabledChangedHandlers;
                System.EventHandler original;
                do
                {
                    original = current;
                    System.EventHandler combined = (System.EventHandler)(System.Delegate.Combine(original, x));
                    current = System.Threading.Interlocked.CompareExchange(ref nextEnabledChangedHandlers, combined, original);
                }
                while ((object)current != (object)original);
            }
            public void kgb(System.EventHandler x)
            {
                System.EventHandler current = nextEnabledChangedHandlers;
                System.EventHandler original;
                do
                {
                    original = current;
                    System.EventHandler removed = (System.EventHandler)(System.Delegate.Remove(original, x));
                    current = System.Threading.Interlocked.CompareExchange(ref nextEnabledChangedHandlers, removed, original);
                }
                while ((object)current != (object)original);
            }
            public abw<aip> List
            {
                get
                {
                    return list;
                }
                set
                {
                    if ((object)list == (object)value)
                        return;
                    list = value;
                    __n3f3f8fb8446bca92598e7400(StringTable.GetString(1609438673));
                }
            }
            public bool NextEnabled
            {
                get
                {
                    return nextEnabled;
                }
                set
                {
                    if (nextEnabled == value)
                        return;
                    nextEnabled = value;
                    __n3f3f8fb8446bca92598e7400(StringTable.GetString(1609440795));
                    asyncOperation.Post((object state) =>
                    {
                        System.EventHandler handlers = nextEnabledChangedHandlers;
                        if (handlers != null)
                        {
                            handlers(null, null);
                        }
                        return;
                    }, null);
                }
            }
            public dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                }
            }
            internal override void __n84392261bf098cf77336d82a(object x)
            {
                NextEnabled = false;
                System.Collections.Generic.List<PluginCore.RPC.ViewLevel> levels = new System.Collections.Generic.List<PluginCore.RPC.ViewLevel>();
                System.Collections.Generic.Dictionary<double, string> elevationMappings = new System.Collections.Generic.Dictionary<double, string>();
                PluginCore.RPC.LevelMapping levelMapping = null;
                try
                {
                    ahg client = Options.kmy();
                    levelMapping = client.iwd(Options.kmg, Options.kmi);
                }
                catch (System.Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
                if (levelMapping?.Levels?.Count > 0)
                {
                    levels = levelMapping.Levels.ToList();
                }
                if (levelMapping?.ElevationMappings != null)
                foreach (PluginCore.RPC.ResponseLevelsElevationMapping mapping in levelMapping.ElevationMappings)
                {
                    elevationMappings[mapping.Elevation] = mapping.ExternalID;
                }
                levels = levels.Where(level => level.Elevation.HasValue && !System.Double.IsNaN(level.Elevation.Value)).ToList();
                System.Collections.Generic.List<uw> calbedexLevels = new System.Collections.Generic.List<uw>();
                foreach (PluginCore.RPC.ViewLevel level in levels)
                {
                    if (level.Elevation.HasValue)
                    {
                        uw calbedexLevel = new uw();
                        calbedexLevel.ExternalID = level.ExternalID;
                        calbedexLevel.Name = level.Name;
                        calbedexLevel.Elevation = level.Elevation;
                        calbedexLevels.Add(calbedexLevel);
                    }
                }
                byte[] hashKey = Options.kng();
                System.Collections.Generic.Dictionary<string, aip> levelsByKey = new System.Collections.Generic.Dictionary<string, aip>();
                __n33d15887c2caecd74870aaf9(x as System.Windows.Threading.Dispatcher, () => BuildLevelList(hashKey, levelsByKey, calbedexLevels, elevationMappings, levels));
                NextEnabled = true;
            }
            private void BuildLevelList(byte[] hashKey, System.Collections.Generic.Dictionary<string, aip> levelsByKey, System.Collections.Generic.List<uw> calbedexLevels, System.Collections.Generic.Dictionary<double, string> elevationMappings, System.Collections.Generic.List<PluginCore.RPC.ViewLevel> levels)
            {
                System.Collections.Generic.List<Tekla.Structures.Drawing.View> views = new System.Collections.Generic.List<Tekla.Structures.Drawing.View>();
                views.AddRange(Options.kll.Where((x) => x.koa != null && UploadChecks.iys(x.koa)).Select((x) => x.koa));
                foreach (Tekla.Structures.Drawing.View view in views)
                {
                    double elevation = ky.dgd(System.Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                    string key = nw.dvs(elevation, hashKey);
                    aip level;
                    if (levelsByKey.TryGetValue(key, out level))
                        continue;
                    double shiftedElevation = elevation + Options.kmt.Y;
                    aip newLevel = new aip();
                    newLevel.Elevation = shiftedElevation;
                    newLevel.CalbedexLevelIndex = -1;
                    newLevel.CalbedexLevelList = new System.Collections.Generic.List<uw>();
                    newLevel.Name = view.Name;
                    newLevel.gci = key;
                    level = newLevel;
                    level.CalbedexLevelList.AddRange(calbedexLevels);
                    level.NewLevelText = level.TeklaLevelName = level.Name + StringTable.GetString(1609458090) + level.Elevation.ToString(StringTable.GetString(1609458083), System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString(1609458078);
                    levelsByKey.Add(level.gci, level);
                }

                foreach (aip level in levelsByKey.Values.OrderBy((x) => x.Elevation))
                {
                    double closestMappingDistance = 0.01;
                    string mappedExternalId = null;
                    foreach (System.Collections.Generic.KeyValuePair<double, string> mapping in elevationMappings)
                    {
                        double distance = System.Math.Abs(mapping.Key - level.Elevation);
                        if (distance < closestMappingDistance)
                        {
                            closestMappingDistance = distance;
                            mappedExternalId = mapping.Value;
                        }
                    }
                    int closestLevelIndex = -1;
                    double closestLevelDistance = 0.2;
                    for (int index = 0; index < levels.Count; index++)
                    {
                        double distance = System.Math.Abs(levels[index].Elevation.Value - level.Elevation);
                        if (distance < closestLevelDistance)
                        {
                            closestLevelIndex = index;
                            closestLevelDistance = distance;
                        }
                        if (levels[index].ExternalID == mappedExternalId)
                        {
                            level.CalbedexLevelIndex = index;
                        }
                    }
                    if (closestLevelIndex >= 0)
                    {
                        if (level.CalbedexLevelIndex < 0)
                        {
                            level.CalbedexLevelIndex = closestLevelIndex;
                        }
                    }
                    else
                    {
                        uw newCalbedexLevel = new uw();
                        newCalbedexLevel.Name = StringTable.GetString(1609458071);
                        newCalbedexLevel.ExternalID = null;
                        newCalbedexLevel.Elevation = null;
                        level.CalbedexLevelList.Add(newCalbedexLevel);
                        if (level.CalbedexLevelIndex < 0)
                        {
                            level.CalbedexLevelIndex = level.CalbedexLevelList.Count - 1;
                        }
                    }
                    level.CalbedexLevelText = level.CalbedexLevelList[level.CalbedexLevelIndex].Name;
                }
                List = new abw<aip>(levelsByKey.Values.OrderBy((x) => x.Elevation).ToList());
            }
        }
        public event cz dje_qSBCKEPDVG2LPXLMGX4QFUNRAFA_ejd
        {
            add
            {
                cz current = completed;
                cz original;
                do
                {
                    original = current;
                    cz combined = (cz)(System.Delegate.Combine(original, value));
                    current = System.Threading.Interlocked.CompareExchange(ref completed, combined, original);
                }
                while ((object)current != (object)original);
            }
            remove
            {
                cz current = completed;
                cz original;
                do
                {
                    original = current;
                    cz removed = (cz)(System.Delegate.Remove(original, value));
                    current = System.Threading.Interlocked.CompareExchange(ref completed, removed, original);
                }
                while ((object)current != (object)original);
            }
        }
        public event System.EventHandler dje_qLFKHQWTEGVXH7KDF3BLAC7ZWES_ejd
        {
            add
            {
                System.EventHandler current = nextEnabledChanged;
                System.EventHandler original;
                do
                {
                    original = current;
                    System.EventHandler combined = (System.EventHandler)(System.Delegate.Combine(original, value));
                    current = System.Threading.Interlocked.CompareExchange(ref nextEnabledChanged, combined, original);
                }
                while ((object)current != (object)original);
            }
            remove
            {
                System.EventHandler current = nextEnabledChanged;
                System.EventHandler original;
                do
                {
                    original = current;
                    System.EventHandler removed = (System.EventHandler)(System.Delegate.Remove(original, value));
                    current = System.Threading.Interlocked.CompareExchange(ref nextEnabledChanged, removed, original);
                }
                while ((object)current != (object)original);
            }
        }
        public void __n338cbb87d86a1d311a84ba11()
        {

        }
        public void __n43e0c75f087e456a6d0b1555()
        {
            if (completed != null)
            {
                System.Collections.Generic.List<aip> unnamedNewLevels = kfl().List.Where(item => item.CalbedexLevelIndex == item.CalbedexLevelList.Count - 1 && string.IsNullOrWhiteSpace(item.NewLevelText)).ToList();
                if (unnamedNewLevels.Any())
                {
                    string message = StringTable.GetString(1609458170) + System.Environment.NewLine;
                    message = unnamedNewLevels.Aggregate(message, (text, item) => text + StringTable.GetString(1609458108) + item.Name + System.Environment.NewLine);
                    MessageBox.Show(message, StringTable.GetString(1609442802), MessageBoxButton.OK);
                    return;
                }
                kfl().Options.klo.Clear();
                foreach (aip item in kfl().List)
                {
                    kfl().Options.klo.Add(new dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd.aqt()
                    {
                        knt = item.gci,
                        kny = item.CalbedexLevelIndex >= 0 ? item.CalbedexLevelList[item.CalbedexLevelIndex].Elevation : null,
                        knu = item.CalbedexLevelIndex >= 0 ? item.CalbedexLevelList[item.CalbedexLevelIndex].ExternalID : null,
                        knv = item.NewLevelText.Trim()
                    });
                }
                completed();
            }
        }
        public void __n84392261bf098cf77336d82a()
        {
            kfl().List = null;
            System.Threading.ThreadPool.QueueUserWorkItem(kfl().__n84392261bf098cf77336d82a, Dispatcher);
        }
        public void __n4fd2905bda18bde615ff8d87()
        {

        }
        public string Title
        {
            get
            {
                return StringTable.GetString(1609458127);
            }
        }
        public bool NextEnabled
        {
            get
            {
                return kfl().NextEnabled;
            }
        }
        public bool __n31be6a7152f8772069eabce8()
        {
            return CanSkipLevelMapping();
        }
        private bool CanSkipLevelMapping()
        {
            if (!Options.klk)
            {
                return true;
            }
            foreach (dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd.dje_qAV4KFG8REBSFR3JUK9SX6PSP8PX8PSDPQUXVBUS5HZE73P9D5H3A_ejd entry in Options.kll)
            {
                if (entry.koa == null)
                    continue;
                if (UploadChecks.iys(entry.koa))
                {
                    return false;
                }
            }
            return true;
        }
        private void LevelComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBox comboBox = sender as System.Windows.Controls.ComboBox;
            if (comboBox == null)
            {
                return;
            }
            aip level = comboBox.DataContext as aip;
            if (level == null)
                return;
            int selectedIndex = comboBox.SelectedIndex;
            string comboBoxName = comboBox.Name;

            if (comboBoxName == StringTable.GetString(1609461299))
            {
                if (level.CalbedexLevelIndex != selectedIndex)
                {
                    level.CalbedexLevelIndex = selectedIndex;
                }
                if (level.CalbedexLevelIndex >= 0)
                {
                    level.CalbedexLevelText = level.CalbedexLevelList[selectedIndex].Name;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;
            System.Uri resourceLocator = new System.Uri(StringTable.GetString(1609461273), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int x, object y)
        {
            contentLoaded = true;
        }
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int x, object y)
        {
            switch (x)
            {
                case 1:
                    {
                        ((System.Windows.Controls.ComboBox)(y)).SelectionChanged += new SelectionChangedEventHandler(this.LevelComboBox_SelectionChanged);
                        break;
                    }
            }
        }
    }
}
