using System.Collections.Generic;
using Tekla.Structures.Drawing;

namespace ChangeSummary
{
    public partial class DrawingUploadView
    {
        /// <summary>
        /// Offers the views of the row's drawing as its view ports (the views of its sheet that can be placed on a level,
        /// after the whole drawing), keeping the row's choice.
        /// </summary>
        private void LoadViewPorts(UploadViewModel.DrawingItem model)
        {
            List<View> views = new List<View>();
            ContainerView sheet = model.SourceDrawing?.GetSheet();
            if (sheet != null)
            {
                DrawingObjectEnumerator enumerator = sheet.GetViews();
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current is View view)
                    {
                        views.Add(view);
                    }
                }
            }
            GetViewModel().AssignViewPorts(views, ref model);
        }
    }
}
