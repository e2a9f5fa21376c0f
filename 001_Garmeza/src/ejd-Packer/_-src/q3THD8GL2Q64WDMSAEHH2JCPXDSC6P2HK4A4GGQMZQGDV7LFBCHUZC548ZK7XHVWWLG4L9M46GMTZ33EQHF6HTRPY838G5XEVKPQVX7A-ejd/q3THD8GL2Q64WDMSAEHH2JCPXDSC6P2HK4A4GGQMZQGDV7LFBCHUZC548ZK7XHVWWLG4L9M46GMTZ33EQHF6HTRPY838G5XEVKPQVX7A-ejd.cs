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
            SetViewModel(new dje_q3THD8GL2Q64WDMSAEHH2JCPXDSC6P2HK4A4GGQMZQGDV7LFBCHUZC548ZK7XHVWWLG4L9M46GMTZ33EQHF6HTRPY838G5XEVKPQVX7A_ejd.LevelMappingViewModel());
            GetViewModel().AddNextEnabledChangedHandler((object x, System.EventArgs y) =>
            {
                System.EventHandler handler = this.nextEnabledChanged;
                if (handler != null)
                {
                    handler(x, y);
                }
                return;
            });
        }
        public LevelMappingViewModel GetViewModel()
        {
            return (LevelMappingViewModel)this.DataContext;
        }
        public void SetViewModel(LevelMappingViewModel x)
        {
            this.DataContext = x;
        }
        public dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd Options
        {
            get
            {
                return GetViewModel().Options;
            }
            set
            {
                GetViewModel().Options = value;
            }
        }
        public sealed class LevelMappingViewModel : gx, bp
        {
            private bool nextEnabled;
            private abw<aip> list;
            private System.EventHandler nextEnabledChangedHandlers;
            private dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd options;
            private System.ComponentModel.AsyncOperation asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation(null);
            public LevelMappingViewModel() : base()
            {

            }
            public void AddNextEnabledChangedHandler(System.EventHandler x)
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
            public void RemoveNextEnabledChangedHandler(System.EventHandler x)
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
                    OnPropertyChanged(StringTable.GetString(1609438673));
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
                    OnPropertyChanged(StringTable.GetString(1609440795));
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
            internal override void Load(object x)
            {
                NextEnabled = false;
                System.Collections.Generic.List<PluginCore.RPC.ViewLevel> levels = new System.Collections.Generic.List<PluginCore.RPC.ViewLevel>();
                System.Collections.Generic.Dictionary<double, string> elevationMappings = new System.Collections.Generic.Dictionary<double, string>();
                PluginCore.RPC.LevelMapping levelMapping = null;
                try
                {
                    ahg client = Options.CreateIdentity();
                    levelMapping = client.GetLevelMapping(Options.DrawingCounter, Options.PartCounter);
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
                byte[] hashKey = Options.GetContentBytes();
                System.Collections.Generic.Dictionary<string, aip> levelsByKey = new System.Collections.Generic.Dictionary<string, aip>();
                RunOnDispatcher(x as System.Windows.Threading.Dispatcher, () => BuildLevelList(hashKey, levelsByKey, calbedexLevels, elevationMappings, levels));
                NextEnabled = true;
            }
            private void BuildLevelList(byte[] hashKey, System.Collections.Generic.Dictionary<string, aip> levelsByKey, System.Collections.Generic.List<uw> calbedexLevels, System.Collections.Generic.Dictionary<double, string> elevationMappings, System.Collections.Generic.List<PluginCore.RPC.ViewLevel> levels)
            {
                System.Collections.Generic.List<Tekla.Structures.Drawing.View> views = new System.Collections.Generic.List<Tekla.Structures.Drawing.View>();
                views.AddRange(Options.Entries.Where((x) => x.View != null && UploadChecks.IsPlanarView(x.View)).Select((x) => x.View));
                foreach (Tekla.Structures.Drawing.View view in views)
                {
                    double elevation = ky.ToInternalDistance(System.Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                    string key = nw.ComputeKeyedHash(elevation, hashKey);
                    aip level;
                    if (levelsByKey.TryGetValue(key, out level))
                        continue;
                    double shiftedElevation = elevation + Options.Options.Y;
                    aip newLevel = new aip();
                    newLevel.Elevation = shiftedElevation;
                    newLevel.CalbedexLevelIndex = -1;
                    newLevel.CalbedexLevelList = new System.Collections.Generic.List<uw>();
                    newLevel.Name = view.Name;
                    newLevel.LevelKey = key;
                    level = newLevel;
                    level.CalbedexLevelList.AddRange(calbedexLevels);
                    level.NewLevelText = level.TeklaLevelName = level.Name + StringTable.GetString(1609458090) + level.Elevation.ToString(StringTable.GetString(1609458083), System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString(1609458078);
                    levelsByKey.Add(level.LevelKey, level);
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
        public event cz Completed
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
        public event System.EventHandler NextEnabledChanged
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
        public void Proceed()
        {
            if (completed != null)
            {
                System.Collections.Generic.List<aip> unnamedNewLevels = GetViewModel().List.Where(item => item.CalbedexLevelIndex == item.CalbedexLevelList.Count - 1 && string.IsNullOrWhiteSpace(item.NewLevelText)).ToList();
                if (unnamedNewLevels.Any())
                {
                    string message = StringTable.GetString(1609458170) + System.Environment.NewLine;
                    message = unnamedNewLevels.Aggregate(message, (text, item) => text + StringTable.GetString(1609458108) + item.Name + System.Environment.NewLine);
                    MessageBox.Show(message, StringTable.GetString(1609442802), MessageBoxButton.OK);
                    return;
                }
                GetViewModel().Options.Levels.Clear();
                foreach (aip item in GetViewModel().List)
                {
                    GetViewModel().Options.Levels.Add(new dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd.LevelRecord()
                    {
                        LevelName = item.LevelKey,
                        Elevation = item.CalbedexLevelIndex >= 0 ? item.CalbedexLevelList[item.CalbedexLevelIndex].Elevation : null,
                        LevelCode = item.CalbedexLevelIndex >= 0 ? item.CalbedexLevelList[item.CalbedexLevelIndex].ExternalID : null,
                        LevelNumber = item.NewLevelText.Trim()
                    });
                }
                completed();
            }
        }
        public void BeginLoad()
        {
            GetViewModel().List = null;
            System.Threading.ThreadPool.QueueUserWorkItem(GetViewModel().Load, Dispatcher);
        }
        public void OnActivated()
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
                return GetViewModel().NextEnabled;
            }
        }
        public bool IsSkipped()
        {
            return CanSkipLevelMapping();
        }
        private bool CanSkipLevelMapping()
        {
            if (!Options.IncludeBolts)
            {
                return true;
            }
            foreach (dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd.DrawingEntry entry in Options.Entries)
            {
                if (entry.View == null)
                    continue;
                if (UploadChecks.IsPlanarView(entry.View))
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
