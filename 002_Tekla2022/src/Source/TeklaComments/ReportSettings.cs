/// <summary>
/// Plain holder for report title, subtitle and footer text; IsEnabled starts as true.
/// </summary>
internal sealed class ReportSettings
{
	internal string Title;

	internal string Subtitle;

	internal string Footer;

	internal bool IsEnabled = true;
}
