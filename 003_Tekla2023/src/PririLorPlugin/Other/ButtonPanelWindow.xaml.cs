/*
 * WPF window that keeps the plugin application object and a current step number, which starts at 1
 * and which callers can read through GetCurrentStep.
 */
using System.Windows;

namespace App.Wizard
{
    /// <summary>
    /// Interaction logic for ButtonPanelWindow.xaml
    /// </summary>
    public sealed partial class ButtonPanelWindow : Window
    {
        private ModelPluginApplication application;
        /// <summary>
        /// Written only through SetCurrentStep. The constructor sets it to 1, and nothing else in
        /// this class changes it.
        /// </summary>
        private int currentStep;

        public ButtonPanelWindow(ModelPluginApplication application)
        {
            this.application = application;
            // The step is set before the XAML loads, so it already reads 1 while
            // InitializeComponent runs.
            SetCurrentStep(1);
            InitializeComponent();
        }

        public int GetCurrentStep()
        {
            return currentStep;
        }

        private void SetCurrentStep(int step)
        {
            currentStep = step;
        }

        private void FirstButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SecondButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ThirdButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void FourthButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void FifthButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
