/*
 * Window that keeps a reference to its owning MainWindow and an integer selection that callers
 * read through GetSelectedIndex.
 */
namespace Wizard {
    
    
    public sealed partial class ActionWindow : System.Windows.Window {
        
        private MainWindow mainWindow;
        
        /// <summary>
        /// Changed only through the private SetSelectedIndex, so code outside the class can read it
        /// but not set it.
        /// </summary>
        private int selectedIndex;
        
        public ActionWindow(MainWindow owner) {
            this.mainWindow = owner;
            // Set to 1 before InitializeComponent, so the index already holds 1 when the controls
            // are built.
            this.SetSelectedIndex(1);
            this.InitializeComponent();
        }
        
        public int GetSelectedIndex() {
            return this.selectedIndex;
        }
        
        private void SetSelectedIndex(int index) {
            selectedIndex = index;
        }
        
        private void OnFirstButtonClick(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        private void OnSecondButtonClick(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        private void OnThirdButtonClick(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        private void OnSixthButtonClick(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        private void OnFifthButtonClick(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        private void OnFourthButtonClick(object sender, System.Windows.RoutedEventArgs e) {
        }
    }
}
