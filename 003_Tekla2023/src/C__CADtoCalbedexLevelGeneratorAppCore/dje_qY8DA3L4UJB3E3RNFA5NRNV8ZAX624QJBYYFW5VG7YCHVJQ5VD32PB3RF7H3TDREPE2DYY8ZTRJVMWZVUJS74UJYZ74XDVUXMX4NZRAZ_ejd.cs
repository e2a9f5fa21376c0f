using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using View = Tekla.Structures.Drawing.View;

namespace a
{
    public sealed class dje_qY8DA3L4UJB3E3RNFA5NRNV8ZAX624QJBYYFW5VG7YCHVJQ5VD32PB3RF7H3TDREPE2DYY8ZTRJVMWZVUJS74UJYZ74XDVUXMX4NZRAZ_ejd : UserControl, asa, re, IComponentConnector, IStyleConnector
    {
        private bool _contentLoaded;

        public dje_qY8DA3L4UJB3E3RNFA5NRNV8ZAX624QJBYYFW5VG7YCHVJQ5VD32PB3RF7H3TDREPE2DYY8ZTRJVMWZVUJS74UJYZ74XDVUXMX4NZRAZ_ejd()
        {
            InitializeComponent();
            SetViewModel(new LevelMappingViewModel());
            GetViewModel().AddNextEnabledChangedHandler((sender, e) =>
            {
                EventHandler handler = dje_q2P46BVWJYCQWR3TEWHA8JF3J23_ejd;
                if (handler != null)
                {
                    handler(sender, e);
                }
            });
        }

        public LevelMappingViewModel GetViewModel()
        {
            return (LevelMappingViewModel)DataContext;
        }

        public void SetViewModel(LevelMappingViewModel model)
        {
            DataContext = model;
        }

        public dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd Options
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

        public event acv dje_qR76RLRXX4FUEMBR9D7QQTETSES_ejd;

        public event EventHandler dje_q2P46BVWJYCQWR3TEWHA8JF3J23_ejd;

        public void __n42b55065104c81b24f4c4d7d()
        {
        }

        public void __n49eba27dc9cf5bc072d436e7()
        {
            if (dje_qR76RLRXX4FUEMBR9D7QQTETSES_ejd != null)
            {
                bl<aek> levels = GetViewModel().List;
                List<aek> unnamedLevels = levels.Where(level => level.CalbedexLevelIndex == level.CalbedexLevelList.Count - 1 && string.IsNullOrWhiteSpace(level.NewLevelText)).ToList();
                if (unnamedLevels.Any())
                {
                    string message = StringTable.GetString(-995971879) + Environment.NewLine;
                    message = unnamedLevels.Aggregate(message, (text, level) => text + StringTable.GetString(-995971802) + level.Name + Environment.NewLine);
                    MessageBox.Show(message, StringTable.GetString(-995888674), MessageBoxButton.OK);
                }
                else
                {
                    GetViewModel().Options.quu.Clear();
                    foreach (aek level in GetViewModel().List)
                    {
                        dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd.boq mapping = new dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd.boq()
                        {
                            qww = level.gno
                        };
                        mapping.qxb = ((level.CalbedexLevelIndex < 0) ? default(double?) : level.CalbedexLevelList[level.CalbedexLevelIndex].Elevation);
                        mapping.qwx = ((level.CalbedexLevelIndex >= 0) ? level.CalbedexLevelList[level.CalbedexLevelIndex].ExternalID : null);
                        mapping.qwy = level.NewLevelText.Trim();
                        GetViewModel().Options.quu.Add(mapping);
                    }
                    dje_qR76RLRXX4FUEMBR9D7QQTETSES_ejd();
                }
            }
        }

        public void __n2b331fa839334a5a9e3a3aa8()
        {
            GetViewModel().List = null;
            ThreadPool.QueueUserWorkItem(GetViewModel().__n2b331fa839334a5a9e3a3aa8, Dispatcher);
        }

        public void __n396e93f308465586f818da94()
        {
        }

        public string Title => StringTable.GetString(-995971954);

        public bool NextEnabled
        {
            get
            {
                return GetViewModel().NextEnabled;
            }
        }

        public bool __n9df4650bb9d52012a6a8989a()
        {
            return CanSkip();
        }

        private bool CanSkip()
        {
            if (!Options.quq)
            {
                return true;
            }
            foreach (dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd.dje_qJXYXPULCKM2MT8Y9QZRR2QUKVU54SM3BXG83FNP5BPW8QPV4WR4Q_ejd entry in Options.qur)
            {
                if (entry.qxh != null && lx.ene(entry.qxh))
                {
                    return false;
                }
            }
            return true;
        }

        private void CalbedexLevelComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            aek level = comboBox?.DataContext as aek;
            if (level != null)
            {
                int selectedIndex = comboBox.SelectedIndex;
                string comboBoxName = comboBox.Name;
                if (comboBoxName == StringTable.GetString(-995971934))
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
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri(StringTable.GetString(-995971912), UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                ((ComboBox)target).SelectionChanged += CalbedexLevelComboBox_SelectionChanged;
            }
        }

        public sealed class LevelMappingViewModel : uf, re
        {
            private bool _nextEnabled;

            private bl<aek> _list;

            private EventHandler _nextEnabledChanged;

            private dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd _options;

            private AsyncOperation _asyncOperation = AsyncOperationManager.CreateOperation(null);

            public void AddNextEnabledChangedHandler(EventHandler handler)
            {
                EventHandler current = _nextEnabledChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
                    current = Interlocked.CompareExchange(ref _nextEnabledChanged, combined, previous);
                }
                while (current != previous);
            }

