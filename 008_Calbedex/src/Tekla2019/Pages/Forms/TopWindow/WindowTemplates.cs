using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;


namespace App.ExportWizard
{
    using static StringTable;

    public abstract class BaseDialogWindow : Window, IDisposable, IComponentConnector
    {
        protected abstract string GetContentName();

        protected BaseDialogWindow(HostedContent htp, int hti, int htj, string htz)
        {
            this.content = htp;
            string arg = !string.IsNullOrWhiteSpace(AppInfo.bgd().ToString()) ? AppInfo.bgd().ToString() : string.Empty;
            string arg2 = !string.IsNullOrWhiteSpace(AppInfo.bgg()) ? (GetString(522407392) + AppInfo.bgg() + GetString(522414191)) : string.Empty;
            base.Title = GetString(522433730) + arg + GetString(522433749) + arg2 + GetString(522418364) + htz;
            base.Height = (double)hti;
            base.Width = (double)htj;
            base.Closing += this.HandleClosing;
            ComponentInitializer.gqa(this, GetString(522433702));
            base.Icon = IconCache.bfl(GetString(522433717));
            this.RootGrid.Children.Add(htp);
        }

        public virtual void HandleClosing(object htp, EventArgs hti)
        {
            base.Closing -= this.HandleClosing;
            this.Dispose();
        }

        public virtual void SetImagePath(string htp)
        {
            base.Dispatcher.Invoke(delegate ()
            {
                this.content.Source = new Uri(htp);
            });
        }

        public virtual void SetImageUrl(string htp, string hti, string htj)
        {
            string js = this.JoinParts(new string[]
            {
                htp,
                htj,
                hti
            });
            bool flag = this.content != null;
            if (flag)
            {
                base.Dispatcher.Invoke(delegate ()
                {
                    this.content.Source = new Uri(js);
                });
            }
        }

        protected string JoinParts(string[] hli)
        {
            return string.Join(GetString(522419628), hli);
        }

        public void Dispose()
        {
            bool flag = this.RootGrid.Children.Contains(this.content);
            if (flag)
            {
                this.RootGrid.Children.Remove(this.content);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool hkn = this._contentLoaded;
            if (!hkn)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(GetString(522433669), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            bool flag = connectionId == 1;
            if (flag)
            {
                this.RootGrid = (Grid)target;
            }
            else
            {
                this._contentLoaded = true;
            }
        }

        private readonly HostedContent content;

        internal Grid RootGrid;

        private bool _contentLoaded;
    }

    public sealed class MailtoWindow : Window, IComponentConnector
    {

        public MailtoWindow()
        {
            this.SetViewModel(new MailtoWindow.MailViewModel());
            this.InitializeComponent();
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(GetString(522400168), typeof(string), typeof(MailtoWindow), new UIPropertyMetadata(string.Empty));

        public string Text
        {
            get
            {
                return (string)base.GetValue(TextProperty);
            }
            set
            {
                base.SetValue(TextProperty, value);
                this.GetViewModel().Text = value;
            }
        }

        public void SetMailVisibility(bool htp)
        {
            this.GetViewModel().MailToVisibility = (htp ? Visibility.Visible : Visibility.Hidden);
        }

        public MailtoWindow.MailViewModel GetViewModel()
        {
            return (MailtoWindow.MailViewModel)base.DataContext;
        }

        public void SetViewModel(MailtoWindow.MailViewModel htp)
        {
            base.DataContext = htp;
        }

        private void OnCopyClick(object htp, RoutedEventArgs hti)
        {
            string text = GetString(522400150) + this.Text + GetString(522400101) + DialogService.ccd().ccn();
            Clipboard.SetText(text);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool flag = this._contentLoaded;
            if (!flag)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(GetString(522399992), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            int num = connectionId;
            if (num != 1)
            {
                if (num != 2)
                {
                    this._contentLoaded = true;
                }
                else
                {
                    ((Button)target).Click += delegate (object value, RoutedEventArgs e)
                    {
                        string s = GetString(522400118) + this.Text + GetString(522400035) + DialogService.ccd().ccn();
                        string uri = HttpUtility.UrlPathEncode(s);
                        string s2 = GetString(522400050) + uri;
                        Process.Start(s2);
                    };
                }
            }
            else
            {
                ((Button)target).Click += this.OnCopyClick;
            }
        }

        private bool _contentLoaded;

        public sealed class MailViewModel : ViewModelBase
        {
            public string Text
            {
                get
                {
                    return this.text;
                }
                set
                {
                    bool flag = this.text == value;
                    if (!flag)
                    {
                        this.text = value;
                        this.__n672b189930caa966fefbc369(GetString(522400168));
                    }
                }
            }

            public Visibility MailToVisibility
            {
                get
                {
                    return this.mailToVisibility;
                }
                set
                {
                    bool flag = this.mailToVisibility == value;
                    if (!flag)
                    {
                        this.mailToVisibility = value;
                        this.__n672b189930caa966fefbc369(GetString(522400189));
                    }
                }
            }
            internal override void OnDataRefresh(object target)
            {
            }

            private string text;

            private Visibility mailToVisibility;
        }
    }
}
