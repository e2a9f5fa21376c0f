/*
 * Declares gdi32 entry points that CaptureWindow uses to copy a window into a memory bitmap. All
 * handles are passed as nint.
 */
using System;
using System.Runtime.InteropServices;

internal sealed class GdiNative
{
    /// <summary>
    /// Arguments in order are: destination DC, destination x, y, width, height, source DC, source
    /// x, y, and raster operation code.
    /// </summary>
    [DllImport("gdi32.dll", ExactSpelling = false)]
    public static extern bool BitBlt(nint p0, int p1, int p2, int p3, int p4, nint p5, int p6, int p7, int p8);

    [DllImport("gdi32.dll", ExactSpelling = false)]
    public static extern nint CreateCompatibleBitmap(nint p0, int p1, int p2);

    [DllImport("gdi32.dll", ExactSpelling = false)]
    public static extern nint CreateCompatibleDC(nint p0);

    [DllImport("gdi32.dll", ExactSpelling = false)]
    public static extern bool DeleteDC(nint p0);

    [DllImport("gdi32.dll", ExactSpelling = false)]
    public static extern bool DeleteObject(nint p0);

    [DllImport("gdi32.dll", ExactSpelling = false)]
    public static extern nint SelectObject(nint p0, nint p1);

    [DllImport("gdi32.dll", ExactSpelling = false)]
    public static extern int GetDeviceCaps(nint p0, int p1);
}
