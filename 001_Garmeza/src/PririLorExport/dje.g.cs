using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.CompilerServices;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using System.Collections.Generic;
using System.Windows.Threading;
using System.ComponentModel;
using System.Threading;
using System.Linq;

namespace PririLorExport
{
    /// <summary>
    /// Interaction logic for ExportPage.xaml
    /// </summary>
    public sealed partial class ExportPage : System.Windows.Controls.UserControl, IUploadPage, INotifyChanged
    {
        public event CompletedHandler OptionsChanged;

        public event EventHandler Refreshed;

        public ExportPage()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            SetViewModel(new ExportPage.ExportViewModel());
            GetViewModel().AddChangedHandler(Next_Enabled);
        }

        public ExportViewModel GetViewModel()
        {
            return (ExportViewModel)DataContext;
        }

        public void SetViewModel(ExportViewModel dataContext)
        {
            DataContext = dataContext;
        }

        public ExportOptions Options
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

        public string Title
        {
            get { return Localizer.GetString(-587957472); }
        }

        public bool NextEnabled
        {
            get { return GetViewModel().NextEnabled; }
        }

        public bool IsExportBlocked()
        {
            return !GetViewModel().Options.IsEnabled;
        }

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().UpdateSelection), Dispatcher);
        }

        private void Next_Enabled(object sender, EventArgs e)
        {
            Refreshed?.Invoke(sender, e);
        }

        public void NoOp()
        {
        }

        public void SaveOptions()
        {
            if (OptionsChanged == null)
                return;

            Options.IsAutoNaming = GetViewModel().SelectedIndex > 0;
            Options.SelectedObjects = GetViewModel().ExportElements;
            Options.IncludeParts = GetViewModel().LinkWarningVisible;

            Options.ImageId = GetViewModel().CurrentView?.Identifier.ID;
            Options.SelectedObjects = GetViewModel().ExportElements;
            Options.ImageName = GetViewModel().CurrentView?.Name;

            OptionsChanged.Invoke();
        }

        public void RefreshModelObjects()
        {
            if (!GetViewModel().IsWatching)
                GetViewModel().StartSelectionWatch();

            GetViewModel().List = null;

            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().Initialize), Dispatcher);
        }

        public void LoadViews()
        {
            GetViewModel().UpdateSelection(null);
        }

        public void StopWatching()
        {
            GetViewModel().StopSelectionWatch();
        }

        public sealed partial class ExportViewModel : ViewModelBase, INotifyChanged
        {
            public sealed class ExportItem : NamedEntry
            {
                private int elementCount;
                private string name;

                public int ElementCount
                {
                    get
                    {
                        return elementCount;
                    }
                    set
                    {
                        if (elementCount == value)
                            return;

                        elementCount = value;

                        OnPropertyChanged(Localizer.GetString(-587957071));
                        OnPropertyChanged(Localizer.GetString(-587860542));
                    }
                }

                public override string Name
                {
                    get
                    {
                        if (elementCount <= 0)
                            return name;

                        return name + Localizer.GetString(-587957050) + elementCount.ToString() + Localizer.GetString(-587957044);
                    }
                    set
                    {
                        name = value;
                    }
                }
            }

            private ObservableList<ExportItem> list;
            private bool nextEnabled;
            private bool linkWarningVisible;
            private bool noSelectedObjectsVisible;
            private int selectedIndex;

            private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
            private System.Windows.Threading.Dispatcher uiDispatcher;

            public ExportViewModel()
            {
            }

            public bool IsWatching;
            private static Tekla.Structures.Model.Events events = new Tekla.Structures.Model.Events();

            private ExportOptions options;

            public ExportOptions Options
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

            private List<ModelObject> exportElements;

            public ObservableList<ExportItem> List
            {
                get
                {
                    return list;
                }
                set
                {
                    if (list == value)
                        return;

                    list = value;

                    OnPropertyChanged(Localizer.GetString(-587961319));
                }
            }

            public List<ModelObject> ExportElements
            {
                get
                {
                    return exportElements;
                }
                set
                {
                    exportElements = value;
                }
            }

            private EventHandler changed;

            public void AddChangedHandler(EventHandler value)
            {
                EventHandler eventHandler = changed;
                while (true)
                {
                    EventHandler eventHandler2 = (EventHandler)Delegate.Combine(eventHandler, value);
                    EventHandler eventHandler3 = Interlocked.CompareExchange(ref changed, eventHandler2, eventHandler);
                    if ((object)eventHandler3 == eventHandler)
                        break;
                    eventHandler = eventHandler3;
                }
            }

            public void RemoveChangedHandler(EventHandler value)
            {
                EventHandler eventHandler = changed;
                while (true)
                {
                    EventHandler eventHandler2 = (EventHandler)Delegate.Remove(eventHandler, value);
                    EventHandler eventHandler3 = Interlocked.CompareExchange(ref changed, eventHandler2, eventHandler);
                    if ((object)eventHandler3 == eventHandler)
                        break;
                    eventHandler = eventHandler3;
                }
            }

            public Tekla.Structures.Model.UI.View CurrentView;

            public bool LinkWarningVisible
            {
                get
                {
                    return linkWarningVisible;
                }
                set
                {
                    if (value == linkWarningVisible)
                        return;

                    linkWarningVisible = value;

                    OnPropertyChanged(Localizer.GetString(-587957036));
                }
            }

            public bool NoSelectedObjectsVisible
            {
                get
                {
                    return noSelectedObjectsVisible;
                }
                set
                {
                    if (noSelectedObjectsVisible == value)
                        return;

                    noSelectedObjectsVisible = value;

                    OnPropertyChanged(Localizer.GetString(-587957005));
                }
            }

            public int SelectedIndex
            {
                get
                {
                    return selectedIndex;
                }
                set
                {
                    if (selectedIndex == value)
                        return;

                    selectedIndex = value;

                    OnPropertyChanged(Localizer.GetString(-587957492));

                    if (selectedIndex < 2)
                        NextEnabled = true;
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

                    OnPropertyChanged(Localizer.GetString(-587961910));

                    asyncOperation.Post(delegate (object obj)
                    {
                        if (changed != null)
                            changed(null, null);
                    }, null);
                }
            }

            internal override void Initialize(object state)
            {
                Dispatcher Dispatcher = state as Dispatcher;

                if (Dispatcher == null)
                    return;

                SelectedIndex = 1;
                NextEnabled = false;

                IEnumerable<Tekla.Structures.Model.UI.View> views = ModelQueries.mcm(Options.Model);
                IntPtr handle = ModelQueries.mct();
                string viewName = AppServices.hjm().hjs(handle);

                CurrentView = views != null ? views.FirstOrDefault(view => viewName.EndsWith(view.Name)) : null;

                ModelObjectEnumerator.AutoFetch = false;

                bool hasReferenceModels = Options.Model.GetModelObjectSelector()
                    .GetAllObjectsWithType(new[] { typeof(ReferenceModelObject), typeof(ReferenceModel) })
                    .GetSize() > 0;

                NextEnabled = true;

                // restore for other processings
                ModelObjectEnumerator.AutoFetch = true;

                uiDispatcher = uiDispatcher ?? Dispatcher;

                base.RunOnDispatcher(Dispatcher, () =>
                {
                    List<ExportItem> items = new List<ExportItem>();
                    items.Add(new ExportItem() { Name = Localizer.GetString(-587957129) });
                    items.Add(new ExportItem() { Name = Localizer.GetString(-587957110) });
                    items.Add(new ExportItem() { Name = Localizer.GetString(-587957096) });

                    List = new ObservableList<ExportItem>(items);

                    LinkWarningVisible = hasReferenceModels;
                });
            }

            public void StartSelectionWatch()
            {
                IsWatching = true;
                events.SelectionChange += OnSelectionChange;
                events.Register();
            }

            public void StopSelectionWatch()
            {
                IsWatching = false;
                events.SelectionChange -= OnSelectionChange;
                events.UnRegister();
            }

            public void OnSelectionChange()
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateSelection), uiDispatcher);

                if (AppServices.hjb() != dje_q53PEJCGXYJSNS9AQTYRJEGW9F3DYLA5SGE8MY2MQ9GXR5AVPXRNU9FKSM962C8ESSW2BECUDFMAHCA2A5YBQJET8U8GA36BM4WWGF92_ejd.GetWindowHandle())
                    AppServices.hjm().hjo(dje_q53PEJCGXYJSNS9AQTYRJEGW9F3DYLA5SGE8MY2MQ9GXR5AVPXRNU9FKSM962C8ESSW2BECUDFMAHCA2A5YBQJET8U8GA36BM4WWGF92_ejd.GetWindowHandle());
            }
        }
    }
}
