using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;

public static class NativeCredentials
{
    public enum CredentialType : uint
    {
        Generic = 1U,
        Windows,
        CertificateBased
    }

    public static bool TryStoreCredential(string target, NetworkCredential networkCredential)
    {
        CredentialHandle credentialHandle = new CredentialHandle(networkCredential);
        credentialHandle.TargetName = target; credentialHandle.Persistence = NativeCredentialApi.CredentialKind.Enterprise;
        NativeCredentialApi.NativeCredential native = credentialHandle.ToNative();
        if (NativeCredentialApi.CredWriteW(ref native, 0U))
        {
            return true;
        }
        int lastWin32Error = Marshal.GetLastWin32Error();
        throw new Win32Exception(lastWin32Error, string.Format(ResourceStrings.LookupString(-337367969), lastWin32Error, target));
    }

    public static NetworkCredential ReadCredential(string target, NativeCredentials.CredentialType type)
    {
        IntPtr credentialPointer;
        if (!NativeCredentialApi.CredReadW(target, (NativeCredentialApi.CredentialFlags)type, 0, out credentialPointer))
        {
            int lastWin32Error = Marshal.GetLastWin32Error();
            if (lastWin32Error == 1168)
            {
                return null;
            }
            throw new Win32Exception(lastWin32Error, string.Format(ResourceStrings.LookupString(-337367925), lastWin32Error, target, type));
        }
        try
        {
            using (NativeStructHandle structHandle = new NativeStructHandle(credentialPointer))
            {
                return CredentialExtensions.ToNetworkCredential(structHandle.ReadStructure());
            }
        }
        catch (Exception)
        {
        }
        return null;
    }

    public static bool TryDeleteCredential(string target)
    {
        if (NativeCredentialApi.CredDeleteW(target, NativeCredentialApi.CredentialFlags.Generic, 0))
        {
            return true;
        }
        int lastWin32Error = Marshal.GetLastWin32Error();
        throw new Win32Exception(lastWin32Error, string.Format(ResourceStrings.LookupString(-337367253), lastWin32Error, target));
    }
}
