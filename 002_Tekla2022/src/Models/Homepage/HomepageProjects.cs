/// <summary>
/// Extension method that converts a UserAccount into a Project and returns null for null input.
/// Each account field is passed to a Project setter. A non-null Modules list is converted element
/// by element with ToReviewStage, and a null list stays null.
/// </summary>
internal static class ModelConverter
{
    internal static IPropertyItem ToTransferObject(this UserAccount hp)
    {
        UserAccount proj = hp;
        if (proj == null)
            return null;

        Project project = new Project();
        project.SetId(proj.Id);
        project.Name = proj.Name;
        project.SetDescription(proj.PhotoURL);
        project.SetVisible(proj.IsStared);
        project.SetRequired(proj.IsBlocked);
        project.SetReadOnly(proj.IsMFARequired);
        project.SetParentId(proj.SiteRightID);
        project.SetLastUsedByUser(proj.LastUsedByUser);
        project.SetChildren(proj.Modules == null ? null : proj.Modules.ConvertAll(module => module.ToReviewStage()));
        project.SetBoxFolderRequired(proj.BoxFolderRequired);
        project.SetOrder(proj.SiteID);
        project.SetExpanded(proj.HasBoxFolders);
        return project;
    }
}
