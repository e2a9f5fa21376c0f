/*
 * Parses a "major.minor" string into one int, major shifted left 16 bits plus minor, so versions
 * compare as plain integers; the original text is kept for ToString and GetSource.
 */
using System;

internal sealed class VersionNumber : IComparable
{
	public VersionNumber(string version)
	{
		try
		{
			string[] parts = version.Split(new char[] { '.' });
			if (parts.Length != 2)
			{
				throw new ArgumentException();
			}
			// For "2.5" the value is (2 << 16) + 5 = 131077.
			this.number = (int.Parse(parts[0]) << 16) + int.Parse(parts[1]);
			this.source = version;
		}
		catch
		{
			// Any failure, whether null input, a part count other than two or a non-numeric part,
			// is rethrown as ArgumentException with the input text prepended.
			throw new ArgumentException(version + StringPool.GetString(744453533));
		}
	}

	public static bool operator <(VersionNumber left, VersionNumber right)
	{
		return left.number < right.number;
	}

	public static bool operator >(VersionNumber left, VersionNumber right)
	{
		return left.number > right.number;
	}

	public static bool operator <=(VersionNumber left, VersionNumber right)
	{
		return left.number <= right.number;
	}

	public static bool operator >=(VersionNumber left, VersionNumber right)
	{
		return left.number >= right.number;
	}

	public string GetSource()
	{
		return this.source;
	}

	public int CompareTo(object obj)
	{
		VersionNumber other = obj as VersionNumber;
		// obj must be a VersionNumber; anything else leaves other null and throws.
		return this.number.CompareTo(other.number);
	}

	public static implicit operator VersionNumber(string version)
	{
		return new VersionNumber(version);
	}

	public override string ToString()
	{
		return this.source;
	}

	private string source;

	private int number;
}
