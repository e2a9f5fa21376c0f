/*
 * User control whose layout is loaded through ComponentLoader and which hosts child elements in
 * contentGrid. It disposes any disposable children when they are removed or when the control
 * itself is disposed.
 */
namespace Wizard {
    
    
    public sealed partial class ProgressBarView : System.Windows.Controls.UserControl, System.IDisposable {
        
        private bool disposed;
        
        public ProgressBarView() {
            ComponentLoader.Load(this, Messages.GetString(136225073));
        }
        
        public void AddChild(System.Windows.UIElement element) {
            this.contentGrid.Children.Add(element);
        }
        
        public void RemoveChildren() {
            // Children are disposed inside the loop and cleared only afterwards, because changing
            // the collection while enumerating it would throw.
            foreach (object child in contentGrid.Children) {
                System.IDisposable disposable = child as System.IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            contentGrid.Children.Clear();
        }
        
        protected void DisposeResources(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    RemoveChildren();
                }
                // Set on the first call, so later Dispose calls do nothing.
                disposed = true;
            }
        }
        
        public void Dispose() {
            DisposeResources(true);
            System.GC.SuppressFinalize((object)this);
        }
    }
}
