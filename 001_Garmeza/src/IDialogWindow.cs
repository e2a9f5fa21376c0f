/*
 * Window abstraction with WPF Window members (title, size, SizeToContent, the cancellable Closing
 * event, ShowDialog, DialogResult and Close), plus GetHost for the embedded ScriptWebView.
 */
using System;
using System.Web;
using System.Windows;
using System.ComponentModel;

public interface IDialogWindow
{
	string Title { get; set; }
	double Height { get; set; }
	SizeToContent SizeToContent { get; set; }
	double Width { get; set; }

	event System.ComponentModel.CancelEventHandler Closing;

	bool? ShowDialog();
	bool? DialogResult { get; set; }
	void Close();

    ScriptWebView GetHost();
}
