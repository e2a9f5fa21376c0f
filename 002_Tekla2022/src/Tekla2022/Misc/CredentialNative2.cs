/*
 * Writes, reads and deletes entries in the Windows credential store through CredentialNative
 * calls, turning native failures into Win32Exception with the error code and target. Reading
 * reports a missing entry as null instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;

/// <summary>
/// Access to the Windows credential store.
/// </summary>
public static class CredentialNative2
{
    /// <summary>
    /// Win32 not-found code that ReadCredential treats as an absent entry rather than a failure.
    /// </summary>
    private const int ErrorNotFound = 1168;

    /// <summary>
    /// Writes the credential under the given target name.
    /// </summary>
    public static bool TryAcquireHandle(string target, NetworkCredential credential)
    {
        NativeCredential nativeCredential = new NativeCredential(credential);
        nativeCredential.TargetName = target;
        nativeCredential.Persistence = CredentialNative.CredentialFlag.Enterprise;
        CredentialNative.CredentialData data = nativeCredential.ToNative();
        // The method returns true or throws, so callers never see false.
        if (CredentialNative.CredWriteW(ref data, 0u))
        {
            return true;
        }
        // The last error is read immediately after the failed call, before other calls can
        // overwrite it.
        int error = Marshal.GetLastWin32Error();
        throw new Win32Exception(error, string.Format(StringPool.GetString(744417149), error, target));
    }

    /// <summary>
    /// Reads the credential stored under the given target name,
    /// or null when there is none.
    /// </summary>
    public static NetworkCredential ReadCredential(string target, CredentialKind kind)
    {
        NetworkCredential credential;
        IntPtr handle;
        if (!CredentialNative.CredReadW(target, (CredentialNative.CredentialTypeFlag)kind, 0, out handle))
        {
            int error = Marshal.GetLastWin32Error();
            if (error == ErrorNotFound)
            {
                return null;
            }
            throw new Win32Exception(error, string.Format(StringPool.GetString(744417193), error, target, kind));
        }
        try
        {
            // Disposing the StructHandle after reading ties the native block's lifetime to this
            // conversion.
            using (StructHandle structHandle = new StructHandle(handle))
            {
                credential = CredentialConverter.ToNetworkCredential(structHandle.ReadStructure());
            }
        }
        catch (Exception)
        {
            // Any conversion failure also yields null, so null covers both missing and unreadable
            // entries.
            credential = null;
        }
        return credential;
    }

    /// <summary>
    /// Deletes the generic credential stored under the given target name.
    /// </summary>
    public static bool RemoveCredential(string target)
    {
        // Only Generic entries are deleted, whatever kind was written or read.
        if (CredentialNative.CredDeleteW(target, CredentialNative.CredentialTypeFlag.Generic, 0))
        {
            return true;
        }
        int error = Marshal.GetLastWin32Error();
        throw new Win32Exception(error, string.Format(StringPool.GetString(744416265), error, target));
    }

    /// <summary>
    /// ReadCredential casts these values straight to CredentialTypeFlag, so they must keep its
    /// numbering.
    /// </summary>
    public enum CredentialKind : uint
    {
        Generic = 1u,
        Windows = 2u,
        CertificateBased = 3u,
    }
}
