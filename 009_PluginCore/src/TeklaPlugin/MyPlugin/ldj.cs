/*
 * Partial WPF window offering a choice. The constructor stores the given object, presets the
 * result, then calls InitializeComponent to build the window's controls from its markup. GetResult
 * returns whatever value _result holds, and only the window's own code can change it through the
 * private SetResult.
 */
#pragma warning disable CS1591

namespace a
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    
    
    public sealed partial class ChoiceDialog : System.Windows.Window {
        
        private dje_q9RBAKW42LWYAXB77LE3KS4FQRE69FYMJPD6J893L6KH9RLTEPWWLLAFDPCUKGMBRGQG2MNSKJD3ZW_ejd _owner;
        private int _result;

        public ChoiceDialog(dje_q9RBAKW42LWYAXB77LE3KS4FQRE69FYMJPD6J893L6KH9RLTEPWWLLAFDPCUKGMBRGQG2MNSKJD3ZW_ejd x) {
            this._owner = x;
            // Setting the result before InitializeComponent means GetResult returns 1 from the
            // moment the window exists, unless SetResult is called again.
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
