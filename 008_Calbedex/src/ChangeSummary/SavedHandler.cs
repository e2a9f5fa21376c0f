namespace ChangeSummary
{
	/// <summary>The handler of a wizard page's Saved/Applied event: the page has stored its choices and the wizard may go on.</summary>
	public delegate void SavedHandler();
}
