using System.ComponentModel;
using System.Windows;

public interface IWindowHost
{
    string Title { get; set; }
    double GetHeight();
    void SetHeight(double height);
    SizeToContent GetSizeToContent();
    void SetSizeToContent(SizeToContent sizeToContent);
    double Width { get; set; }
    void AddClosingHandler(CancelEventHandler handler);
    void RemoveClosingHandler(CancelEventHandler handler);
    bool? GetDialogResult();
    bool? GetIsChecked();
    void SetIsChecked(bool? isChecked);
    void Close();
    ScriptWebView GetContent();
}
