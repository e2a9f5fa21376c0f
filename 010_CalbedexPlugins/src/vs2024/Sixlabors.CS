using System;
using System.Collections.Generic;

internal sealed partial class ShapeFactory
{
    private sealed class ArcSegment : ShapeSegment
    {
        private Point2D center;
        private double Rx;
        private double Ry;
        private double alpha;
        private double angle0;
        private double angle1;
        private bool angle1Less;

        public ArcSegment(Point2D p0, Point2D radius, double rotation, bool largeArc, bool angle1Less, Point2D chord, int color) : base(color)
        {
            p0.Y *= -1;
            chord.Y *= -1;
            alpha = rotation;
            this.angle1Less = angle1Less;

            Point2D p0_ = chord.Copy;
            p0_.Rotate(-alpha);
            p0_.X /= (2 * radius.X);
            p0_.Y /= (2 * radius.Y);
            if (p0_.X > 1) p0_.X = 1;
            if (p0_.X < -1) p0_.X = -1;
            if (p0_.Y > 1) p0_.Y = 1;
            if (p0_.Y < -1) p0_.Y = -1;

            double _alpha = Math.Atan2(-p0_.X, p0_.Y);
            double d = Math.Asin(Math.Min(1, p0_.Length()));

            if (largeArc)
            {
                angle0 = _alpha - Math.PI + d;
                angle1 = _alpha + Math.PI - d;
            }
            else
            {
                angle0 = _alpha - d;
                angle1 = _alpha + d;
            }

            Rx = radius.X;
            Ry = radius.Y;

            Point2D points = new Point2D(radius.X * Math.Cos(angle0), radius.Y * Math.Sin(angle0));
            points.Rotate(alpha);
            center = p0 - points;
            center.Y *= -1;
        }

        /// <summary>
        /// Создаёт дополнительные точки, для того чтобы фигура была крассивой
        /// </summary>
        /// <param name="polyPoints">Arc list</param>
        /// <param name="up">Не добавлять начальную точку дуги</param>
        public void AppendArcPoints(List<Point2D> polyPoints, bool up)
        {
            double angle0_ = angle0;
            double angle1_ = angle1;
            angle0_ = Math.PI - angle0_;
            angle1_ = Math.PI - angle1_;
            if (angle1Less) angle1_ += Math.PI * 2;

            double x = Math.Cos(angle0_) * Rx;
            double y = Math.Sin(angle0_) * Ry;

            double cos = Math.Cos(alpha);
            double sin = Math.Sin(alpha);

            Point2D _point = new Point2D(-(cos * x + sin * y), -(cos * y - sin * x));

            int sign = Math.Sign(angle1_ - angle0_);

            double step = sign * 0.15;
            while (sign == Math.Sign(angle1_ - angle0_))
            {
                if (!up) polyPoints.Add(center + _point);
                up = true;

                angle0_ += step;
                if (sign != Math.Sign(angle1_ - angle0_)) angle0_ = angle1_;
                x = Math.Cos(angle0_) * Rx;
                y = Math.Sin(angle0_) * Ry;
                _point = new Point2D(-(cos * x + sin * y), -(cos * y - sin * x));

                polyPoints.Add(center + _point);
            }
        }

        public override void AddElements(List<DrawingElement> drawItems, int color, int layer)
        {
            double shiftUp = angle0;
            double shiftDown = angle1;

            if (angle1Less)
            {
                shiftUp = angle1;
                shiftDown = angle0;
            }

            drawItems.Add(new ArcElement(center, alpha, Rx, Ry, shiftUp, shiftDown, color, layer));
        }
    }

    public sealed partial class PolylineSegment : ShapeSegment
    {
        public override void AddElements(List<DrawingElement> drawItems, int color, int layer)
        {
            if (Paths.Count > 0)
            {
                List<ClipGroup> groups = new List<ClipGroup>();
                if (FillColor.HasValue)
                    groups = GroupPaths(Paths);

                int fillColor = FillColor.HasValue ? FillColor.Value : 0;
                if (StrokeColor.HasValue)
                {
                    if (!FillColor.HasValue)
                        fillColor = StrokeColor.Value;
                }

                PolylineElement polyline = new PolylineElement(StrokeColor.HasValue ? StrokeColor.Value : 0, fillColor,
                    StrokeWidth.HasValue ? StrokeWidth.Value : 0d, layer, LineStyle, false, null);
                if (DashArray.Count > 0)
                    polyline.DashArray = DashArray;

                bool stroke = StrokeColor.HasValue || !FillColor.HasValue;
                if (groups.Count > 0)
                {
                    for (int i = 0; i < groups.Count; i++)
                        polyline.AddPaths(groups[i].Paths, stroke, FillColor.HasValue);
                }
                else
                {
                    polyline.AddPaths(Paths, stroke, FillColor.HasValue);
                }

                drawItems.Add(polyline);
            }
        }

