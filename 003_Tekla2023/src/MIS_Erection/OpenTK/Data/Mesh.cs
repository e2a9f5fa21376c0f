/*
 * Turns parsed shape data into drawing primitives for three kinds of shape: an elliptical arc
 * given in endpoint form, an outline with display settings, and a path made of point rings.
 * ArcShape works out a center and start and end angles from a start point, radii, rotation,
 * large-arc and sweep flags and a chord vector. It can then sample points along the arc or emit
 * one ArcPrimitive. OutlineShape stores its settings and takes its rings from the source's padded
 * bounds or from its outline. PathShape builds a PathPrimitive from its rings, optionally grouped
 * by overlapping bounds, and has helpers for margin-grown polygon clipping and segment clipping
 * against a box.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ShapeFactory {
    private sealed partial class ArcShape : ShapeFactory.ShapeBase {
        /// <summary>
        /// Y is negated on the way in and the center's Y on the way out, so the angle math runs
        /// with Y flipped. The chord is turned into the ellipse's unrotated frame and divided by
        /// twice the radii, which gives half the chord in unit-circle terms. With radii (10,10),
        /// rotation 0 and chord (10,0), local becomes (0.5,0).
        /// </summary>
        public ArcShape(Point2D start, Point2D radii, double rotationAngle, bool largeArc, bool sweepFlag, Point2D chord, int ordinal) : base(ordinal) {
            start.Y *= -1;
            chord.Y *= -1;
            rotation = rotationAngle;
            sweep = sweepFlag;
            Point2D local = chord.Copy;
            local.Rotate(-rotation);
            local.X /= 2 * radii.X;
            local.Y /= 2 * radii.Y;
            // Each component is clamped to [-1,1], and Min(1, Length) below keeps the Asin input
            // in range when the chord is longer than the ellipse allows.
            if (local.X > 1) {
                local.X = 1;
            }
            if (local.X < -1) {
                local.X = -1;
            }
            if (local.Y > 1) {
                local.Y = 1;
            }
            if (local.Y < -1) {
                local.Y = -1;
            }
            // midAngle points perpendicular to the chord, and halfAngle is half the angle the
            // chord spans. For local (0.5,0), midAngle = Atan2(-0.5,0) = -π/2 and halfAngle =
            // asin(0.5) = π/6. The small arc then runs from -2π/3 to -π/3, and 10·(cos, sin) of
            // those angles differ by exactly (10,0).
            double midAngle = System.Math.Atan2(-local.X, local.Y);
            double halfAngle = System.Math.Asin(System.Math.Min(1, local.Length()));
            // The large arc takes the complementary span of 2π - 2·halfAngle around the same
            // midAngle.
            if (largeArc) {
                startAngle = midAngle - System.Math.PI + halfAngle;
                endAngle = midAngle + System.Math.PI - halfAngle;
            } else {
                startAngle = midAngle - halfAngle;
                endAngle = midAngle + halfAngle;
            }
            radiusX = radii.X;
            radiusY = radii.Y;
            Point2D startOffset = new Point2D(radii.X * System.Math.Cos(startAngle), radii.Y * System.Math.Sin(startAngle));
            startOffset.Rotate(rotation);
            // The center is placed so that the start angle on the rotated ellipse lands on the
            // start point. In the example, the offset is (-5,-8.66), so the center is start +
            // (5,8.66).
            center = start - startOffset;
            center.Y *= -1;
        }
        private void Swap<T>(ref T first, ref T second) {
            T temp = first;
            first = second;
            second = temp;
        }
        /// <summary>
        /// Angles are mirrored with π - angle, and sweep pushes the end a full turn further. The
        /// walk moves in 0.15 radian steps toward the end, and the last step is clamped to land
        /// exactly on it. For a span of π/2, ten steps cover 1.5 and an eleventh is clamped, so 11
        /// points follow the start. If start equals end, direction is 0 and nothing is added.
        /// </summary>
        public void AddArcPoints(System.Collections.Generic.List<Point2D> points, bool hasStart) {
            double angle = startAngle;
            double end = endAngle;
            angle = System.Math.PI - angle;
            end = System.Math.PI - end;
            if (sweep) {
                end += 2 * System.Math.PI;
            }
            double cosPart = System.Math.Cos(angle) * radiusX;
            double sinPart = System.Math.Sin(angle) * radiusY;
            double cosRotation = System.Math.Cos(rotation);
            double sinRotation = System.Math.Sin(rotation);
            Point2D offset;
            // Points lie at center minus the rotated ellipse vector, and that subtraction is the
            // source of both minus signs.
            offset.X = -(cosRotation * cosPart + sinRotation * sinPart);
            offset.Y = -(cosRotation * sinPart - sinRotation * cosPart);
            int direction = System.Math.Sign(end - angle);
            double step = 0.15 * direction;
            while (direction != 0 && direction == System.Math.Sign(end - angle)) {
                // The first point is added only when the caller's list does not already end at the
                // arc start. After that, hasStart stays true for the rest of the walk.
                if (!hasStart) {
                    points.Add(center + offset);
                }
                hasStart = true;
                angle += step;
                if (direction != System.Math.Sign(end - angle)) {
                    angle = end;
                }
                cosPart = System.Math.Cos(angle) * radiusX;
                sinPart = System.Math.Sin(angle) * radiusY;
                offset.X = -(cosRotation * cosPart + sinRotation * sinPart);
                offset.Y = -(cosRotation * sinPart - sinRotation * cosPart);
                points.Add(center + offset);
            }
        }
        /// <summary>
        /// Sweep swaps the stored start and end angles instead of adding a turn, as AddArcPoints
        /// does.
        /// </summary>
        public override void AddPrimitives(System.Collections.Generic.List<Primitive> primitives, int group, int index) {
            double from = startAngle;
            double to = endAngle;
            if (sweep) {
                from = endAngle;
                to = startAngle;
            }
            primitives.Add(new ArcPrimitive(center, rotation, radiusX, radiusY, from, to, group, index));
        }
    }
    private sealed partial class OutlineShape : ShapeFactory.ShapeBase {
        /// <summary>
        /// When the source has bounds, they take precedence over its outline and become one closed
        /// rectangle padded by 1 on each side. Its five points repeat the first corner at the end.
        /// Bounds (0,0)-(4,2) become corners (-1,-1) through (5,3). With neither bounds nor
        /// outline, points is left as it was.
        /// </summary>
        public OutlineShape(Point2D origin, float scale, float rotation, float alpha, OutlinePrimitive.BrushStyle brush, int ordinal, string layerName, bool isHidden, bool isLocked, bool isSelected, string styleName, ShapeFactory.ShapeSource source, string description, byte[] data, int sortOrder) : base(ordinal) {
            this.layerName = layerName;
            this.isHidden = isHidden;
            this.isLocked = isLocked;
            this.isSelected = isSelected;
            this.styleName = styleName;
            this.origin = origin;
            this.scale = scale;
            this.rotation = rotation;
            this.alpha = alpha;
            this.ordinal = ordinal;
            this.brush = brush;
            this.data = data;
            this.sortOrder = sortOrder;
            this.source = source;
            if (source.Bounds != null) {
                BoundingBox box = new BoundingBox(new Point2D(source.Bounds.Min.X - 1, source.Bounds.Min.Y - 1), new Point2D(source.Bounds.Max.X + 1, source.Bounds.Max.Y + 1));
                points = new System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> {
                    new System.Collections.Generic.List<Point2D> {
                        box.Min,
                        new Point2D(box.Max.X, box.Min.Y),
                        box.Max,
                        new Point2D(box.Min.X, box.Max.Y),
                        box.Min
                    }
                }
                ;
            } else {
                if (source.Outline != null) {
                    points = source.Outline;
                }
            }
        }
        /// <summary>
        /// The hidden, locked and selected flags go through the initializer, while Alpha and Points
        /// are set afterwards. Points receives the list reference this shape holds, so both share
        /// one list object.
        /// </summary>
        public override void AddPrimitives(System.Collections.Generic.List<Primitive> primitives, int group, int index) {
            OutlinePrimitive primitive = new OutlinePrimitive(origin, scale, rotation, brush, group, styleName, index, layerName) {
                IsHidden = isHidden, 
                IsLocked = isLocked, 
                IsSelected = isSelected
            }
            ;
            primitive.Alpha = alpha;
            primitive.Points = points;
            OutlinePrimitive added = primitive;
            primitives.Add(added);
        }
    }
    public sealed partial class PathShape : ShapeFactory.ShapeBase {
        public override void AddPrimitives(System.Collections.Generic.List<Primitive> primitives, int group, int index) {
            // A path with no rings adds no primitive at all.
            if (rings.Count > 0) {
                System.Collections.Generic.List<ShapeFactory.PathShape.ClipGroup> groups = new System.Collections.Generic.List<ShapeFactory.PathShape.ClipGroup>();
                // Rings are grouped only when lastIndex is set. Otherwise groups stays empty and
                // all rings go in one AddRings call.
                if (lastIndex.HasValue) {
                    groups = GroupOverlappingRings(rings);
                }
                // The end index is lastIndex if set, otherwise firstIndex, otherwise 0. For
                // example, firstIndex 3 with no lastIndex gives the range 3 to 3.
                int end = lastIndex.HasValue ? lastIndex.Value : 0;
                if (firstIndex.HasValue) {
                    if (!lastIndex.HasValue) {
                        end = firstIndex.Value;
                    }
                }
                PathPrimitive path = new PathPrimitive(firstIndex.HasValue ? firstIndex.Value : 0, end, tolerance.HasValue ? tolerance.Value : 0, index, closed, false, null);
                if (labels.Count > 0) {
                    path.Labels = labels;
                }
                if (groups.Count > 0) {
                    for (int i = 0; i < groups.Count; i++) {
                        // The second argument reduces to firstIndex.HasValue ||
                        // !lastIndex.HasValue, so it is false only when lastIndex alone is set.
                        // Each group gets its own AddRings call.
                        path.AddRings(groups[i].Rings, firstIndex.HasValue || !firstIndex.HasValue && !lastIndex.HasValue, lastIndex.HasValue);
                    }
                } else {
                    path.AddRings(rings, firstIndex.HasValue || !firstIndex.HasValue && !lastIndex.HasValue, lastIndex.HasValue);
                }
                primitives.Add(path);
            }
        }
        /// <summary>
        /// Boxes are built from the rings field, while the ring lists come from source, so the
        /// indices line up only when source is rings, as in the one call shown. The grouping makes
        /// one greedy pass in ring order: each ring joins the first group whose bounds it
        /// intersects and grows those bounds, or else starts a new group. Groups are never merged
        /// afterwards. With boxes [0,2], [5,7] and [1,6] along X, the third ring joins the first
        /// group, which grows to [0,6] and now overlaps the second group.
        /// </summary>
        private System.Collections.Generic.List<ShapeFactory.PathShape.ClipGroup> GroupOverlappingRings(System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> source) {
            System.Collections.Generic.List<BoundingBox> boxes = new System.Collections.Generic.List<BoundingBox>();
            for (int i = 0; i < rings.Count; i++) {
                BoundingBox box = new BoundingBox();
                foreach (Point2D point in rings[i]) {
                    box.Include(point);
                }
                boxes.Add(box);
            }
            {
                System.Collections.Generic.List<ShapeFactory.PathShape.ClipGroup> groups = new System.Collections.Generic.List<ShapeFactory.PathShape.ClipGroup>();
                for (int i = 0; i < boxes.Count; i++) {
                    bool found = false;
                    for (int j = 0; j < groups.Count; j++) {
                        if (boxes[i].Intersects(groups[j].Bounds)) {
                            found = true;
                            groups[j].Bounds.Include(boxes[i].Min);
                            groups[j].Bounds.Include(boxes[i].Max);
                            groups[j].Rings.Add(source[i]);
                            break;
                        }
                    }
                    if (!found) {
                        groups.Add(new ShapeFactory.PathShape.ClipGroup(boxes[i], source[i]));
                    }
                }
                return groups;
            }
        }
        /// <summary>
        /// Returns the box around every point of every ring. With no points, it is a
        /// default-constructed BoundingBox.
        /// </summary>
        public BoundingBox Flatten() {
            BoundingBox box = new BoundingBox();
            foreach (System.Collections.Generic.List<Point2D> ring in rings) {
                foreach (Point2D point in ring) {
                    box.Include(point);
                }
            }
            return box;
        }
        private System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> ClipRings(System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> outer, System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> clip) {
            // The clip rings are grown by a margin before use. With tolerance 0.5, the margin is
            // 0.002 + 0.3 = 0.302.
            double margin = 0.002;
            if (tolerance.HasValue) {
                margin += tolerance.Value * 0.6;
            }
            PolygonSet clipSet = new PolygonSet(clip);
            PolygonSet grown = clipSet.Offset(margin, 6);
            clip = grown.ToRings();
            System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> result = new System.Collections.Generic.List<System.Collections.Generic.List<Point2D>>();
            // Each outer ring is clipped on its own against the grown set, and all resulting rings
            // are gathered into one flat list.
            foreach (System.Collections.Generic.List<Point2D> ring in outer) {
                PolygonSet ringSet = new PolygonSet(ring);
                System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> clipped = grown.Clip(ringSet, 0, true, 6).ToRings();
                result.AddRange(clipped);
            }
            return result;
        }
        /// <summary>
        /// Clips each segment of the polyline against the box using Cohen–Sutherland outcodes,
        /// where bit 1 means left, 2 right, 4 below Min.Y and 8 above Max.Y. The result is a flat
        /// list in which each kept segment adds a start and end pair, and neighbouring pairs are
        /// not joined. A polyline with fewer than two points yields an empty list.
        /// </summary>
        private System.Collections.Generic.List<Point2D> ClipSegments(System.Collections.Generic.List<Point2D> polyline, BoundingBox box) {
            double endX = default(double), startX = default(double);
            System.Func<double, double, BoundingBox, int> computeOutcode = (double px, double py, BoundingBox bounds) => {
                int code = 0;
                if (px < bounds.Min.X) {
                    code |= 1;
                } else if (px > bounds.Max.X) {
                    code |= 2;
                }
                if (py < bounds.Min.Y) {
                    code |= 4;
                } else if (py > bounds.Max.Y) {
                    code |= 8;
                }
                return code;
            };
            System.Collections.Generic.List<Point2D> segments = new System.Collections.Generic.List<Point2D>();
            for (int i = 0; i < polyline.Count - 1; i++) {
                Point2D first = polyline[i];
                Point2D second = polyline[i + 1];
                startX = first.X;
                endX = second.X;
                double startY = first.Y;
                double endY = second.Y;
                int startCode = computeOutcode(startX, startY, box);
                int endCode = computeOutcode(endX, endY, box);
                bool accepted = false;
                while (true) {
                    // A segment is kept when both ends are inside. It is dropped when both ends
                    // lie beyond the same edge.
                    if ((startCode | endCode) == 0) {
                        accepted = true;
                        break;
                    }
                    if ((startCode & endCode) > 0) {
                        break;
                    }
                    double clippedX = 0;
                    double clippedY = 0;
                    // The start point is moved first if it is outside; otherwise the end point is
                    // moved. Top and bottom edges are tried before right and left. Box [0,10]² and
                    // segment (-5,5)-(5,5) give start code 1, so the start moves to (0,5), and the
                    // segment is kept as (0,5)-(5,5).
                    int outsideCode = startCode > 0 ? startCode : endCode;
                    if ((outsideCode & 8) > 0) {
                        clippedX = startX + (endX - startX) * (box.Max.Y - startY) / (endY - startY);
                        clippedY = box.Max.Y;
                    } else {
                        if ((outsideCode & 4) > 0) {
                            clippedX = startX + (endX - startX) * (box.Min.Y - startY) / (endY - startY);
                            clippedY = box.Min.Y;
                        } else {
                            if ((outsideCode & 2) > 0) {
                                clippedY = startY + (endY - startY) * (box.Max.X - startX) / (endX - startX);
                                clippedX = box.Max.X;
                            } else {
                                if ((outsideCode & 1) > 0) {
                                    clippedY = startY + (endY - startY) * ((box.Min.X - startX) / (endX - startX));
                                    clippedX = box.Min.X;
                                }
                            }
                        }
                    }
                    if (outsideCode == startCode) {
                        startX = clippedX;
                        startY = clippedY;
                        startCode = computeOutcode(startX, startY, box);
                        continue;
                    }
                    endX = clippedX;
                    endY = clippedY;
                    endCode = computeOutcode(endX, endY, box);
                }
                if (accepted) {
                    segments.Add(new Point2D(startX, startY));
                    segments.Add(new Point2D(endX, endY));
                }
            }
            return segments;
        }
        internal sealed partial class ClipGroup {
            /// <summary>
            /// A group starts with the given bounds and a single ring. GroupOverlappingRings later
            /// extends both as more rings join.
            /// </summary>
            public ClipGroup(BoundingBox bounds, System.Collections.Generic.List<Point2D> ring) {
                Rings = new System.Collections.Generic.List<System.Collections.Generic.List<Point2D>>();
                Bounds = new BoundingBox();
                Bounds = bounds;
                Rings.Add(ring);
            }
        }
    }
}
