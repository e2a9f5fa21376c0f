/*
 * Extension that copies a UserProfile field by field into a new ProjectNode and returns it as an
 * IPluginItem; a null profile yields null.
 */
using System.Collections.Generic;

internal static class UserMapping
{
	internal static IPluginItem ToUserModel(this UserProfile profile)
	{
		if (profile == null)
		{
			return null;
		}
		ProjectNode node = new ProjectNode();
		node.SetItemContext((LongId)profile.Id);
		node.Name = profile.Name;
		node.SetDescription(profile.PhotoURL);
		node.SetEnabled(profile.IsStared);
		node.SetVisible(profile.IsBlocked);
		node.SetSelected(profile.IsMFARequired);
		node.SetParentId(new long?(profile.SiteRightID));
		node.SetModifiedAt(profile.LastUsedByUser);
		List<UserModule> modules = profile.Modules;
		// A null module list passes through as null; otherwise each module is converted by
		// ProcessKindExtensions.ToProcessKind.
		node.SetPluginFeatures(modules?.ConvertAll<PluginFeature>(ProcessKindExtensions.ToProcessKind));
		node.SetSelected2(profile.BoxFolderRequired);
		node.SetLinkedId(new long?(profile.SiteID));
		node.SetLocked(profile.HasBoxFolders);
		return node;
	}
}
