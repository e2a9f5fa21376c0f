namespace App.ExportWizard
{
	/// <summary>A step of the export wizard: the wizard shows the step's title and asks whether it may go on.</summary>
	public interface IExportView
	{
		string Title { get; }

		bool NextEnabled { get; }
	}
}
