/*
 * Turns a CredentialHandle into a System.Net.NetworkCredential and returns null for a null handle.
 * A non-empty user name is split into user and domain parts by the native CredUIParseUserNameW
 * call.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class CredentialExtensions
{
    internal static System.Net.NetworkCredential ToNetworkCredential(this CredentialHandle credential)
    {
      if (credential == null)
        return null;
      string userName = string.Empty;
      string domain = string.Empty;
      string password = credential.Password;
      if (!string.IsNullOrEmpty(credential.UserName))
      {
        string domainName = credential.UserName;
        // Each buffer gets the input length plus two, which leaves room for any part split from
        // the name plus a terminator.
        StringBuilder stringBuilder1 = new StringBuilder(credential.UserName.Length + 2);
        StringBuilder stringBuilder2 = new StringBuilder(credential.UserName.Length + 2);
        NativeCredentialApi.NativeResult result = NativeCredentialApi.CredUIParseUserNameW(domainName, stringBuilder1, stringBuilder1.Capacity, stringBuilder2, stringBuilder2.Capacity);
        // The error code is read straight after the native call so that no later call can
        // overwrite it.
        int lastWin32Error = Marshal.GetLastWin32Error();
        // A name the parser rejects as an account name is kept whole as the user name with an
        // empty domain, while any other failure throws.
        if (result == NativeCredentialApi.NativeResult.InvalidAccountName)
          stringBuilder1.Append(domainName);
        else if (result != NativeCredentialApi.NativeResult.Success)
          throw new Win32Exception(lastWin32Error, string.Format(ResourceStrings.LookupString(-337368044), lastWin32Error));
        userName = stringBuilder1.ToString();
        domain = stringBuilder2.ToString();
      }
      return new System.Net.NetworkCredential(userName, password, domain);
    }
}
