using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

/// <summary>
/// Styles a borderless status window (StatusPopupWindow) once it has its handle: it takes away the window's system
/// menu, so that the popup, which has no title bar, cannot be closed or moved from the keyboard (Alt+Space) while the
/// plug-in works.
/// </summary>
internal static class WindowStyler
{
	private const int GWL_STYLE = -16;

	private const int WS_SYSMENU = 0x80000;

	[DllImport("user32.dll", SetLastError = true)]
	private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

	[DllImport("user32.dll")]
	private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

	public static void Apply(Window window)
	{
		IntPtr handle = new WindowInteropHelper(window).Handle;
		if (handle == IntPtr.Zero)
		{
			return;
		}
		SetWindowLong(handle, GWL_STYLE, GetWindowLong(handle, GWL_STYLE) & ~WS_SYSMENU);
	}
}
