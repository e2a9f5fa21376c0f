namespace TalbeZa.Core.SharedCommands
{
    public partial class MessageBoxCommands
    {
        /// <summary>
        /// The button that closed a three-button confirm dialog (IDialogHost.ShowConfirmDialog):
        /// the first (primary) button, the second one, or cancel.
        /// </summary>
        public enum ButtonResult
        {
            Yes = 0,
            Primary = Yes,
            No = 1,
            Cancel = 2
        }
    }
}
