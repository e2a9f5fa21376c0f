internal static partial class Guards
{
	/// <summary>
	/// When condition is false, logs the message wrapped in fixed pool strings. It returns
	/// condition unchanged, so the call can sit directly inside an if.
	/// </summary>
	public static bool WarnIfFalse(bool condition, string message)
	{
		if (!condition)
		{
			Logger.LogInfo(StringPool.GetString(744421501) + message + StringPool.GetString(744421528), null);
		}
		return condition;
	}

	public static bool WarnIfNull(object value, string message)
	{
		bool isNull = value == null;
		if (isNull)
		{
			Logger.LogInfo(StringPool.GetString(744421520) + message + StringPool.GetString(744421528), null);
		}
		return !isNull;
	}

	public static bool AlwaysValid(bool condition, string message)
	{
		return true;
	}

	/// <summary>
	/// Unlike the Warn methods, a false condition throws aaq with the message appended.
	/// </summary>
	public static bool ThrowIfFalse(bool condition, string message)
	{
		if (!condition)
		{
			throw new aaq(StringPool.GetString(744421542) + message);
		}
		return true;
	}
}
