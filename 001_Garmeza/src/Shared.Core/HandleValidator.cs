using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;

/// <summary>
/// Win32 window handles: finds, names and measures the windows of Tekla Structures, and shows the plugin windows owned by its main window.
/// </summary>
public sealed class HandleValidator
{
    private const uint PreviousWindow = 3;

    private static readonly HandleValidator instance = new HandleValidator();

    private HandleValidator()
    {
    }

    public static HandleValidator GetInstance() => instance;

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowTitle);

    [DllImport("user32.dll")]
    private static extern IntPtr GetWindow(IntPtr handle, uint command);

    [DllImport("user32.dll")]
    private static extern bool IsWindow(IntPtr handle);

    [DllImport("user32.dll")]
    private static extern bool GetWindowRect(IntPtr handle, out NativeRect rect);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetWindowText(IntPtr handle, StringBuilder text, int count);

    [DllImport("user32.dll")]
    private static extern int GetWindowTextLength(IntPtr handle);

    public static IntPtr GetPreviousWindow(IntPtr handle) => GetWindow(handle, PreviousWindow);

    [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
    public static extern IntPtr GetCurrentWindowHandle();

    [DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr handle);

    public bool ActivateWindow(IntPtr handle) => SetForegroundWindow(handle);

    public static bool IsValidHandle(IntPtr handle) => handle != IntPtr.Zero && IsWindow(handle);

    public string FormatHandle(IntPtr handle) => handle.ToInt64().ToString("X");

    public Rectangle? GetWindowBounds(IntPtr handle)
    {
        if (!GetWindowRect(handle, out NativeRect rect))
        {
            return null;
        }
        return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
    }

    public string GetWindowTitle(IntPtr handle)
    {
        StringBuilder title = new StringBuilder(GetWindowTextLength(handle) + 1);
        GetWindowText(handle, title, title.Capacity);
        return title.ToString();
    }

    /// <summary>
    /// Shows the window modally, owned by the given handle or else by the main window of Tekla Structures.
    /// </summary>
    public bool? ShowWindow(Window window, IntPtr? owner, EventHandler closed)
    {
        new WindowInteropHelper(window).Owner = owner ?? BasePointHelper.GetMainWindowHandle();
        if (closed != null)
        {
            window.Closed += closed;
        }
        return window.ShowDialog();
    }

    /// <summary>
    /// Closes the window on its own thread and waits until it is closed.
    /// </summary>
    public void CloseDialogAndWait(Window window)
    {
        window.Dispatcher.Invoke(new Action(window.Close));
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct NativeRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
