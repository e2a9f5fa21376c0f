/*
 * WPF user control that hosts elements in its Container panel, and disposes any disposable
 * children when they are cleared or when the control itself is disposed.
 */
namespace App
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public sealed partial class Ui : UserControl, IDisposable
    {
        private bool disposed;

        public Ui()
        {
            WindowHelpers.Initialize(this, ResourceStrings.LookupString(-337356487));
        }

        public void AddChild(UIElement element)
        {
            Container.Children.Add(element);
        }

        public void ClearChildren()
        {
            // Children implementing IDisposable are disposed before the panel is emptied; the
            // others are simply removed.
            foreach (var child in Container.Children)
            {
                var disposable = child as IDisposable;
                if (disposable == null)
                {
                    continue;
                }

                disposable.Dispose();
            }

            Container.Children.Clear();
        }

        protected void Dispose2(bool disposing)
        {
            // The disposed flag makes later Dispose calls do nothing; with disposing false, only
            // the flag is set.
            if (!disposed)
            {
                if (disposing)
                {
                    ClearChildren();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose2(true);
            GC.SuppressFinalize(this);
        }
    }
}
