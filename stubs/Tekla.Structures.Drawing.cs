// Stand-in for the Tekla Structures Open API (Tekla.Structures.Drawing, .Drawing.Tools, .DrawingInternal), not Tekla's code.
using System;
using System.Threading;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    /// <summary>Base of everything stored in the drawing database.</summary>
    public abstract class DatabaseObject
    {
        private static int lastId;

        protected DatabaseObject()
        {
            Identifier = new Identifier(Interlocked.Increment(ref lastId)) { GUID = Guid.NewGuid() };
        }

        internal Identifier Identifier { get; private set; }
    }

    /// <summary>Base of the objects shown in a drawing.</summary>
    public abstract class DrawingObject : DatabaseObject
    {
    }

    /// <summary>Base of the attribute sets of drawing objects.</summary>
    public abstract class GenericAttributesBase
    {
    }

    public enum DrawingUpToDateStatus
    {
        DrawingIsUpToDate = 0,
        PartsWereModified = 1,
        NumberingIsOutOfDate = 2,
        DrawingWasCloned = 3,
        DrawingIsOutOfDate = 4
    }

    /// <summary>Thrown when a drawing that is not up to date is opened.</summary>
    public class CannotPerformOperationDrawingNotUpToDateException : Exception
    {
        public CannotPerformOperationDrawingNotUpToDateException()
            : base("The drawing is not up to date.")
        {
        }
    }

    /// <summary>A drawing of the model.</summary>
    public abstract class Drawing : DatabaseObject
    {
        private readonly ContainerView sheet = new ContainerView();

        /// <summary>Adds the drawing to the model's drawing list.</summary>
        public bool Insert()
        {
            return DrawingHandler.Instance.Add(this);
        }

        protected Drawing()
        {
            Name = string.Empty;
            Mark = string.Empty;
            Title1 = string.Empty;
            SheetNumber = 1;
        }

        public string Name { get; set; }

        public string Mark { get; set; }

        public string Title1 { get; set; }

        public int SheetNumber { get; set; }

        public DrawingUpToDateStatus UpToDateStatus { get; set; }

        public ContainerView GetSheet()
        {
            return sheet;
        }
    }

    public class AssemblyDrawing : Drawing
    {
    }

    public class SinglePartDrawing : Drawing
    {
    }

    public class CastUnitDrawing : Drawing
    {
    }

    /// <summary>Opens and closes drawings.</summary>
    public class DrawingHandler
    {
        private static readonly DrawingHandler SingleInstance = new DrawingHandler();

        public static DrawingHandler Instance
        {
            get { return SingleInstance; }
        }

        /// <summary>The drawing open in the editor, or null.</summary>
        public Drawing ActiveDrawing { get; private set; }

        public bool SetActiveDrawing(Drawing drawing, bool showDrawing)
        {
            if (drawing == null)
            {
                return false;
            }
            if (drawing.UpToDateStatus != DrawingUpToDateStatus.DrawingIsUpToDate)
            {
                throw new CannotPerformOperationDrawingNotUpToDateException();
            }
            ActiveDrawing = drawing;
            return true;
        }

        public bool CloseActiveDrawing(bool saveChanges)
        {
            if (ActiveDrawing == null)
            {
                return false;
            }
            ActiveDrawing = null;
            return true;
        }

        public Drawing GetActiveDrawing()
        {
            return ActiveDrawing;
        }

        private readonly System.Collections.Generic.List<Drawing> drawings = new System.Collections.Generic.List<Drawing>();

        internal bool Add(Drawing drawing)
        {
            lock (drawings)
            {
                if (drawings.Contains(drawing))
                {
                    return false;
                }
                drawings.Add(drawing);
                return true;
            }
        }

        /// <summary>The drawings of the model.</summary>
        public DrawingEnumerator GetDrawings()
        {
            lock (drawings)
            {
                return new DrawingEnumerator(new System.Collections.Generic.List<Drawing>(drawings));
            }
        }

        /// <summary>Prints a drawing with Tekla's print engine, which the stand-in does not have: nothing is printed.</summary>
        public bool PrintDrawing(Drawing drawing, DPMPrinterAttributes printAttributes)
        {
            return false;
        }
    }

    public enum DotPrintOutputType
    {
        Device = 0,
        PDF = 1,
        File = 2
    }

    /// <summary>The settings of a print (PrintDrawing).</summary>
    public class DPMPrinterAttributes
    {
        public string PrinterName { get; set; }

        public DotPrintOutputType OutputType { get; set; }

        public string OutputFileName { get; set; }

        public bool OpenFileWhenFinished { get; set; }
    }

    /// <summary>Walks over a list of items, as the drawing enumerators do.</summary>
    public abstract class ListEnumerator<T> : DrawingEnumeratorBase, System.Collections.IEnumerator where T : class
    {
        private readonly System.Collections.Generic.List<T> items;
        private int index = -1;

        internal ListEnumerator(System.Collections.Generic.List<T> items)
        {
            this.items = items;
        }

        public T Current
        {
            get { return index >= 0 && index < items.Count ? items[index] : null; }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (index < items.Count)
            {
                index++;
            }
            return index < items.Count;
        }

        public void Reset()
        {
            index = -1;
        }

        public int GetSize()
        {
            return items.Count;
        }
    }

    /// <summary>Walks over drawings.</summary>
    public class DrawingEnumerator : ListEnumerator<Drawing>
    {
        internal DrawingEnumerator(System.Collections.Generic.List<Drawing> items)
            : base(items)
        {
        }
    }

    /// <summary>Walks over the objects of a drawing view.</summary>
    public class DrawingObjectEnumerator : ListEnumerator<DrawingObject>
    {
        internal DrawingObjectEnumerator(System.Collections.Generic.List<DrawingObject> items)
            : base(items)
        {
        }
    }

    /// <summary>Base of the enumerators over drawing objects.</summary>
    public abstract class DrawingEnumeratorBase
    {
        public static bool AutoFetch { get; set; } = true;
    }

    /// <summary>A rectangle that bounds a drawing element.</summary>
    public class RectangleBoundingBox : AABB
    {
        public RectangleBoundingBox(Point minPoint, Point maxPoint)
            : base(minPoint, maxPoint)
        {
        }
    }

    /// <summary>The frame around a drawing element.</summary>
    public class Frame
    {
        public Frame()
        {
            LowerLeft = new Point();
            UpperRight = new Point();
        }

        /// <summary>Lower left corner of the framed area.</summary>
        public Point LowerLeft { get; set; }

        /// <summary>Upper right corner of the framed area.</summary>
        public Point UpperRight { get; set; }

        public RectangleBoundingBox GetAxisAlignedBoundingBox()
        {
            return new RectangleBoundingBox(new Point(LowerLeft), new Point(UpperRight));
        }
    }

    /// <summary>An element that holds the content of a mark tag.</summary>
    public class ContainerElement
    {
        public ContainerElement()
        {
            Frame = new Frame();
        }

        public Frame Frame { get; set; }
    }

    /// <summary>One tag of a mark.</summary>
    public class MarkTag
    {
        public MarkTag()
        {
            TagContent = new ContainerElement();
        }

        public ContainerElement TagContent { get; set; }
    }

    /// <summary>Base of the sheet and the views of a drawing.</summary>
    public abstract class ViewBase : DrawingObject
    {
        protected ViewBase()
        {
            Origin = new Point();
        }

        /// <summary>Position of the view on the sheet.</summary>
        public Point Origin { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    /// <summary>The sheet of a drawing, holding its views.</summary>
    public class ContainerView : ViewBase
    {
        internal readonly System.Collections.Generic.List<DrawingObject> Views = new System.Collections.Generic.List<DrawingObject>();

        public DrawingObjectEnumerator GetViews()
        {
            return new DrawingObjectEnumerator(new System.Collections.Generic.List<DrawingObject>(Views));
        }
    }

    public class ViewAttributes : GenericAttributesBase
    {
        public ViewAttributes()
        {
            Scale = 1.0;
            TagsAttributes = new View.ViewMarkTagsAttributes();
        }

        public double Scale { get; set; }

        public View.ViewMarkTagsAttributes TagsAttributes { get; set; }
    }

    /// <summary>A view of a drawing.</summary>
    public class View : ViewBase
    {
        private readonly ContainerView sheet;

        public View()
        {
            Name = string.Empty;
            Attributes = new ViewAttributes();
            DisplayCoordinateSystem = new CoordinateSystem();
            ViewCoordinateSystem = new CoordinateSystem();
        }

        public View(ContainerView sheet, CoordinateSystem viewCoordinateSystem, CoordinateSystem displayCoordinateSystem, AABB restrictionBox)
            : this()
        {
            this.sheet = sheet;
            ViewCoordinateSystem = viewCoordinateSystem;
            DisplayCoordinateSystem = displayCoordinateSystem;
        }

        /// <summary>Places the view on its sheet.</summary>
        public bool Insert()
        {
            if (sheet == null || sheet.Views.Contains(this))
            {
                return false;
            }
            sheet.Views.Add(this);
            return true;
        }

        public enum ViewTypes
        {
            UnknownViewType = 0,
            FrontView = 1,
            TopView = 2,
            BackView = 3,
            BottomView = 4,
            EndView = 5,
            SectionView = 6,
            DetailView = 7,
            _3DView = 8
        }

        public string Name { get; set; }

        public ViewTypes ViewType { get; set; }

        public ViewAttributes Attributes { get; set; }

        public CoordinateSystem DisplayCoordinateSystem { get; set; }

        public CoordinateSystem ViewCoordinateSystem { get; set; }

        public class ViewMarkTagsAttributes : GenericAttributesBase
        {
            public MarkTag TagA1 { get; set; } = new MarkTag();

            public MarkTag TagA2 { get; set; } = new MarkTag();

            public MarkTag TagA3 { get; set; } = new MarkTag();

            public MarkTag TagA4 { get; set; } = new MarkTag();

            public MarkTag TagA5 { get; set; } = new MarkTag();
        }
    }

    /// <summary>Base of section marks.</summary>
    public class SectionMarkBase : DrawingObject
    {
        public SectionMarkBase()
        {
            LeftPoint = new Point();
            RightPoint = new Point();
        }

        public Point LeftPoint { get; set; }

        public Point RightPoint { get; set; }

        public class SectionMarkTagsAttributes : GenericAttributesBase
        {
            public MarkTag TagA1 { get; set; } = new MarkTag();

            public MarkTag TagA2 { get; set; } = new MarkTag();

            public MarkTag TagA3 { get; set; } = new MarkTag();

            public MarkTag TagA4 { get; set; } = new MarkTag();

            public MarkTag TagA5 { get; set; } = new MarkTag();
        }
    }

    public class SectionMarkAttributes : GenericAttributesBase
    {
        public SectionMarkAttributes()
        {
            TagsAttributes = new SectionMarkBase.SectionMarkTagsAttributes();
        }

        public SectionMarkBase.SectionMarkTagsAttributes TagsAttributes { get; set; }

        public double LineLengthOffset { get; set; }

        public double LineWidthOffsetLeft { get; set; }

        public double LineWidthOffsetRight { get; set; }
    }

    public class SectionMark : SectionMarkBase
    {
        public SectionMark()
        {
            Attributes = new SectionMarkAttributes();
        }

        public SectionMarkAttributes Attributes { get; set; }
    }

    public class DetailMarkTagsAttributes : GenericAttributesBase
    {
        public MarkTag TagA1 { get; set; } = new MarkTag();

        public MarkTag TagA2 { get; set; } = new MarkTag();

        public MarkTag TagA3 { get; set; } = new MarkTag();

        public MarkTag TagA4 { get; set; } = new MarkTag();

        public MarkTag TagA5 { get; set; } = new MarkTag();
    }

    public class DetailMarkAttributes : GenericAttributesBase
    {
        public DetailMarkAttributes()
        {
            TagsAttributes = new DetailMarkTagsAttributes();
        }

        public DetailMarkTagsAttributes TagsAttributes { get; set; }
    }

    public class DetailMark : DrawingObject
    {
        public DetailMark()
        {
            Attributes = new DetailMarkAttributes();
            LabelPoint = new Point();
        }

        public DetailMarkAttributes Attributes { get; set; }

        public Point LabelPoint { get; set; }
    }
}

namespace Tekla.Structures.Drawing.Tools
{
    /// <summary>Converts points between the coordinates of drawing views.</summary>
    public static class DrawingCoordinateConverter
    {
        /// <summary>Converts a point in the source view's coordinates to the target view's coordinates
        /// (views are placed on the sheet at their Origin, drawn at their scale).</summary>
        public static Point Convert(ViewBase sourceView, ViewBase targetView, Point point)
        {
            Point onSheet = ToSheet(sourceView, point);
            double targetScale = ScaleOf(targetView);
            Point targetOrigin = targetView is ContainerView ? new Point() : targetView.Origin;
            return new Point(
                (onSheet.X - targetOrigin.X) * targetScale,
                (onSheet.Y - targetOrigin.Y) * targetScale,
                (onSheet.Z - targetOrigin.Z) * targetScale);
        }

        private static Point ToSheet(ViewBase view, Point point)
        {
            if (view is ContainerView)
            {
                return new Point(point);
            }
            double scale = ScaleOf(view);
            return new Point(
                view.Origin.X + point.X / scale,
                view.Origin.Y + point.Y / scale,
                view.Origin.Z + point.Z / scale);
        }

        private static double ScaleOf(ViewBase view)
        {
            View drawingView = view as View;
            double scale = drawingView != null ? drawingView.Attributes.Scale : 1.0;
            return scale > 0.0 ? scale : 1.0;
        }
    }
}

namespace Tekla.Structures.DrawingInternal
{
    using Tekla.Structures.Drawing;

    public static class DatabaseObjectExtensions
    {
        public static Identifier GetIdentifier(this DatabaseObject databaseObject)
        {
            return databaseObject.Identifier;
        }
    }
}
