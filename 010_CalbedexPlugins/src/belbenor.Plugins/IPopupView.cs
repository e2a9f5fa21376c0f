using System;

/// <summary>
/// A small status window that shows what the plug-in is doing while the user waits (StatusPopupWindow): its text,
/// shown or hidden, closed when the work ends. Each call may come from any thread.
/// </summary>
public interface IPopupView : IDisposable
{
	void SetMessage(string message);

	void SetVisible(bool visible);

	void ClosePopup();
}
