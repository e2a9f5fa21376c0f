namespace ChangeSummary
{
	/// <summary>
	/// A step of the change-summary wizard: the wizard shows the step's title, asks whether it may go on,
	/// and hands every step the one DrawingPackage that the steps fill together.
	/// </summary>
	public interface IDrawingView
	{
		string Title { get; }

		bool NextEnabled { get; }

		DrawingPackage Options { get; set; }
	}
}
