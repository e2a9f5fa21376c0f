namespace TalbeZa.Core.SharedCommands
{
    public partial class MessageBoxCommands
    {
        /// <summary> The icon that the web page's message box shows beside its text. </summary>
        public enum MessageBoxIcon
        {
            None = 0,
            Error = 1,
            Warning = 2,
            Question = 3,
            Asterisk = 4,
            Exclamation = 5
        }
    }
}
