/*
 * Holds a text string and a list of ItemMetadata behind get/set methods; the list is stored and
 * returned as the same reference.
 */
using System.Collections.Generic;

public sealed class CommentThread
{
	public string GetText()
	{
		return this.text;
	}

	public void SetText(string value)
	{
		this.text = value;
	}

	public List<ItemMetadata> GetComments()
	{
		return this.comments;
	}

	public void SetComments(List<ItemMetadata> value)
	{
		this.comments = value;
	}

	private string text;

	private List<ItemMetadata> comments;
}
