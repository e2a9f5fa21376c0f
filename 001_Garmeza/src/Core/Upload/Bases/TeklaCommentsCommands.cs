using System;
using System.Collections;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments.Models;
using Tekla.Structures;
using Tekla.Structures.Model;
using View = Tekla.Structures.Model.UI.View;

namespace Calbedex.Plugins.Tekla.Comments
{
    /// <summary>
    /// What the comments page asks of Tekla Structures (ICommentTarget, wrapped by CommentServiceCommands):
    /// the location of a new comment (camera, clip planes, selected objects, screenshot of the model view)
    /// and showing the location of an existing one (selecting its objects in the model).
    /// </summary>
    internal sealed class TeklaCommentsCommands : ICommentTarget
    {
        private readonly TeklaPlugin plugin;

        public TeklaCommentsCommands(TeklaPlugin plugin)
        {
            this.plugin = plugin;
        }

        public void SelectFile(string fileId)
        {
            // a Tekla session has one model file: there is no other file to switch to
            Logger.LogDebug("Comment file " + fileId + " is the open Tekla model", null);
        }

        public void SelectModel(BoxCommentLocationModel model)
        {
            if (model == null)
            {
                return;
            }
            // the model view shows the comment's location: its camera and clip planes, its peeled objects see-through, its objects selected
            plugin.GetContext2().Show(new ModelChangeArgs<Identifier>
            {
                label = model.Guid,
                owner = model.BuildCameraModel(),
                removedItems = ToIdentifiers(model.SelectedElements),
                addedItems = ToIdentifiers(model.PeelingElements),
                clippingPlanes = model.ClippingPlanes
            });
        }

        private static List<Identifier> ToIdentifiers(List<BoxCommentLocationModelComponent> components)
        {
            List<Identifier> identifiers = new List<Identifier>();
            foreach (BoxCommentLocationModelComponent component in components ?? new List<BoxCommentLocationModelComponent>())
            {
                if (string.IsNullOrEmpty(component?.IfcGuid))
                {
                    continue;
                }
                identifiers.Add(new Identifier(ShortGuid.FromShortString(component.IfcGuid)));
            }
            return identifiers;
        }

        public BoxCommentLocationModel GetModel()
        {
            BoxCommentLocationBuilder2 builder = new BoxCommentLocationBuilder2();
            View view = plugin.GetContext2()?.Dequeue();
            builder.AttachLocationImage();
            builder.ApplyViewCamera(view);
            builder.ApplyClipPlanes(view);
            ModelObjectEnumerator selected = new global::Tekla.Structures.Model.UI.ModelObjectSelector().GetSelectedObjects();
            while (selected.MoveNext())
            {
                if (selected.Current != null)
                {
                    builder.SelectedElements.Add(selected.Current.ToComponent());
                }
            }
            return builder.Build();
        }

        public string GetScreenShot()
        {
            BoxCommentLocationBuilder2 builder = new BoxCommentLocationBuilder2();
            return builder.AttachLocationImage() ? builder.SnapshotCachePath : null;
        }

        public bool CanCreate()
        {
            Model teklaModel = plugin.GetModel();
            return teklaModel != null && teklaModel.GetConnectionStatus();
        }
    }
}
