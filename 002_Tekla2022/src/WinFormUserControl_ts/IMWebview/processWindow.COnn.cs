using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

#nullable disable
namespace Wizard
{
    public sealed class ImagePanel : UserControl, IDisposable, IComponentConnector
    {
        private ImageItem resourceHtml;

        internal Grid RootGrid;
        private bool _contentLoaded;

        public ImagePanel()
        {
            ComponentLoader.gdu(this, StringTable.Resolve(-1556138877));
        }

        public void SetImage(ImageItem x)
        {
            resourceHtml = x;
            if (!RootGrid.Children.Contains((UIElement) resourceHtml))
                RootGrid.Children.Add((UIElement) resourceHtml);
        }

        public void OnUnloaded(object x, EventArgs y)
        {
            RootGrid.Children.Remove((UIElement) resourceHtml);
        }

        public void UpdateImage(int id, string funcName, string paras)
        {
            string source = JoinArgs(new string[] { funcName, id.ToString(), paras ?? StringTable.Resolve(-1556087165) });
            if (resourceHtml == null)
                return;
            Dispatcher.Invoke(() => { resourceHtml.Source = new Uri(source); });
        }

        private string JoinArgs(string[] sourceArray)
        {
            string separator = StringTable.Resolve(-1556087141);
            return string.Join(separator, sourceArray);
        }

        public void Dispose()
        {
            RootGrid.Children.Remove((UIElement) resourceHtml);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri(StringTable.Resolve(-1556138827), UriKind.Relative));
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
                RootGrid = (Grid) target;
            else
                _contentLoaded = true;
        }
    }
}
