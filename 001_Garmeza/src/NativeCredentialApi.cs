/*
 * P/Invoke declarations for the Windows Credential Manager (read, write, delete and free a
 * credential) and for CredUI user-name parsing.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal static partial class NativeCredentialApi
{
    /// <summary>
    /// The field order and sequential Unicode layout must match the native CREDENTIALW struct, or
    /// the marshalled fields land at the wrong offsets. The string fields are raw IntPtr values, so
    /// callers marshal them by hand.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct NativeCredential
    {
        public uint Flags;
        public CredentialFlags Type;
        public IntPtr TargetName;
        public IntPtr Comment;
        public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
        /// <summary>
        /// The blob is CredentialBlobSize bytes at CredentialBlob and is not null-terminated, so
        /// readers must copy exactly that many bytes.
        /// </summary>
        public uint CredentialBlobSize;
        public IntPtr CredentialBlob;
        public uint Persist;
        public uint AttributeCount;
        public IntPtr Attributes;
        public IntPtr TargetAlias;
        public IntPtr UserName;
    }

    /// <summary>
    /// Splits a user name into user and domain parts written into the two StringBuilders, whose
    /// capacities must cover the max-char counts passed; the result is an error code, not a bool.
    /// </summary>
    [DllImport("credui.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern NativeResult CredUIParseUserNameW(string userName, StringBuilder user, int userMaxChars, StringBuilder domain, int domainMaxChars);

    [DllImport("Advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern bool CredDeleteW(string target, CredentialFlags type, int flags);

    /// <summary>
    /// On success, the credential pointer refers to memory allocated by the system, which must be
    /// released with CredFree once its fields have been copied out.
    /// </summary>
    [DllImport("Advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern bool CredReadW(string target, CredentialFlags type, int flags, out IntPtr credential);

    /// <summary>
    /// SetLastError lets callers read the failure reason with Marshal.GetLastWin32Error after a
    /// false return.
    /// </summary>
    [DllImport("Advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern bool CredWriteW([In] ref NativeCredential credential, [In] uint flags);

    [DllImport("Advapi32.dll", SetLastError = true)]
    internal static extern bool CredFree([In] IntPtr buffer);
}
