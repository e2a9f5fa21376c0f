internal static partial class Guards
{
	/// <summary>
	/// Returns the input unchanged, so a caller can branch on it. A false value only writes a debug
	/// log line and never throws.
	/// </summary>
	public static bool WarnUnlessTrue(bool value, string messageIfBad)
	{
		bool isFalse = !value;
		if (isFalse)
		{
			Logger.LogDebug("Expected condition to be true: " + messageIfBad + ResourceStrings.LookupString(-337366086), null);
		}
		return value;
	}

	/// <summary>
	/// Returns true for a non-null value. A null is logged at debug level and gives false.
	/// </summary>
	public static bool CheckNotNull(object value, string messageIfBad)
	{
		bool isNull = value == null;
		if (isNull)
		{
			Logger.LogDebug("Expected not to be null: " + messageIfBad + ResourceStrings.LookupString(-337366086), null);
		}
		return !isNull;
	}

	/// <summary>
	/// Returns true whatever is passed, and both arguments are ignored.
	/// </summary>
	public static bool AlwaysValid(bool value, string messageIfBad)
	{
		return true;
	}

	/// <summary>
	/// Either throws GuardException or returns true, so callers never see false.
	/// </summary>
	public static bool ThrowUnlessTrue(bool value, string messageIfBad)
	{
		bool isFalse = !value;
		if (isFalse)
		{
			throw new Guards.GuardException("Expected condition to be true: " + messageIfBad);
		}
		return true;
	}

	/// <summary> Thrown by ThrowUnlessTrue when an expected condition does not hold. </summary>
	internal sealed class GuardException : System.Exception
	{
		public GuardException(string message)
			: base(message)
		{
		}
	}
}
