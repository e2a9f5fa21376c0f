/*
 * Declares comment placement operations: selecting a drawing file or a location model, reading the
 * model back, and checking whether a comment can be created.
 */
using PluginCore.RPC;
using System;

namespace PluginCore.Interfaces
{
    public interface ICommentsCommand
    {
        void SelectFile(string drawingId);

        void SelectModel(BoxCommentLocationModel model);

        BoxCommentLocationModel GetModel();

        /// <summary>
        /// Obsolete without the error flag, so existing callers still build and only get a warning.
        /// </summary>
        [Obsolete("This method is replaced by the full implementation of GetModel()")]
        string GetScreenShot();

        bool CanCreate();
    }
}
