/*
 * Hosts UI elements in the contentGrid declared in the XAML markup. Clearing disposes any child
 * that implements IDisposable before removing it, and Dispose runs that clearing once.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ExportWizard
{
    public sealed partial class ElementHost : UserControl, IDisposable
    {
        private bool disposed;

        public ElementHost()
        {
            InitializeComponent();
        }

        public void AddElement(UIElement element)
        {
            this.contentGrid.Children.Add(element);
        }

        public void ClearElements()
        {
            // Each child is disposed before Clear, because removing children from the grid does
            // not dispose them.
            foreach (object child in this.contentGrid.Children)
            {
                IDisposable disposable = child as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            this.contentGrid.Children.Clear();
        }

        protected void ReleaseResources(bool disposing)
        {
            // The disposed flag turns repeated Dispose calls into no-ops, so children are cleared
            // and disposed at most once.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.ClearElements();
                }
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            this.ReleaseResources(true);
            GC.SuppressFinalize(this);
        }
    }
}
