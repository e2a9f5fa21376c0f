/// <summary>
/// Holds a four-character array that starts as comma, quote, CR and LF; only the first two can be
/// read and replaced.
/// </summary>
internal abstract class CharBuffer
{
	protected char[] Chars = new char[] { ',', '"', '\r', '\n' };

	public char First()
	{
		return Chars[0];
	}

	public void SetFirst(char value)
	{
		Chars[0] = value;
	}

	public char Second()
	{
		return Chars[1];
	}

	public void SetSecond(char value)
	{
		Chars[1] = value;
	}
}
