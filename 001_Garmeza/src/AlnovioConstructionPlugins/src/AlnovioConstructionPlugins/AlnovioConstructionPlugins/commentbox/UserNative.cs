/*
 * Declares user32 calls for window device contexts. CaptureWindow pairs GetWindowDC with ReleaseDC
 * on the same handle.
 */
using System;
using System.Runtime.InteropServices;

internal static class UserNative
{
    [DllImport("user32.dll")]
    public static extern nint GetDesktopWindow();

    [DllImport("user32.dll", ExactSpelling = false)]
    public static extern nint GetWindowDC(nint p0);

    [DllImport("user32.dll")]
    public static extern nint ReleaseDC(nint p0, nint p1);
}
