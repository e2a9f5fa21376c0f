using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
// ReSharper disable All




internal sealed class StructHandle : CriticalHandleZeroOrMinusOneIsInvalid
{
    internal StructHandle(IntPtr handle) => this.SetHandle(handle);

    internal NativeCredential ReadStructure()
    {
        if (this.IsInvalid)
            throw new InvalidOperationException(StringPool.GetString(744416361));
        return new NativeCredential((CredentialNative.CredentialData)Marshal.PtrToStructure(this.handle, typeof(CredentialNative.CredentialData)));
    }

    protected override bool ReleaseHandle()
    {
        if (this.IsInvalid)
            return false;
        CredentialNative.CredFree(this.handle);
        this.SetHandleAsInvalid();
        return true;
    }
}
