/*
 * A WPF user control that hosts elements in its ContentGrid and, when disposed, disposes each
 * child implementing IDisposable before clearing the grid.
 */
using System;
using System.Windows;
using UserControl = System.Windows.Controls.UserControl;

namespace a {
    public sealed partial class ElementHostPanel : UserControl, IDisposable {
        bool disposed;

        public ElementHostPanel() => InitializeComponent();

        public void AddElement(UIElement element) {
            ContentGrid.Children.Add(element);
        }

        public void DisposeChildren() {
            foreach (object child in ContentGrid.Children) {
                IDisposable disposable = child as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            // Clearing happens only after the loop, and it removes the non-disposable children
            // too.
            ContentGrid.Children.Clear();
        }

        protected void DisposeCore(bool disposing) {
            // The flag makes repeated Dispose calls no-ops, so children are disposed at most once.
            if (!disposed) {
                if (disposing) DisposeChildren();
                disposed = true;
            }
        }

        public void Dispose() {
            DisposeCore(true);
            GC.SuppressFinalize(this);
        }
    }
}
