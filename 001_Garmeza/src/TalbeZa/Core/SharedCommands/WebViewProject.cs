namespace TalbeZa.Core.SharedCommands
{
    /// <summary> A project as the web page's project selector lists it (ProjectSelectorCommands.GetProjects / SelectProject). </summary>
    public class WebViewProject
    {
        public LongId ID;

        public string Name;

        public bool IsFavorited;

        public string PhotoURL;

        public bool IsBuild;
    }
}