            public void RemoveNextEnabledChangedHandler(EventHandler handler)
            {
                EventHandler current = _nextEnabledChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
                    current = Interlocked.CompareExchange(ref _nextEnabledChanged, remaining, previous);
                }
                while (current != previous);
            }

            public bl<aek> List
            {
                get
                {
                    return _list;
                }
                set
                {
                    if (_list == value)
                    {
                        return;
                    }
                    _list = value;
                    __n9b606692e4c7bc86099ee004(StringTable.GetString(-995968377));
                }
            }

            public bool NextEnabled
            {
                get
                {
                    return _nextEnabled;
                }
                set
                {
                    if (_nextEnabled != value)
                    {
                        _nextEnabled = value;
                        __n9b606692e4c7bc86099ee004(StringTable.GetString(-995967178));
                        _asyncOperation.Post(RaiseNextEnabledChanged, null);
                    }
                }
            }

            public dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd Options
            {
                get
                {
                    return _options;
                }
                set
                {
                    _options = value;
                }
            }

            internal override void __n2b331fa839334a5a9e3a3aa8(object state)
            {
                NextEnabled = false;
                List<axv> calbedexLevels = new List<axv>();
                Dictionary<double, string> linkedLevels = new Dictionary<double, string>();
                ir response = null;
                try
                {
                    bbk client = Options.qwf();
                    response = client.__nf38c57198f8dca4bd206b330(Options.qvn, (int?)Options.qvp);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
                if (response?.dxy()?.Count > 0)
                {
                    calbedexLevels = response.dxy().ToList();
                }
                if (response?.dya() != null)
                foreach (ky link in response.dya())
                {
                    linkedLevels[link.eja()] = link.ejc();
                }
                calbedexLevels = calbedexLevels.Where(calbedexLevel => calbedexLevel.rxs.HasValue && !double.IsNaN(calbedexLevel.rxs.Value)).ToList();
                List<dd> levelChoices = new List<dd>();
                foreach (axv calbedexLevel in calbedexLevels)
                {
                    if (calbedexLevel.rxs.HasValue)
                    {
                        dd choice = new dd
                        {
                            ExternalID = calbedexLevel.mjf(),
                            Name = calbedexLevel.Name,
                            Elevation = calbedexLevel.rxs
                        };
                        levelChoices.Add(choice);
                    }
                }
                byte[] keyData = Options.qwn();
                Dictionary<string, aek> levels = new Dictionary<string, aek>();
                __nc621c52eb35d9db71612e968(state as Dispatcher, delegate
                {
                    List<View> views = Options.qur.Where(entry => entry.qxh != null && lx.ene(entry.qxh)).Select(entry => entry.qxh).ToList();
                    foreach (View view in views)
                    {
                        double viewElevation = aqo.kpt(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                        string levelKey = acf.ieb(viewElevation, keyData);
                        if (!levels.TryGetValue(levelKey, out aek level))
                        {
                            double levelElevation = viewElevation + Options.qwa.Y;
                            level = new aek()
                            {
                                Elevation = levelElevation,
                                CalbedexLevelIndex = -1,
                                CalbedexLevelList = new List<dd>(),
                                Name = view.Name,
                                gno = levelKey
                            };
                            level.CalbedexLevelList.AddRange(levelChoices);
                            level.NewLevelText = (level.TeklaLevelName = level.Name + StringTable.GetString(-995971788) + level.Elevation.ToString(StringTable.GetString(-995924698), CultureInfo.InvariantCulture) + StringTable.GetString(-995971779));
                            levels.Add(level.gno, level);
                        }
                    }
                    foreach (aek level in levels.Values.OrderBy(item => item.Elevation))
                    {
                        double closestLinkDistance = 0.01;
                        string linkedExternalId = null;
                        foreach (KeyValuePair<double, string> link in linkedLevels)
                        {
                            double distance = Math.Abs(link.Key - level.Elevation);
                            if (distance < closestLinkDistance)
                            {
                                closestLinkDistance = distance;
                                linkedExternalId = link.Value;
                            }
                        }
                        int closestIndex = -1;
                        double closestDistance = 0.2;
                        for (int i = 0; i < calbedexLevels.Count; i++)
                        {
                            axv calbedexLevel = calbedexLevels[i];
                            double? calbedexElevation = calbedexLevel.rxs;
                            double distance = Math.Abs(calbedexElevation.Value - level.Elevation);
                            if (distance < closestDistance)
                            {
                                closestIndex = i;
                                closestDistance = distance;
                            }
                            if (calbedexLevels[i].mjf() == linkedExternalId)
                            {
                                level.CalbedexLevelIndex = i;
                            }
                        }
                        if (closestIndex >= 0)
                        {
                            if (level.CalbedexLevelIndex < 0)
                            {
                                level.CalbedexLevelIndex = closestIndex;
                            }
                        }
                        else
                        {
                            level.CalbedexLevelList.Add(new dd { Name = StringTable.GetString(-995971898), ExternalID = null, Elevation = null });
                            if (level.CalbedexLevelIndex < 0)
                            {
                                level.CalbedexLevelIndex = level.CalbedexLevelList.Count - 1;
                            }
                        }
                        level.CalbedexLevelText = level.CalbedexLevelList[level.CalbedexLevelIndex].Name;
                    }
                    List = new bl<aek>(levels.Values.OrderBy(item => item.Elevation).ToList());
                });
                NextEnabled = true;
            }

            private void RaiseNextEnabledChanged(object state)
            {
                _nextEnabledChanged?.Invoke(null, null);
            }
        }
    }
}
