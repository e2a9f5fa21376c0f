/*
 * Mutable bag of public fields with no behaviour. Minimum and Maximum both start at positive
 * infinity, and Handle starts at IntPtr.Zero.
 */
using System;

public sealed class MeasurementRecord
{
    public string Title;
    public int Count;
    public double Sum;
    public int Index;
    public double Total;
    public string Description;
    public bool IsValid;
    public double Minimum = double.PositiveInfinity;
    public double Maximum = double.PositiveInfinity;
    public IntPtr Handle = IntPtr.Zero;
}
