/// <summary>
/// A mutable record of document properties: title, author, name, subject, page count and
/// modification ticks. Name is a property, and the other values use Get/Set method pairs. Nothing
/// is validated. The ticks are nullable, so "not set" stays distinct from zero.
/// </summary>
public sealed class Document
{
	private string title;

	private string author;

	private string name;

	private string subject;

	private int pageCount;

	private long? modifiedTicks;

	public string GetTitle()
	{
		return this.title;
	}

	public void SetTitle(string value)
	{
		this.title = value;
	}

	public string GetAuthor()
	{
		return this.author;
	}

	public void SetAuthor(string value)
	{
		this.author = value;
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public string GetSubject()
	{
		return this.subject;
	}

	public void SetSubject(string value)
	{
		this.subject = value;
	}

	public int GetPageCount()
	{
		return this.pageCount;
	}

	public void SetPageCount(int value)
	{
		this.pageCount = value;
	}

	public long? GetModifiedTicks()
	{
		return this.modifiedTicks;
	}

	public void SetModifiedTicks(long? value)
	{
		this.modifiedTicks = value;
	}
}
