using System;
using System.Web;
using System.Windows;
using System.ComponentModel;

public interface IDialogWindow
{
	string Title { get; set; }
	double GetHeight();
	void SetHeight(double height);
	SizeToContent GetSizeToContent();
	void SetSizeToContent(System.Windows.SizeToContent sizeToContent);
	double Width { get; set; }

	void AddClosingHandler(System.ComponentModel.CancelEventHandler handler);
	void RemoveClosingHandler(System.ComponentModel.CancelEventHandler handler);

	bool? ShowDialog();
	bool? GetDialogResult();
	void SetDialogResult(System.Nullable<bool> result);
	void Close();

    ScriptWebView GetHost();
}
