/*
 * Report header with a title and description, plus visible and bold flags.
 */
using System.Web;

internal sealed class ReportHeader
{
	public string Title;
	public string Description;
	public bool IsVisible;
	public bool IsBold;
}
