/*
 * Runs actions on the UI thread in two call forms, InvokeOnUiThread and BeginInvokeOnUiThread,
 * tags each action with a name, and can be shut down.
 */
using System;
using System.Web;

using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Comments.Models;
using Calbedex.Plugins.Core.Shared.Models;

internal interface IDialogService
{
	void InvokeOnUiThread(string name, System.Action action);
	void BeginInvokeOnUiThread(string name, System.Action action);
	void Shutdown();
}
