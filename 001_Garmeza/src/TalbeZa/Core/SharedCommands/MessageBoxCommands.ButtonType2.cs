namespace TalbeZa.Core.SharedCommands
{
    public partial class MessageBoxCommands
    {
        /// <summary> How the web page's message box draws a button (default: the primary, confirming one). </summary>
        public enum ButtonType2
        {
            Primary = 0,
            Secondary = 1,
            Ok = 2,
            Cancel = 3,
            CustomAction = 4
        }
    }
}
