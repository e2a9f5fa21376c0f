internal static partial class NativeCredentialApi
{
    /// <summary>How long Windows keeps a stored credential (CREDENTIAL.Persist).</summary>
    internal enum CredentialKind : uint
    {
        Session = 1U,
        LocalMachine = 2U,
        Enterprise = 3U
    }
}
