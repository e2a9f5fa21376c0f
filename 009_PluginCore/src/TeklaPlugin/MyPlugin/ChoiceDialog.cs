/*
 * A WPF window that stores the owner passed to its constructor together with an integer result,
 * which starts at 1 and is read back by callers through GetResult.
 */
#pragma warning disable CS1591

namespace a
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    
    
    public sealed partial class ChoiceDialog : System.Windows.Window {
        
        private ChoiceDialogOwner _owner;
        private int _result;

        public ChoiceDialog(ChoiceDialogOwner owner) {
            this._owner = owner;
            // Assigned before InitializeComponent runs, so GetResult yields 1 unless SetResult is
            // called again later.
            SetResult(1);
            this.InitializeComponent();
        }
        
        public int GetResult() {
            return this._result;
        }
        
        private void SetResult(int x)
        {
            this._result = x;
        }
        
        private void FirstButton_Click(object x, System.Windows.RoutedEventArgs y)
        {
        }
        
        private void ThirdButton_Click(object x, System.Windows.RoutedEventArgs y)
        {
        }
        
        private void FifthButton_Click(object x, System.Windows.RoutedEventArgs y)
        {
        }
    }
}
#pragma warning restore CS1591
