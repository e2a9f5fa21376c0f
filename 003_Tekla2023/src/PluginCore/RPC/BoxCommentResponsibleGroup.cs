/*
 * Groups a list of BoxReviewFlowResponsible entries under a typed, named category, with a
 * ShowWarning flag. The expression-bodied accessors behave like the plain get/set used in the
 * other classes.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class BoxCommentResponsibleGroup
    {
        private BoxCommentResponsibleEnum type;
        private int id;
        private string name;
        private string category;
        /// <summary>
        /// This starts as null, not empty, so a list must be assigned before anything is added.
        /// </summary>
        private List<BoxReviewFlowResponsible> responsibles;

        private bool showWarning;

        public BoxCommentResponsibleEnum Type { get => type; set => type = value; }
        public int ID { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public string Category { get => category; set => category = value; }
        public List<BoxReviewFlowResponsible> Responsibles { get => responsibles; set => responsibles = value; }
        public bool ShowWarning { get => showWarning; set => showWarning = value; }
    }

}