        private List<ClipGroup> GroupPaths(List<List<Point2D>> paths)
        {
            List<Bounds> boundsList = new List<Bounds>();
            for (int i = 0; i < Paths.Count; i++)
            {
                Bounds bounds = new Bounds();
                foreach (Point2D point in Paths[i])
                    bounds.Include(point);
                boundsList.Add(bounds);
            }

            List<ClipGroup> groups = new List<ClipGroup>();
            for (int i = 0; i < boundsList.Count; i++)
            {
                bool merged = false;
                for (int j = 0; j < groups.Count; j++)
                {
                    if (boundsList[i].Intersects(groups[j].Bounds))
                    {
                        merged = true;
                        groups[j].Bounds.Include(boundsList[i].Min);
                        groups[j].Bounds.Include(boundsList[i].Max);
                        groups[j].Paths.Add(paths[i]);
                        break;
                    }
                }

                if (!merged)
                    groups.Add(new ClipGroup(boundsList[i], paths[i]));
            }

            return groups;
        }

        public Bounds CombineBounds()
        {
            Bounds bounds = new Bounds();
            foreach (List<Point2D> path in Paths)
            {
                foreach (Point2D point in path)
                    bounds.Include(point);
            }

            return bounds;
        }

        internal sealed class ClipGroup
        {
            public List<List<Point2D>> Paths = new List<List<Point2D>>();
            public Bounds Bounds = new Bounds();

            public ClipGroup(Bounds bounds, List<Point2D> path)
            {
                Bounds = bounds;
                Paths.Add(path);
            }
        }
    }

    private sealed class LabelSegment : ShapeSegment
    {
        private string text;
        private string name;
        private Point2D position;
        private float width;
        private float height;
        private float angle;
        private PolyShape.ShapeKind kind;
        private int color;
        private bool isFile;
        private bool mirrorX;
        private bool mirrorY;
        private byte[] bytes;
        private int orentation;
        private SourceShape source;
        private List<List<Point2D>> clipPaths;

        public LabelSegment(Point2D _position, float _width, float _height, float _angle, PolyShape.ShapeKind _kind, int _color,
            string _name, bool _isFile, bool _mirrorX, bool _mirrorY, string _text, SourceShape _source, string _unused, byte[] _bytes, int _orentation) : base(_color)
        {
            this.name = _name;
            this.isFile = _isFile;
            this.mirrorX = _mirrorX;
            this.mirrorY = _mirrorY;
            this.text = _text;
            this.position = _position;
            this.width = _width;
            this.height = _height;
            this.angle = _angle;
            this.color = _color;
            this.kind = _kind;
            this.bytes = _bytes;
            this.orentation = _orentation;
            this.source = _source;

            if (_source.BoundingBox != null)
            {
                Bounds box = new Bounds(
                    new Point2D(_source.BoundingBox.Min.X - 1, _source.BoundingBox.Min.Y - 1),
                    new Point2D(_source.BoundingBox.Max.X + 1, _source.BoundingBox.Max.Y + 1));
                clipPaths = new List<List<Point2D>>
                {
                    new List<Point2D>
                    {
                        box.Min,
                        new Point2D(box.Max.X, box.Min.Y),
                        box.Max,
                        new Point2D(box.Min.X, box.Max.Y),
                        box.Min
                    }
                };
                return;
            }

            if (_source.Outline != null)
                clipPaths = _source.Outline;
        }

        public override void AddElements(List<DrawingElement> drawItems, int color, int layer)
        {
            PolyShape shape = new PolyShape(position, width, height, kind, color, text, layer, name,
                false, false, false, false, 1f, 0f, 0f, null, null);
            shape.IsFile = isFile;
            shape.MirrorX = mirrorX;
            shape.MirrorY = mirrorY;
            shape.Rotation = angle;
            shape.ClipPaths = clipPaths;
            drawItems.Add(shape);
        }
    }
}
