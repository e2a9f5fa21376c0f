internal static partial class NativeCredentialApi
{
    /// <summary>The type of a stored Windows credential (CREDENTIAL.Type, CRED_TYPE_*).</summary>
    internal enum CredentialFlags : uint
    {
        Generic = 1U,
        DomainPassword = 2U,
        DomainCertificate = 3U,
        DomainVisiblePassword = 4U
    }

    /// <summary>The result of CredUIParseUserNameW (a Win32 error code).</summary>
    internal enum NativeResult : uint
    {
        Success = 0U,
        InvalidParameter = 87U,
        InsufficientBuffer = 122U,
        InvalidAccountName = 1315U
    }
}
