using System;

internal static partial class ErrorHandling
{
    /// <summary>The user chose to stop the export when asked (ThrowIfUserCancels).</summary>
    internal sealed class UserCancelledException : OperationCanceledException
    {
        public UserCancelledException(string message) : base(message)
        {
        }
    }
}
