using System;
using System.Net;
using System.Runtime.InteropServices;

/// <summary>
/// A credential of the Windows credential store in managed form: read from the native CREDENTIAL structure
/// (NativeStructHandle.ReadStructure) or made from a NetworkCredential to be written (NativeCredentials.TryStoreCredential).
/// UserName is the stored user name (may hold "domain\user"), Password the secret.
/// </summary>
internal sealed class CredentialHandle
{
    public string TargetName;
    public NativeCredentialApi.CredentialKind Persistence = NativeCredentialApi.CredentialKind.LocalMachine;
    public string UserName;
    public string Password;

    public CredentialHandle(NetworkCredential credential)
    {
        if (credential == null)
        {
            throw new ArgumentNullException(nameof(credential));
        }
        UserName = string.IsNullOrEmpty(credential.Domain) ? credential.UserName : credential.Domain + "\\" + credential.UserName;
        Password = credential.Password;
    }

    public CredentialHandle(NativeCredentialApi.NativeCredential native)
    {
        TargetName = native.TargetName != IntPtr.Zero ? Marshal.PtrToStringUni(native.TargetName) : null;
        UserName = native.UserName != IntPtr.Zero ? Marshal.PtrToStringUni(native.UserName) : null;
        Password = native.CredentialBlob != IntPtr.Zero && native.CredentialBlobSize > 0
            ? Marshal.PtrToStringUni(native.CredentialBlob, (int)native.CredentialBlobSize / 2)
            : string.Empty;
        Persistence = (NativeCredentialApi.CredentialKind)native.Persist;
    }

    /// <summary>
    /// The native structure for CredWriteW. Its strings are allocated with StringToCoTaskMemUni and live as long as the process
    /// (a credential is written rarely and the structure is passed straight on).
    /// </summary>
    public NativeCredentialApi.NativeCredential ToNative()
    {
        string secret = Password ?? string.Empty;
        return new NativeCredentialApi.NativeCredential
        {
            Flags = 0U,
            Type = NativeCredentialApi.CredentialFlags.Generic,
            TargetName = Marshal.StringToCoTaskMemUni(TargetName),
            CredentialBlobSize = (uint)(secret.Length * 2),
            CredentialBlob = Marshal.StringToCoTaskMemUni(secret),
            Persist = (uint)Persistence,
            UserName = Marshal.StringToCoTaskMemUni(UserName)
        };
    }
}
