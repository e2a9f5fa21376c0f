using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace a
{
    public sealed partial class dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd : UserControl, lx, bp, System.Windows.Markup.IComponentConnector
    {
        public sealed partial class ExportViewModel : gx, bp
        {
            public sealed class ExportItem : yr
            {
                private int elementCount;

                private string name;

                public int ElementCount
                {
                    get
                    {
                        return this.elementCount;
                    }

                    set
                    {
                        if (this.elementCount == value)
                        {
                            return;
                        }

                        this.elementCount = value;
                        this.OnPropertyChanged(StringTable.GetString(1609457730));
                        this.OnPropertyChanged(StringTable.GetString(1609433734));
                    }
                }

                public override string Name
                {
                    get
                    {
                        if (this.elementCount <= 0)
                        {
                            return this.name;
                        }

                        return this.name + StringTable.GetString(1609457845) + this.elementCount.ToString() + StringTable.GetString(1609457839);
                    }

                    set
                    {
                        this.name = value;
                    }
                }
            }

            internal sealed class LoadContext
            {
                public string windowTitle;

                public dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.ExportViewModel owner;

                public bool hasReferenceModels;

                internal bool MatchesView(View x)
                {
                    return this.windowTitle.EndsWith(x.Name);
                }

                internal void ApplyList()
                {
                    List<ExportItem> all = new List<ExportItem>()
                    {
                        new ExportItem() { Name = StringTable.GetString(1609457668) },
                        new ExportItem() { Name = StringTable.GetString(1609457769) },
                        new ExportItem() { Name = StringTable.GetString(1609457755) }
                    };
                    this.owner.List = new abw<dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.ExportViewModel.ExportItem>(all);
                    this.owner.LinkWarningVisible = this.hasReferenceModels;
                }
            }

            private abw<ExportItem> list;

            private bool nextEnabled;

            private bool linkWarningVisible;

            private bool noSelectedObjectsVisible;

            private int selectedIndex;

            private System.ComponentModel.AsyncOperation asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation((object)null);

            private System.Windows.Threading.Dispatcher dispatcher;

            public bool SelectionTracking;

            private dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd options;

            private List<ModelObject> exportElements;

            public View SelectedView;

            private static Tekla.Structures.Model.Events events = new Tekla.Structures.Model.Events();

            public dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd Options
            {
                get
                {
                    return this.options;
                }

                set
                {
                    this.options = value;
                }
            }

            public abw<ExportItem> List
            {
                get
                {
                    return this.list;
                }

                set
                {
                    if (this.list == value)
                    {
                        return;
                    }

                    this.list = value;
                    this.OnPropertyChanged(StringTable.GetString(1609438673));
                }
            }

            public List<ModelObject> ExportElements
            {
                get
                {
                    return this.exportElements;
                }

                set
                {
                    this.exportElements = value;
                }
            }

            private EventHandler updatedHandler;

            public void AddNextEnabledHandler(EventHandler value)
            {
                System.EventHandler eventHandler = this.updatedHandler;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler value2 = (System.EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref this.updatedHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }

            public void RemoveNextEnabledHandler(EventHandler value)
            {
                System.EventHandler eventHandler = this.updatedHandler;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler value2 = (System.EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref this.updatedHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }

            public bool LinkWarningVisible
            {
                get
                {
                    return this.linkWarningVisible;
                }

                set
                {
                    if (value != this.linkWarningVisible)
                    {
                        this.linkWarningVisible = value;
                        this.OnPropertyChanged(StringTable.GetString(1609457831));
                    }
                }
            }

            public bool NoSelectedObjectsVisible
            {
                get
                {
                    return this.noSelectedObjectsVisible;
                }

                set
                {
                    if (this.noSelectedObjectsVisible == value)
                    {
                        return;
                    }

                    this.noSelectedObjectsVisible = value;
                    this.OnPropertyChanged(StringTable.GetString(1609457792));
                }
            }

            public int SelectedIndex
            {
                get
                {
                    return this.selectedIndex;
                }

                set
                {
                    if (this.selectedIndex == value)
                    {
                        return;
                    }

                    this.selectedIndex = value;
                    this.OnPropertyChanged(StringTable.GetString(1609457903));
                    if (this.selectedIndex < 2)
                    {
                        this.NextEnabled = true;
                    }
                }
            }

            public bool NextEnabled
            {
                get
                {
                    return this.nextEnabled;
                }

                set
                {
                    if (this.nextEnabled == value)
                    {
                        return;
                    }

                    this.nextEnabled = value;
                    this.OnPropertyChanged(StringTable.GetString(1609440795));
                    this.asyncOperation.Post(this.RaiseUpdated, (object)null);
                }
            }

            internal override void Load(object x)
            {
                System.Windows.Threading.Dispatcher dispatcher;
                ExportViewModel.LoadContext context = new ExportViewModel.LoadContext();
                context.owner = this;
                if ((dispatcher = (x as System.Windows.Threading.Dispatcher)) == null)
                {
                    return;
                }

                this.SelectedIndex = 1;
                this.NextEnabled = false;
                IEnumerable<View> views = nw.GetViews(Options.Model);
                IntPtr handle = nw.GetTopLevelHandle();
                context.windowTitle = qn.GetInstance().GetWindowTitle(handle);
                this.SelectedView = ((views != null) ? System.Linq.Enumerable.FirstOrDefault(views, new Func<View, bool>(context.MatchesView)) : null);
                ModelObjectEnumerator.AutoFetch = false;
                context.hasReferenceModels = Options.Model.GetModelObjectSelector().GetAllObjectsWithType(new Type[]
                {
                    typeof(ReferenceModelObject),
                    typeof(ReferenceModel)
                }).GetSize() > 0;
                this.NextEnabled = true;
                ModelObjectEnumerator.AutoFetch = true;
                this.dispatcher = (this.dispatcher ?? dispatcher);
                base.RunOnDispatcher(dispatcher, new Action(context.ApplyList));
            }

            public void StartTracking()
            {
                this.SelectionTracking = true;
                events.SelectionChange += this.OnSelectionChange;
                events.Register();
            }

            public void StopTracking()
            {
                this.SelectionTracking = false;
                events.SelectionChange -= this.OnSelectionChange;
                events.UnRegister();
            }

            public void OnSelectionChange()
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.UpdateSelection), this.dispatcher);
                if (qn.GetCurrentWindowHandle() != dje_qGZNJLWPDDWMGTLNXQSPL2JC9Q4RCEA2DVU9R3LDFL2AZYJXGV7HBZJ4WFBHV2TT46DNPGUB9E545TGRKBBS5SFQWGNSQTHBL5H6VM3Z_ejd.GetWindowHandle())
                {
                    qn.GetInstance().ActivateWindow(dje_qGZNJLWPDDWMGTLNXQSPL2JC9Q4RCEA2DVU9R3LDFL2AZYJXGV7HBZJ4WFBHV2TT46DNPGUB9E545TGRKBBS5SFQWGNSQTHBL5H6VM3Z_ejd.GetWindowHandle());
                }
            }

            private void RaiseUpdated(object x)
            {
                System.EventHandler eventHandler = this.updatedHandler;
                if (eventHandler == null)
                {
                    return;
                }

                eventHandler.Invoke((object)null, (System.EventArgs)null);
            }
        }

        public dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd()
        {
            this.InitializeComponent();
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.SetViewModel(new dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.ExportViewModel());
                this.GetViewModel().AddNextEnabledHandler(new System.EventHandler((sender, e) =>
                {
                    System.EventHandler eventHandler = this.changedHandler;
                    if (eventHandler == null)
                    {
                        return;
                    }

                    eventHandler.Invoke(sender, e);
                }));
            }
        }

        private cz nextHandler;

        private System.EventHandler changedHandler;

        public event cz Completed
        {
            add
            {
                cz other = this.nextHandler;
                cz cz;
                do
                {
                    cz = other;
                    cz cz2 = (cz)Delegate.Combine(cz, value);
                    other = Interlocked.CompareExchange<cz>(ref this.nextHandler, cz2, cz);
                }
                while (other != cz);
            }

            remove
            {
                cz other = this.nextHandler;
                cz cz;
                do
                {
                    cz = other;
                    cz cz2 = (cz)Delegate.Remove(cz, value);
                    other = Interlocked.CompareExchange<cz>(ref this.nextHandler, cz2, cz);
                }
                while (other != cz);
            }
        }

        public event EventHandler NextEnabledChanged
        {
            add
            {
                System.EventHandler eventHandler = this.changedHandler;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler value2 = (System.EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<System.EventHandler>(ref this.changedHandler, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                System.EventHandler eventHandler = this.changedHandler;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler value2 = (System.EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<System.EventHandler>(ref this.changedHandler, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        public dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.ExportViewModel GetViewModel()
        {
            return (dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.ExportViewModel)base.DataContext;
        }

        public void SetViewModel(dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.ExportViewModel x)
        {
            base.DataContext = x;
        }

        public dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd Options
        {
            get
            {
                return this.GetViewModel().Options;
            }

            set
            {
                this.GetViewModel().Options = value;
            }
        }

        public string Title
        {
            get
            {
                return StringTable.GetString(1609457875);
            }
        }

        public bool NextEnabled
        {
            get
            {
                return this.GetViewModel().NextEnabled;
            }
        }

        public bool IsSkipped()
        {
            return !this.GetViewModel().Options.IsEnabled;
        }

        private void OnScopeSelectionChanged(object x, SelectionChangedEventArgs y)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.GetViewModel().UpdateSelection), this.Dispatcher);
        }

        public void __n338cbb87d86a1d311a84ba11()
        {
        }

        public void Proceed()
        {
            if (this.nextHandler != null)
            {
                this.Options.IsAutoNaming = (this.GetViewModel().SelectedIndex > 0);
                this.Options.SelectedObjects = this.GetViewModel().ExportElements;
                dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd options = this.GetViewModel().Options;
                int? viewId = (this.GetViewModel().SelectedView != null) ? new int?(this.GetViewModel().SelectedView.Identifier.ID) : null;
                options.ImageId = viewId;
                this.Options.ImageName = ((this.GetViewModel().SelectedView != null) ? this.GetViewModel().SelectedView.Name : null);
                this.nextHandler();
            }
        }

        public void BeginLoad()
        {
            if (!this.GetViewModel().SelectionTracking)
            {
                this.GetViewModel().StartTracking();
            }

            this.GetViewModel().List = null;
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().Load), this.Dispatcher);
        }

        public void OnActivated()
        {
            this.GetViewModel().UpdateSelection((object)null);
        }

        public void OnDeactivated()
        {
            this.GetViewModel().StopTracking();
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this.contentLoaded)
            {
                return;
            }

            this.contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(StringTable.GetString(1609457980), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        internal ComboBox ViewComboBox;

        private bool contentLoaded;

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int x, object y)
        {
            if (x != 1)
            {
                this.contentLoaded = true;
                return;
            }

            this.ViewComboBox = (ComboBox)y;
            this.ViewComboBox.SelectionChanged += new SelectionChangedEventHandler(this.OnScopeSelectionChanged);
        }
    }
}
