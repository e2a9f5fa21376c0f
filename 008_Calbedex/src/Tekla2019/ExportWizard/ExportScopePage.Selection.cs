using System.Collections.Generic;
using Tekla.Structures.Model;

namespace App.ExportWizard
{
    public partial class ExportScopePage
    {
        public sealed partial class ExportViewModel
        {
            /// <summary>
            /// Reads the objects selected in the Tekla model (queued on a worker thread when the page loads and whenever
            /// the selection changes): they are the elements that "selected objects" (the third choice of the list)
            /// exports; the choice shows their count, the page warns when there are none and lets the user on only when
            /// there are some.
            /// </summary>
            internal void UpdateSelection(object state)
            {
                List<ModelObject> selected = new List<ModelObject>();
                ModelObjectEnumerator objects = new Tekla.Structures.Model.UI.ModelObjectSelector().GetSelectedObjects();
                while (objects.MoveNext())
                {
                    if (objects.Current != null)
                    {
                        selected.Add(objects.Current);
                    }
                }
                ExportElements = selected;
                if (List != null && List.Count > 2)
                {
                    List[2].ElementCount = selected.Count;
                }
                NoSelectedObjectsVisible = SelectedIndex == 2 && selected.Count == 0;
                if (SelectedIndex == 2)
                {
                    NextEnabled = selected.Count > 0;
                }
            }
        }
    }
}
