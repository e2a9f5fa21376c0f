/*
 * A plain set of public range fields.
 */
using System;

public sealed class ValueRange
{
	public string label;

	public int rank;

	public double minimum;

	/// <summary>
	/// Starts at PositiveInfinity, so any finite distance compares smaller.
	/// </summary>
	public double minimumDistance = double.PositiveInfinity;

	public int level;

	public double maximum;

	public double maximumDistance = double.PositiveInfinity;

	public string description;

	public bool isEnabled;

	public nint handle = IntPtr.Zero;
}
