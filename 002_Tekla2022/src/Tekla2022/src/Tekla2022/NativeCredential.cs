/*
 * Converts credential records between an unmanaged CredentialNative.CredentialData struct and
 * managed fields, in both directions. One constructor reads strings out of the native pointers.
 * Another builds a generic, session-persisted credential from a NetworkCredential. ToNative writes
 * the fields back into a new struct with freshly allocated strings.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class NativeCredential
{
	public uint Attributes;

	public CredentialNative.CredentialTypeFlag CredentialType;

	public string TargetName;

	public string Comment;

	public DateTime LastWritten;

	public uint BlobSize;

	public string Password;

	public CredentialNative.CredentialFlag Persistence;

	public uint Reserved;

	public IntPtr AttributesPointer;

	public string TargetAlias;

	public string UserName;

	internal NativeCredential(CredentialNative.CredentialData data)
	{
		BlobSize = data.CredentialBlobSize;
		// CredentialBlobSize counts bytes, while PtrToStringUni takes UTF-16 characters, so 10
		// bytes read 5 characters. At 2 bytes or fewer, Password stays null.
		if (data.CredentialBlobSize > 2)
		{
			Password = Marshal.PtrToStringUni(data.CredentialBlob, (int)data.CredentialBlobSize / 2);
		}
		UserName = Marshal.PtrToStringUni(data.UserName);
		TargetName = Marshal.PtrToStringUni(data.TargetName);
		TargetAlias = Marshal.PtrToStringUni(data.TargetAlias);
		CredentialType = data.Type;
		Attributes = data.Flags;
		Persistence = (CredentialNative.CredentialFlag)data.Persist;
		try
		{
			// The FILETIME halves are joined as high << 32 | low. The low half goes through uint
			// so that a negative int does not sign-extend over the high bits. An out-of-range
			// value leaves LastWritten at DateTime.MinValue.
			LastWritten = DateTime.FromFileTime((long)data.LastWritten.dwHighDateTime << 32 | (uint)data.LastWritten.dwLowDateTime);
		}
		catch (ArgumentOutOfRangeException)
		{
		}
	}

	public NativeCredential(NetworkCredential credential)
	{
		Password = credential.Password;
		UserName = (string.IsNullOrWhiteSpace(credential.Domain) ? credential.UserName : (credential.Domain + StringPool.GetString(744417086) + credential.UserName));
		// BlobSize is the UTF-16 byte length, which is twice the character count.
		BlobSize = (uint)Encoding.Unicode.GetBytes(credential.Password).Length;
		Reserved = 0u;
		AttributesPointer = IntPtr.Zero;
		Comment = null;
		TargetAlias = null;
		CredentialType = CredentialNative.CredentialTypeFlag.Generic;
		Persistence = CredentialNative.CredentialFlag.Session;
	}

	internal CredentialNative.CredentialData ToNative()
	{
		CredentialNative.CredentialData result = default(CredentialNative.CredentialData);
		result.AttributeCount = 0u;
		result.Attributes = IntPtr.Zero;
		result.Comment = IntPtr.Zero;
		result.TargetAlias = IntPtr.Zero;
		result.Type = CredentialType;
		result.Persist = (uint)Persistence;
		// These CoTaskMem strings are not freed here; whoever receives the struct must release
		// them with Marshal.FreeCoTaskMem.
		result.UserName = Marshal.StringToCoTaskMemUni(UserName);
		result.TargetName = Marshal.StringToCoTaskMemUni(TargetName);
		result.CredentialBlob = Marshal.StringToCoTaskMemUni(Password);
		result.CredentialBlobSize = BlobSize;
		// When LastWritten is MinValue, as it is after a failed conversion, the native timestamp
		// stays zero.
		if (LastWritten != DateTime.MinValue)
		{
			long fileTime = LastWritten.ToFileTimeUtc();
			result.LastWritten.dwLowDateTime = (int)(fileTime & 0xFFFFFFFFL);
			result.LastWritten.dwHighDateTime = (int)((fileTime >> 32) & 0xFFFFFFFFL);
		}
		return result;
	}
}
