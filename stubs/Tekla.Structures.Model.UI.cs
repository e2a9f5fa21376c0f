// Stand-in for the Tekla Structures Open API (Tekla.Structures.Model.UI: model views, cameras, selection, visualization), not Tekla's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
    /// <summary>A model view of the host.</summary>
    public class View
    {
        private static readonly List<View> Views = new List<View>();
        private static int lastId;

        internal readonly List<ClipPlane> ClipPlanes = new List<ClipPlane>();
        internal ViewCamera Camera;

        public View()
        {
            Identifier = new Identifier();
            Name = string.Empty;
        }

        public Identifier Identifier { get; set; }

        public string Name { get; set; }

        /// <summary>Whether the view shows a perspective projection.</summary>
        public bool Perspective { get; set; }

        public bool Insert()
        {
            lock (Views)
            {
                if (Views.Contains(this))
                {
                    return false;
                }
                Identifier.ID = ++lastId;
                Views.Add(this);
                return true;
            }
        }

        public bool IsVisible()
        {
            lock (Views)
            {
                return Views.Contains(this);
            }
        }

        public bool IsPerspectiveViewProjection()
        {
            return Perspective;
        }

        public ClipPlaneCollection GetClipPlanes()
        {
            return new ClipPlaneCollection(ClipPlanes);
        }

        internal static List<View> GetInsertedViews()
        {
            lock (Views)
            {
                return new List<View>(Views);
            }
        }
    }

    /// <summary>Enumerates model views.</summary>
    public class ModelViewEnumerator : IEnumerator
    {
        private readonly List<View> views;
        private int index = -1;

        internal ModelViewEnumerator(List<View> views)
        {
            this.views = views;
        }

        public View Current
        {
            get { return views[index]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            return ++index < views.Count;
        }

        public void Reset()
        {
            index = -1;
        }
    }

    /// <summary>Redraws and lists model views.</summary>
    public static class ViewHandler
    {
        /// <summary>How many redraws were asked for.</summary>
        public static int RedrawCount { get; private set; }

        /// <summary>All views that were inserted.</summary>
        public static ModelViewEnumerator GetAllViews()
        {
            return new ModelViewEnumerator(View.GetInsertedViews());
        }

        public static bool RedrawView(View view)
        {
            if (view == null || !view.IsVisible())
            {
                return false;
            }
            RedrawCount++;
            return true;
        }
    }

    /// <summary>The camera of a model view.</summary>
    public class ViewCamera
    {
        public ViewCamera()
        {
            Location = new Point();
            DirectionVector = new Vector(0.0, 0.0, -1.0);
            UpVector = new Vector(0.0, 1.0, 0.0);
            ZoomFactor = 1.0;
            FieldOfView = 45.0;
        }

        public View View { get; set; }

        public Point Location { get; set; }

        public Vector DirectionVector { get; set; }

        public Vector UpVector { get; set; }

        public double ZoomFactor { get; set; }

        public double FieldOfView { get; set; }

        public bool Select()
        {
            ViewCamera stored = View?.Camera;
            if (stored == null)
            {
                return View != null;
            }
            Location = new Point(stored.Location);
            DirectionVector = new Vector(stored.DirectionVector);
            UpVector = new Vector(stored.UpVector);
            ZoomFactor = stored.ZoomFactor;
            FieldOfView = stored.FieldOfView;
            return true;
        }

        public bool Modify()
        {
            if (View == null)
            {
                return false;
            }
            View.Camera = new ViewCamera
            {
                View = View,
                Location = new Point(Location),
                DirectionVector = new Vector(DirectionVector),
                UpVector = new Vector(UpVector),
                ZoomFactor = ZoomFactor,
                FieldOfView = FieldOfView
            };
            return true;
        }
    }

    /// <summary>A clip plane of a model view.</summary>
    public class ClipPlane
    {
        public ClipPlane()
        {
            Location = new Point();
            UpVector = new Vector(0.0, 0.0, 1.0);
        }

        public View View { get; set; }

        public Point Location { get; set; }

        public Vector UpVector { get; set; }

        public bool Insert()
        {
            if (View == null || View.ClipPlanes.Contains(this))
            {
                return false;
            }
            View.ClipPlanes.Add(this);
            return true;
        }

        public bool Delete()
        {
            return View != null && View.ClipPlanes.Remove(this);
        }
    }

    /// <summary>The clip planes of a view.</summary>
    public class ClipPlaneCollection : IEnumerable
    {
        private readonly List<ClipPlane> planes;

        internal ClipPlaneCollection(IEnumerable<ClipPlane> planes)
        {
            this.planes = planes.ToList();
        }

        public int Count
        {
            get { return planes.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return planes.GetEnumerator();
        }
    }

    /// <summary>A colour with channels and transparency from 0 to 1.</summary>
    public class Color
    {
        public Color()
            : this(0.0, 0.0, 0.0, 1.0)
        {
        }

        public Color(double red, double green, double blue)
            : this(red, green, blue, 1.0)
        {
        }

        public Color(double red, double green, double blue, double transparency)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Transparency = transparency;
        }

        public double Red { get; set; }

        public double Green { get; set; }

        public double Blue { get; set; }

        public double Transparency { get; set; }
    }

    public enum TemporaryTransparency
    {
        VISIBLE = 0,
        SEMITRANSPARENT = 1,
        TRANSPARENT = 2,
        HIDDEN = 3
    }

    /// <summary>Temporary colours and transparency of model objects.</summary>
    public static class ModelObjectVisualization
    {
        private static readonly Dictionary<Identifier, Color> Colors = new Dictionary<Identifier, Color>();
        private static readonly Dictionary<Identifier, TemporaryTransparency> Transparencies = new Dictionary<Identifier, TemporaryTransparency>();

        public static bool SetTemporaryState(List<ModelObject> modelObjects, Color color)
        {
            foreach (ModelObject modelObject in modelObjects)
            {
                Colors[modelObject.Identifier] = new Color(color.Red, color.Green, color.Blue, color.Transparency);
            }
            return true;
        }

        public static bool SetTransparency(List<ModelObject> modelObjects, TemporaryTransparency transparency)
        {
            foreach (ModelObject modelObject in modelObjects)
            {
                Transparencies[modelObject.Identifier] = transparency;
            }
            return true;
        }

        public static bool GetRepresentation(ModelObject modelObject, ref Color color)
        {
            Color found;
            if (modelObject != null && Colors.TryGetValue(modelObject.Identifier, out found))
            {
                color = new Color(found.Red, found.Green, found.Blue, found.Transparency);
                return true;
            }
            return false;
        }
    }

    /// <summary>The objects selected in the model views.</summary>
    public class ModelObjectSelector
    {
        private static readonly List<ModelObject> Selected = new List<ModelObject>();

        public bool Select(ArrayList modelObjects)
        {
            lock (Selected)
            {
                Selected.Clear();
                Selected.AddRange(modelObjects.OfType<ModelObject>());
            }
            Events.RaiseSelectionChange();
            return true;
        }

        public ModelObjectEnumerator GetSelectedObjects()
        {
            lock (Selected)
            {
                return new ModelObjectEnumerator(new List<ModelObject>(Selected));
            }
        }
    }

    /// <summary>Points and triangles for drawing a shape.</summary>
    public class Mesh
    {
        public Mesh()
        {
            Points = new ArrayList();
            Triangles = new ArrayList();
        }

        public ArrayList Points { get; set; }

        public ArrayList Triangles { get; set; }

        public void AddTriangle(int a, int b, int c)
        {
            Triangles.Add(a);
            Triangles.Add(b);
            Triangles.Add(c);
        }
    }
}
