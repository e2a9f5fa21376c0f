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
        public sealed partial class aqo : gx, bp
        {
            public sealed class aqq : yr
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
                        this.__n3f3f8fb8446bca92598e7400(StringTable.GetString(1609457730));
                        this.__n3f3f8fb8446bca92598e7400(StringTable.GetString(1609433734));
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

                public dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.aqo owner;

                public bool hasReferenceModels;

                internal bool MatchesView(View x)
                {
                    return this.windowTitle.EndsWith(x.Name);
                }

                internal void ApplyList()
                {
                    List<aqq> all = new List<aqq>()
                    {
                        new aqq() { Name = StringTable.GetString(1609457668) },
                        new aqq() { Name = StringTable.GetString(1609457769) },
                        new aqq() { Name = StringTable.GetString(1609457755) }
                    };
                    this.owner.List = new abw<dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.aqo.aqq>(all);
                    this.owner.LinkWarningVisible = this.hasReferenceModels;
                }
            }

            private abw<aqq> list;

            private bool nextEnabled;

            private bool linkWarningVisible;

            private bool noSelectedObjectsVisible;

            private int selectedIndex;

            private System.ComponentModel.AsyncOperation asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation((object)null);

            private System.Windows.Threading.Dispatcher dispatcher;

            public bool kkg;

            private dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd options;

            private List<ModelObject> exportElements;

            public View kkk;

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

            public abw<aqq> List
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
                    this.__n3f3f8fb8446bca92598e7400(StringTable.GetString(1609438673));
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

            public void kkl(EventHandler value)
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

            public void kkm(EventHandler value)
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
                        this.__n3f3f8fb8446bca92598e7400(StringTable.GetString(1609457831));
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
                    this.__n3f3f8fb8446bca92598e7400(StringTable.GetString(1609457792));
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
                    this.__n3f3f8fb8446bca92598e7400(StringTable.GetString(1609457903));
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
                    this.__n3f3f8fb8446bca92598e7400(StringTable.GetString(1609440795));
                    this.asyncOperation.Post(this.RaiseUpdated, (object)null);
                }
            }

            internal override void __n84392261bf098cf77336d82a(object x)
            {
                System.Windows.Threading.Dispatcher dispatcher;
                aqo.LoadContext context = new aqo.LoadContext();
                context.owner = this;
                if ((dispatcher = (x as System.Windows.Threading.Dispatcher)) == null)
                {
                    return;
                }

                this.SelectedIndex = 1;
                this.NextEnabled = false;
                IEnumerable<View> views = nw.dvq(Options.kkz);
                IntPtr handle = nw.dvx();
                context.windowTitle = qn.ejy().eke(handle);
                this.kkk = ((views != null) ? System.Linq.Enumerable.FirstOrDefault(views, new Func<View, bool>(context.MatchesView)) : null);
                ModelObjectEnumerator.AutoFetch = false;
                context.hasReferenceModels = Options.kkz.GetModelObjectSelector().GetAllObjectsWithType(new Type[]
                {
                    typeof(ReferenceModelObject),
                    typeof(ReferenceModel)
                }).GetSize() > 0;
                this.NextEnabled = true;
                ModelObjectEnumerator.AutoFetch = true;
                this.dispatcher = (this.dispatcher ?? dispatcher);
                base.__n33d15887c2caecd74870aaf9(dispatcher, new Action(context.ApplyList));
            }

            public void kkn()
            {
                this.kkg = true;
                events.SelectionChange += this.kkp;
                events.Register();
            }

            public void kko()
            {
                this.kkg = false;
                events.SelectionChange -= this.kkp;
                events.UnRegister();
            }

            public void kkp()
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.kkq), this.dispatcher);
                if (qn.ejn() != dje_qGZNJLWPDDWMGTLNXQSPL2JC9Q4RCEA2DVU9R3LDFL2AZYJXGV7HBZJ4WFBHV2TT46DNPGUB9E545TGRKBBS5SFQWGNSQTHBL5H6VM3Z_ejd.krb())
                {
                    qn.ejy().eka(dje_qGZNJLWPDDWMGTLNXQSPL2JC9Q4RCEA2DVU9R3LDFL2AZYJXGV7HBZJ4WFBHV2TT46DNPGUB9E545TGRKBBS5SFQWGNSQTHBL5H6VM3Z_ejd.krb());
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
                this.kju(new dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.aqo());
                this.kjt().kkl(new System.EventHandler((sender, e) =>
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

        public event cz dje_qSBCKEPDVG2LPXLMGX4QFUNRAFA_ejd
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

        public event EventHandler dje_qLFKHQWTEGVXH7KDF3BLAC7ZWES_ejd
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

        public dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.aqo kjt()
        {
            return (dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.aqo)base.DataContext;
        }

        public void kju(dje_qA35CMJP5GGUHDA4TAB6LDUMT6YW7Y7U3UERAY2TJ57KYETPLFZX6CMN8P5SGAJGEH8YGC9BQ8T84X7PKVLEL6375XAVEHN7YKAKSJYQ_ejd.aqo x)
        {
            base.DataContext = x;
        }

        public dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd Options
        {
            get
            {
                return this.kjt().Options;
            }

            set
            {
                this.kjt().Options = value;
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
                return this.kjt().NextEnabled;
            }
        }

        public bool __n31be6a7152f8772069eabce8()
        {
            return !this.kjt().Options.kle;
        }

        private void OnScopeSelectionChanged(object x, SelectionChangedEventArgs y)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.kjt().kkq), this.Dispatcher);
        }

        public void __n338cbb87d86a1d311a84ba11()
        {
        }

        public void __n43e0c75f087e456a6d0b1555()
        {
            if (this.nextHandler != null)
            {
                this.Options.klf = (this.kjt().SelectedIndex > 0);
                this.Options.kli = this.kjt().ExportElements;
                dje_qANXPFJXGTRRMZAMG9ZLSBTLB8W4RQGHWJKCH46BM8KRRQ9X3LZPGJUVVGC45QEHJD759YKC78JGN9AHPKDGCUUFDTT6N526VPEPUAMQ_ejd options = this.kjt().Options;
                int? viewId = (this.kjt().kkk != null) ? new int?(this.kjt().kkk.Identifier.ID) : null;
                options.klg = viewId;
                this.Options.klh = ((this.kjt().kkk != null) ? this.kjt().kkk.Name : null);
                this.nextHandler();
            }
        }

        public void __n84392261bf098cf77336d82a()
        {
            if (!this.kjt().kkg)
            {
                this.kjt().kkn();
            }

            this.kjt().List = null;
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.kjt().__n84392261bf098cf77336d82a), this.Dispatcher);
        }

        public void __n4fd2905bda18bde615ff8d87()
        {
            this.kjt().kkq((object)null);
        }

        public void kjx()
        {
            this.kjt().kko();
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

        internal ComboBox kjr;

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

            this.kjr = (ComboBox)y;
            this.kjr.SelectionChanged += new SelectionChangedEventHandler(this.OnScopeSelectionChanged);
        }
    }
}
