/*
 * Wraps a value with a flag that tells whether it was actually supplied. Converting implicitly
 * from T marks it supplied. Create builds an unsupplied default with a label, for which GetValue
 * and GetRequired throw InvalidOperationException naming the type and the label or the given name.
 */
using System;

internal sealed class RequiredValue<T>
{
	public string Label;

	private bool flagged;

	private bool flagRead;

	private readonly T value;

	public RequiredValue(T value)
	{
		this.value = value;
	}

	public RequiredValue(T value, bool flagged, string label)
	{
		this.value = value;
		this.SetFlagged(flagged);
		this.Label = label;
	}

	public void SetFlagged(bool flagged)
	{
		this.flagged = flagged;
	}

	public bool ReadFlag()
	{
		// Every check records that the flag has been read, including checks that go on to throw.
		this.flagRead = true;
		return this.flagged;
	}

	public static RequiredValue<T> Create(string label)
	{
		return new RequiredValue<T>(default(T), false, label);
	}

	public static implicit operator RequiredValue<T>(T value)
	{
		RequiredValue<T> result = new RequiredValue<T>(value);
		result.SetFlagged(true);
		return result;
	}

	public T GetValue()
	{
		if (!this.ReadFlag())
		{
			throw new InvalidOperationException(string.Format(StringPool.GetString(744417321), typeof(T), this.Label));
		}
		return this.value;
	}

	public T GetRequired(string name)
	{
		if (!this.ReadFlag())
		{
			throw new InvalidOperationException(string.Format(StringPool.GetString(744417430), typeof(T), name));
		}
		return this.value;
	}
}
