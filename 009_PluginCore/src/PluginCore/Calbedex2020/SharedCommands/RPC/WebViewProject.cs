/*
 * Describes one project entry for the web view: name, ID, photo URL and two flags.
 */
namespace TalbeZa.SharedCommands
{
	public class WebViewProject
	{
		public string Name;

		public bool HasFreeBIM;

		public bool IsFavorited;

		public int ID;

		public string PhotoURL;
	}
}
