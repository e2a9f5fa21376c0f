/*
 * Holds a credential in managed form and converts it to and from the CredentialEntry struct used
 * by NativeCredentials. One constructor reads an entry's unmanaged pointers into strings. Another
 * builds a generic, session-persisted credential from a NetworkCredential. ToNative goes the other
 * way and allocates unmanaged copies of the strings.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class NativeCredential
{
    public uint Flags;
    public NativeCredentials.tn Type;
    public string TargetName;
    public string Comment;
    public DateTime LastWritten;
    public uint CredentialBlobSize;
    public string CredentialBlob;
    public NativeCredentials.tp Persist;
    public uint AttributeCount;
    public IntPtr Attributes;
    public string TargetAlias;
    public string UserName;

    internal NativeCredential(NativeCredentials.CredentialEntry entry)
    {
        CredentialBlobSize = entry.CredentialBlobSize;
        // The size is in bytes and the blob is UTF-16, so halving it gives the character count: a
        // 10-byte blob yields 5 characters. Blobs of two bytes or fewer leave CredentialBlob null.
        if (entry.CredentialBlobSize > 2u)
        {
            CredentialBlob = Marshal.PtrToStringUni(entry.CredentialBlob, (int)entry.CredentialBlobSize / 2);
        }

        UserName = Marshal.PtrToStringUni(entry.UserName);
        TargetName = Marshal.PtrToStringUni(entry.TargetName);
        TargetAlias = Marshal.PtrToStringUni(entry.TargetAlias);
        Type = entry.Type;
        Flags = entry.Flags;
        Persist = (NativeCredentials.tp)entry.Persist;
        try
        {
            // FILETIME splits a 64-bit tick count into two 32-bit halves. The low half is cast to
            // uint so a negative int does not sign-extend over the high half. Out-of-range values
            // leave LastWritten at DateTime.MinValue.
            LastWritten = DateTime.FromFileTime((long)entry.LastWritten.dwHighDateTime << 32 | (uint)entry.LastWritten.dwLowDateTime);
        }
        catch (ArgumentOutOfRangeException)
        {
        }
    }

    public NativeCredential(NetworkCredential credential)
    {
        CredentialBlob = credential.Password;
        // A non-blank domain is joined to the user name with a table separator string; TargetName
        // is left unset by this constructor.
        UserName = string.IsNullOrWhiteSpace(credential.Domain) ? credential.UserName : credential.Domain + StringTable.GetString(-260688142) + credential.UserName;
        // The size counts UTF-16 bytes, two per character, which matches how the entry constructor
        // reads the blob back.
        CredentialBlobSize = (uint)Encoding.Unicode.GetBytes(credential.Password).Length;
        AttributeCount = 0u;
        Attributes = IntPtr.Zero;
        Comment = null;
        TargetAlias = null;
        Type = NativeCredentials.tn.Generic;
        Persist = NativeCredentials.tp.Session;
    }

    internal NativeCredentials.CredentialEntry ToNative()
    {
        NativeCredentials.CredentialEntry entry = default(NativeCredentials.CredentialEntry);
        entry.AttributeCount = 0u;
        entry.Attributes = IntPtr.Zero;
        entry.Comment = IntPtr.Zero;
        entry.TargetAlias = IntPtr.Zero;
        entry.Type = Type;
        entry.Persist = (uint)Persist;
        // Each StringToCoTaskMemUni call allocates unmanaged memory that the caller of ToNative
        // owns and must release with Marshal.FreeCoTaskMem.
        entry.UserName = Marshal.StringToCoTaskMemUni(UserName);
        entry.TargetName = Marshal.StringToCoTaskMemUni(TargetName);
        entry.CredentialBlob = Marshal.StringToCoTaskMemUni(CredentialBlob);
        entry.CredentialBlobSize = CredentialBlobSize;
        // MinValue means no timestamp was read or set, so the FILETIME fields stay zero.
        if (LastWritten != DateTime.MinValue)
        {
            long fileTime = LastWritten.ToFileTimeUtc();
            entry.LastWritten.dwLowDateTime = (int)(fileTime & 4294967295L);
            entry.LastWritten.dwHighDateTime = (int)(fileTime >> 32 & 4294967295L);
        }

        return entry;
    }
}
