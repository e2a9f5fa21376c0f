/*
 * Owns a pointer to a native credential buffer, copies it into a managed CredentialHandle when
 * asked, and passes the buffer to CredFree when the handle is released.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

internal sealed class NativeStructHandle : CriticalHandleZeroOrMinusOneIsInvalid
{
    internal NativeStructHandle(IntPtr pointer)
    {
        this.SetHandle(pointer);
    }

    internal CredentialHandle ReadStructure()
    {
        // Zero and -1 both count as invalid under the base class.
        if (IsInvalid)
            throw new InvalidOperationException("Handle is an invalid ptr.");

        NativeCredentialApi.NativeCredential @struct =
            (NativeCredentialApi.NativeCredential) Marshal.PtrToStructure(handle, typeof(NativeCredentialApi.NativeCredential));
        return new CredentialHandle(@struct);
    }

    protected override bool ReleaseHandle()
    {
        if (!base.IsInvalid)
        {
            NativeCredentialApi.CredFree(handle);
            // Marking the handle invalid after freeing means a repeated release returns false and
            // does not free again.
            this.SetHandleAsInvalid();
            return true;
        }
        return false;
    }
}
