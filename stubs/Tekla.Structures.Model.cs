// Stand-in for the Tekla Structures Open API (Tekla.Structures.Model: the model, its objects and events), not Tekla's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Tekla.Structures.Model
{
    /// <summary>The objects of the one open model, shared by every Model instance.</summary>
    internal static class ModelStore
    {
        private static readonly object Sync = new object();
        private static readonly List<ModelObject> Objects = new List<ModelObject>();
        private static int lastId;

        internal static bool Insert(ModelObject modelObject)
        {
            lock (Sync)
            {
                if ((modelObject.Identifier.ID > 0 || modelObject.Identifier.GUID != Guid.Empty) && Find(modelObject.Identifier) != null)
                {
                    return false;
                }
                modelObject.Identifier.ID = ++lastId;
                if (modelObject.Identifier.GUID == Guid.Empty)
                {
                    modelObject.Identifier.GUID = Guid.NewGuid();
                }
                Objects.Add(modelObject);
                return true;
            }
        }

        internal static bool Modify(ModelObject modelObject)
        {
            lock (Sync)
            {
                ModelObject stored = Find(modelObject.Identifier);
                if (stored == null)
                {
                    return false;
                }
                Objects[Objects.IndexOf(stored)] = modelObject;
                return true;
            }
        }

        internal static bool Delete(ModelObject modelObject)
        {
            lock (Sync)
            {
                ModelObject stored = Find(modelObject.Identifier);
                return stored != null && Objects.Remove(stored);
            }
        }

        internal static ModelObject Select(Identifier identifier)
        {
            lock (Sync)
            {
                return Find(identifier);
            }
        }

        internal static List<ModelObject> All()
        {
            lock (Sync)
            {
                return new List<ModelObject>(Objects);
            }
        }

        private static ModelObject Find(Identifier identifier)
        {
            if (identifier == null)
            {
                return null;
            }
            if (identifier.GUID != Guid.Empty)
            {
                return Objects.FirstOrDefault(o => o.Identifier.GUID == identifier.GUID);
            }
            return Objects.FirstOrDefault(o => o.Identifier.ID == identifier.ID);
        }
    }

    /// <summary>The connection to the open model.</summary>
    public class Model
    {
        private static readonly ModelInfo Info = new ModelInfo { ModelName = "Model", ModelPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TeklaModel") };
        private static readonly ProjectInfo Project = new ProjectInfo { GUID = "00000000-0000-0000-0000-000000000001", Name = "Project" };

        public bool GetConnectionStatus()
        {
            return true;
        }

        public ModelInfo GetInfo()
        {
            try
            {
                System.IO.Directory.CreateDirectory(Info.ModelPath);
            }
            catch (Exception)
            {
                // The folder of the open model exists in the host; here it is made on demand.
            }
            return Info;
        }

        public ProjectInfo GetProjectInfo()
        {
            return Project;
        }

        public ModelInternal.ModelObjectSelector GetModelObjectSelector()
        {
            return new ModelInternal.ModelObjectSelector();
        }

        public ModelObject SelectModelObject(Identifier identifier)
        {
            return ModelStore.Select(identifier);
        }

        public List<ModelObject> FetchModelObjects(List<string> guids, bool selectInstances)
        {
            List<ModelObject> result = new List<ModelObject>();
            List<ModelObject> all = ModelStore.All();
            foreach (string text in guids)
            {
                Guid guid;
                if (!Guid.TryParse(text, out guid))
                {
                    continue;
                }
                ModelObject found = all.FirstOrDefault(o => o.Identifier.GUID == guid);
                if (found != null)
                {
                    result.Add(found);
                }
            }
            return result;
        }

        public bool CommitChanges()
        {
            return true;
        }
    }

    /// <summary>Name and folder of the open model.</summary>
    public class ModelInfo
    {
        public string ModelName { get; set; }

        public string ModelPath { get; set; }
    }

    /// <summary>Project data of the open model.</summary>
    public class ProjectInfo
    {
        private static readonly List<BasePoint> BasePoints = new List<BasePoint>();

        public string GUID { get; set; }

        public string Name { get; set; }

        public static List<BasePoint> GetBasePoints()
        {
            return new List<BasePoint>(BasePoints);
        }

        /// <summary>Adds a base point to the model's project (the host's base point dialog in this stand-in).</summary>
        public static void AddBasePoint(BasePoint basePoint)
        {
            BasePoints.Add(basePoint);
        }
    }

    /// <summary>A named base point of the project.</summary>
    public class BasePoint
    {
        private static int lastId;

        public BasePoint()
            : this(string.Empty)
        {
        }

        public BasePoint(string name)
        {
            Name = name;
            Guid = Guid.NewGuid();
            Id = ++lastId;
            CoordinateSystem = string.Empty;
        }

        public string Name { get; set; }

        public Guid Guid { get; set; }

        public int Id { get; set; }

        public string CoordinateSystem { get; set; }

        public bool IsProjectBasePoint { get; set; }

        public bool IsCurrentBasePoint { get; set; }

        public double EastWest { get; set; }

        public double NorthSouth { get; set; }

        public double Elevation { get; set; }

        public double AngleToNorth { get; set; }

        public double LocationInModelX { get; set; }

        public double LocationInModelY { get; set; }

        public double LocationInModelZ { get; set; }
    }

    /// <summary>Events of the host; an Events object gets them between Register and UnRegister.</summary>
    public class Events
    {
        private static readonly List<Events> Registered = new List<Events>();

        public delegate void TeklaStructuresExitDelegate();

        public delegate void ModelLoadDelegate();

        public delegate void SelectionChangeDelegate();

        public event TeklaStructuresExitDelegate TeklaStructuresExit;

        public event ModelLoadDelegate ModelUnloading;

        public event SelectionChangeDelegate SelectionChange;

        public void Register()
        {
            lock (Registered)
            {
                if (!Registered.Contains(this))
                {
                    Registered.Add(this);
                }
            }
        }

        public void UnRegister()
        {
            lock (Registered)
            {
                Registered.Remove(this);
            }
        }

        /// <summary>Fires TeklaStructuresExit on every registered Events object (the host closing).</summary>
        public static void RaiseTeklaStructuresExit()
        {
            foreach (Events events in Snapshot())
            {
                events.TeklaStructuresExit?.Invoke();
            }
        }

        /// <summary>Fires ModelUnloading on every registered Events object (the model closing).</summary>
        public static void RaiseModelUnloading()
        {
            foreach (Events events in Snapshot())
            {
                events.ModelUnloading?.Invoke();
            }
        }

        /// <summary>Fires SelectionChange on every registered Events object (the user selecting).</summary>
        public static void RaiseSelectionChange()
        {
            foreach (Events events in Snapshot())
            {
                events.SelectionChange?.Invoke();
            }
        }

        private static List<Events> Snapshot()
        {
            lock (Registered)
            {
                return new List<Events>(Registered);
            }
        }
    }

    /// <summary>Walks over model objects.</summary>
    public class ModelObjectEnumerator : IEnumerator, IEnumerable
    {
        private readonly List<ModelObject> objects;
        private int index = -1;

        internal ModelObjectEnumerator(IEnumerable<ModelObject> objects)
        {
            this.objects = new List<ModelObject>(objects);
        }

        public static bool AutoFetch { get; set; }

        public ModelObject Current
        {
            get { return index >= 0 && index < objects.Count ? objects[index] : null; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (index < objects.Count)
            {
                index++;
            }
            return index < objects.Count;
        }

        public void Reset()
        {
            index = -1;
        }

        public int GetSize()
        {
            return objects.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return this;
        }
    }

    /// <summary>Base of every object in the model.</summary>
    public abstract class ModelObject
    {
        private readonly Dictionary<string, object> userProperties = new Dictionary<string, object>();

        protected ModelObject()
        {
            Identifier = new Identifier();
        }

        public Identifier Identifier { get; set; }

        internal virtual TeklaStructuresDatabaseTypeEnum DatabaseType
        {
            get { return TeklaStructuresDatabaseTypeEnum.UNKNOWN; }
        }

        public virtual bool Insert()
        {
            return ModelStore.Insert(this);
        }

        public virtual bool Modify()
        {
            return ModelStore.Modify(this);
        }

        public virtual bool Delete()
        {
            return ModelStore.Delete(this);
        }

        public virtual bool Select()
        {
            return ModelStore.Select(Identifier) != null;
        }

        public bool SetUserProperty(string name, string value)
        {
            userProperties[name] = value;
            return true;
        }

        public bool SetUserProperty(string name, int value)
        {
            userProperties[name] = value;
            return true;
        }

        public bool SetUserProperty(string name, double value)
        {
            userProperties[name] = value;
            return true;
        }

        public bool GetUserProperty(string name, ref string value)
        {
            object found;
            if (userProperties.TryGetValue(name, out found) && found is string)
            {
                value = (string)found;
                return true;
            }
            return false;
        }

        public bool GetAllUserProperties(ref Hashtable values)
        {
            if (values == null)
            {
                values = new Hashtable();
            }
            foreach (KeyValuePair<string, object> pair in userProperties)
            {
                values[pair.Key] = pair.Value;
            }
            return true;
        }

        public bool GetReportProperty(string name, ref string value)
        {
            object found = GetReportValue(name);
            if (found == null)
            {
                return false;
            }
            value = Convert.ToString(found, System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        public bool GetAllReportProperties(ArrayList stringNames, ArrayList doubleNames, ArrayList integerNames, ref Hashtable values)
        {
            if (values == null)
            {
                values = new Hashtable();
            }
            foreach (ArrayList names in new[] { stringNames, doubleNames, integerNames })
            {
                if (names == null)
                {
                    continue;
                }
                foreach (object name in names)
                {
                    object found = GetReportValue(name as string);
                    if (found != null)
                    {
                        values[name] = found;
                    }
                }
            }
            return true;
        }

        private object GetReportValue(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name == "GUID")
            {
                return Identifier.GUID.ToString().ToUpperInvariant();
            }
            if (name == "ID")
            {
                return Identifier.ID;
            }
            object found = GetFieldValue(name);
            if (found != null)
            {
                return found;
            }
            return userProperties.TryGetValue(name, out found) ? found : null;
        }

        /// <summary>The report property that the object holds in one of its own fields, as Tekla answers it; null for the others.</summary>
        internal virtual object GetFieldValue(string name)
        {
            return null;
        }
    }

    /// <summary>Numbering prefix and start number.</summary>
    public class NumberingSeries
    {
        public NumberingSeries()
            : this(string.Empty, 1)
        {
        }

        public NumberingSeries(string prefix, int startNumber)
        {
            Prefix = prefix;
            StartNumber = startNumber;
        }

        public string Prefix { get; set; }

        public int StartNumber { get; set; }
    }

    /// <summary>The profile name of a part.</summary>
    public class Profile
    {
        public Profile()
        {
            ProfileString = string.Empty;
        }

        public string ProfileString { get; set; }
    }

    /// <summary>The material name of a part.</summary>
    public class Material
    {
        public Material()
        {
            MaterialString = string.Empty;
        }

        public string MaterialString { get; set; }
    }

    /// <summary>The solid shape of a model object, with its bounding box.</summary>
    public class Solid : ISolid
    {
        public Solid()
        {
            MinimumPoint = new Point();
            MaximumPoint = new Point();
        }

        public Point MinimumPoint { get; set; }

        public Point MaximumPoint { get; set; }
    }

    /// <summary>Base of beams and plates.</summary>
    public abstract class Part : ModelObject
    {
        protected Part()
        {
            AssemblyNumber = new NumberingSeries();
            PartNumber = new NumberingSeries();
            Profile = new Profile();
            Material = new Material();
            Class = string.Empty;
            Finish = string.Empty;
            Name = string.Empty;
        }

        public enum CastUnitTypeEnum
        {
            PRECAST = 0,
            CAST_IN_PLACE = 1
        }

        public string Name { get; set; }

        public string Class { get; set; }

        public string Finish { get; set; }

        public Profile Profile { get; set; }

        public Material Material { get; set; }

        public NumberingSeries AssemblyNumber { get; set; }

        public NumberingSeries PartNumber { get; set; }

        public CastUnitTypeEnum CastUnitType { get; set; }

        /// <summary>The assembly the part belongs to (set when the part is put in one).</summary>
        public Assembly Assembly { get; set; }

        /// <summary>The shape of the part (its bounding box).</summary>
        public Solid Solid { get; set; }

        internal override TeklaStructuresDatabaseTypeEnum DatabaseType
        {
            get { return TeklaStructuresDatabaseTypeEnum.PART; }
        }

        public Assembly GetAssembly()
        {
            return Assembly;
        }

        public Solid GetSolid()
        {
            return Solid ?? new Solid();
        }

        internal override object GetFieldValue(string name)
        {
            switch (name)
            {
                case "NAME":
                    return Name;
                case "PROFILE":
                    return Profile.ProfileString;
                case "MATERIAL":
                    return Material.MaterialString;
                case "CLASS":
                    return Class;
                case "FINISH":
                    return Finish;
                case "PART_PREFIX":
                    return PartNumber.Prefix;
                case "PART_POS":
                    return PartNumber.Prefix + PartNumber.StartNumber;
                case "ASSEMBLY_PREFIX":
                    return AssemblyNumber.Prefix;
                case "ASSEMBLY_POS":
                    return AssemblyNumber.Prefix + AssemblyNumber.StartNumber;
            }
            return null;
        }
    }

    public class Beam : Part
    {
        public Beam()
        {
        }

        public Beam(BeamTypeEnum type)
        {
            Type = type;
        }

        public enum BeamTypeEnum
        {
            BEAM = 0,
            COLUMN = 1,
            PAD_FOOTING = 2,
            STRIP_FOOTING = 3,
            PANEL = 4
        }

        public BeamTypeEnum Type { get; set; }
    }

    public class PolyBeam : Part
    {
        public PolyBeam()
        {
        }

        public PolyBeam(PolyBeamTypeEnum type)
        {
            Type = type;
        }

        public enum PolyBeamTypeEnum
        {
            BEAM = 0,
            COLUMN = 1,
            STRIP_FOOTING = 2,
            PANEL = 3
        }

        public PolyBeamTypeEnum Type { get; set; }
    }

    public class SpiralBeam : Part
    {
    }

    public class ContourPlate : Part
    {
        public enum ContourPlateTypeEnum
        {
            PLATE = 0,
            SLAB = 1,
            PANEL = 2
        }

        public ContourPlateTypeEnum Type { get; set; }
    }

    public class BentPlate : Part
    {
    }

    public class LoftedPlate : Part
    {
    }

    public class Brep : Part
    {
    }

    /// <summary>A group of parts.</summary>
    public class Assembly : ModelObject
    {
        public enum AssemblyTypeEnum
        {
            UNKNOWN_ASSEMBLY = 0,
            STEEL_ASSEMBLY = 1,
            PRECAST_ASSEMBLY = 2,
            IN_SITU_ASSEMBLY = 3,
            TIMBER_ASSEMBLY = 4
        }

        public AssemblyTypeEnum AssemblyType { get; set; }

        internal override TeklaStructuresDatabaseTypeEnum DatabaseType
        {
            get { return TeklaStructuresDatabaseTypeEnum.ASSEMBLY; }
        }

        public AssemblyTypeEnum GetAssemblyType()
        {
            return AssemblyType;
        }
    }

    /// <summary>Base of reinforcing bars.</summary>
    public abstract class Reinforcement : ModelObject
    {
        protected Reinforcement()
        {
            Grade = string.Empty;
            NumberingSeries = new NumberingSeries();
        }

        public int Class { get; set; }

        public string Grade { get; set; }

        public NumberingSeries NumberingSeries { get; set; }

        /// <summary>The shape of the bars (their bounding box).</summary>
        public Solid Solid { get; set; }

        internal override TeklaStructuresDatabaseTypeEnum DatabaseType
        {
            get { return TeklaStructuresDatabaseTypeEnum.REBAR; }
        }

        public Solid GetSolid()
        {
            return Solid ?? new Solid();
        }
    }

    /// <summary>The hook at one end of a bar.</summary>
    public class RebarHookData
    {
        public enum RebarHookShapeEnum
        {
            NO_HOOK = 0,
            HOOK_90_DEGREES = 1,
            HOOK_135_DEGREES = 2,
            HOOK_180_DEGREES = 3,
            CUSTOM_HOOK = 4
        }

        public RebarHookShapeEnum Shape { get; set; }
    }

    public abstract class BaseRebarGroup : Reinforcement
    {
        protected BaseRebarGroup()
        {
            StartHook = new RebarHookData();
            EndHook = new RebarHookData();
        }

        public RebarHookData StartHook { get; set; }

        public RebarHookData EndHook { get; set; }
    }

    public class RebarGroup : BaseRebarGroup
    {
    }

    public class CurvedRebarGroup : BaseRebarGroup
    {
    }

    public class CircleRebarGroup : BaseRebarGroup
    {
    }

    public class SingleRebar : Reinforcement
    {
    }

    public class RebarMesh : Reinforcement
    {
    }

    public class RebarStrand : Reinforcement
    {
    }

    public class RebarSet : ModelObject
    {
    }

    public class RebarEndDetailModifier : ModelObject
    {
    }

    public class RebarPropertyModifier : ModelObject
    {
    }

    /// <summary>Base of welds.</summary>
    public abstract class BaseWeld : ModelObject
    {
        /// <summary>The shape of the weld (its bounding box).</summary>
        public Solid Solid { get; set; }

        internal override TeklaStructuresDatabaseTypeEnum DatabaseType
        {
            get { return TeklaStructuresDatabaseTypeEnum.WELD; }
        }

        public Solid GetSolid()
        {
            return Solid ?? new Solid();
        }
    }

    public class Weld : BaseWeld
    {
        public enum WeldFinishTypeEnum
        {
            NONE = 0,
            GRIND = 1,
            MACHINE = 2,
            CHIP = 3
        }

        public WeldFinishTypeEnum FinishAbove { get; set; }

        public WeldFinishTypeEnum FinishBelow { get; set; }

        public int WeldNumber { get; set; }

        public string WeldNumberPrefix { get; set; } = string.Empty;
    }

    /// <summary>A concrete pour.</summary>
    public class PourObject : ModelObject
    {
        public int Class { get; set; }

        public string PourNumber { get; set; } = string.Empty;

        public string PourType { get; set; } = string.Empty;

        /// <summary>The shape of the pour (its bounding box).</summary>
        public Solid Solid { get; set; }

        public Solid GetSolid()
        {
            return Solid ?? new Solid();
        }
    }

    /// <summary>Base of bolt groups.</summary>
    public abstract class BoltGroup : ModelObject
    {
        public bool Bolt { get; set; } = true;

        public double BoltSize { get; set; }

        public string BoltStandard { get; set; } = string.Empty;

        public double Tolerance { get; set; }

        public double Length { get; set; }

        /// <summary>The shape of the bolts (their bounding box).</summary>
        public Solid Solid { get; set; }

        internal override TeklaStructuresDatabaseTypeEnum DatabaseType
        {
            get { return TeklaStructuresDatabaseTypeEnum.BOLT; }
        }

        public Solid GetSolid()
        {
            return Solid ?? new Solid();
        }

        internal override object GetFieldValue(string name)
        {
            switch (name)
            {
                case "DIAMETER":
                    return BoltSize;
                case "LENGTH":
                    return Length;
            }
            return null;
        }
    }

    public class BoltArray : BoltGroup
    {
    }

    /// <summary>A rectangular grid.</summary>
    public class Grid : ModelObject
    {
        public string CoordinateX { get; set; } = string.Empty;

        public string CoordinateY { get; set; } = string.Empty;

        public string CoordinateZ { get; set; } = string.Empty;

        public string LabelX { get; set; } = string.Empty;

        public string LabelY { get; set; } = string.Empty;

        public string LabelZ { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public double ExtensionLeftX { get; set; }

        public double ExtensionLeftY { get; set; }

        public double ExtensionRightX { get; set; }

        public double ExtensionRightY { get; set; }

        public Point Origin { get; set; } = new Point();
    }

    public class RadialGrid : ModelObject
    {
    }

    public class GridPlane : ModelObject
    {
    }

    public class GridCylindricalSurface : ModelObject
    {
    }

    public class SurfaceTreatment : ModelObject
    {
    }

    public class SurfaceObject : ModelObject
    {
    }

    public class ReferenceModel : ModelObject
    {
    }

    public class ReferenceModelObject : ModelObject
    {
    }

    /// <summary>Base of components (connections, details, plug-ins).</summary>
    public abstract class BaseComponent : ModelObject
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public string Name { get; set; } = string.Empty;

        public int Number { get; set; }

        /// <summary>The attribute file last loaded.</summary>
        public string AttributesFile { get; private set; }

        internal override TeklaStructuresDatabaseTypeEnum DatabaseType
        {
            get { return TeklaStructuresDatabaseTypeEnum.CONNECTION; }
        }

        public bool LoadAttributesFromFile(string filename)
        {
            AttributesFile = filename;
            return true;
        }

        public void SetAttribute(string attributeName, string value)
        {
            attributes[attributeName] = value;
        }

        public void SetAttribute(string attributeName, int value)
        {
            attributes[attributeName] = value;
        }

        public void SetAttribute(string attributeName, double value)
        {
            attributes[attributeName] = value;
        }

        public bool GetAttribute(string attributeName, ref string value)
        {
            object found;
            if (attributes.TryGetValue(attributeName, out found) && found is string)
            {
                value = (string)found;
                return true;
            }
            return false;
        }

        public bool GetAttribute(string attributeName, ref int value)
        {
            object found;
            if (attributes.TryGetValue(attributeName, out found) && found is int)
            {
                value = (int)found;
                return true;
            }
            return false;
        }
    }

    /// <summary>The input points of a component.</summary>
    public class ComponentInput : IEnumerable
    {
        private readonly ArrayList inputs = new ArrayList();

        public bool AddOneInputPosition(Point point)
        {
            inputs.Add(point);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return inputs.GetEnumerator();
        }
    }

    public class Component : BaseComponent
    {
        public Component()
            : this(new ComponentInput())
        {
        }

        public Component(ComponentInput input)
        {
            Input = input;
        }

        public ComponentInput Input { get; private set; }
    }

    /// <summary>A local coordinate system of the model.</summary>
    public class TransformationPlane
    {
        public TransformationPlane()
            : this(new CoordinateSystem())
        {
        }

        public TransformationPlane(CoordinateSystem coordinateSystem)
        {
            Vector axisX = new Vector(coordinateSystem.AxisX).GetNormal();
            Vector axisY = new Vector(coordinateSystem.AxisY).GetNormal();
            Vector axisZ = axisX.Cross(axisY).GetNormal();
            Point origin = coordinateSystem.Origin;

            Matrix toGlobal = new Matrix();
            toGlobal[0, 0] = axisX.X;
            toGlobal[0, 1] = axisX.Y;
            toGlobal[0, 2] = axisX.Z;
            toGlobal[1, 0] = axisY.X;
            toGlobal[1, 1] = axisY.Y;
            toGlobal[1, 2] = axisY.Z;
            toGlobal[2, 0] = axisZ.X;
            toGlobal[2, 1] = axisZ.Y;
            toGlobal[2, 2] = axisZ.Z;
            toGlobal[3, 0] = origin.X;
            toGlobal[3, 1] = origin.Y;
            toGlobal[3, 2] = origin.Z;
            TransformationMatrixToGlobal = toGlobal;
        }

        public Matrix TransformationMatrixToGlobal { get; private set; }
    }
}

namespace Tekla.Structures.ModelInternal
{
    using Tekla.Structures.Model;

    // The model's selector lives here, not in Tekla.Structures.Model, because callers name only
    // Tekla.Structures.Model.UI.ModelObjectSelector and import both namespaces; they reach this one
    // only through Model.GetModelObjectSelector().
    /// <summary>Selects objects of the model.</summary>
    public class ModelObjectSelector
    {
        public ModelObjectEnumerator GetAllObjects()
        {
            return new ModelObjectEnumerator(ModelStore.All());
        }

        public ModelObjectEnumerator GetAllObjectsWithType(Type[] types)
        {
            return new ModelObjectEnumerator(ModelStore.All().Where(o => types.Any(t => t.IsInstanceOfType(o))));
        }

        public ModelObjectEnumerator GetObjectsByFilter(BinaryFilterExpressionCollection filter)
        {
            IEnumerable<ModelObject> objects = ModelStore.All();
            foreach (BinaryFilterExpressionItem item in filter)
            {
                BinaryFilterExpression expression = item.Expression as BinaryFilterExpression;
                NumericConstantFilterExpression constant = expression?.Right as NumericConstantFilterExpression;
                if (expression != null && expression.Left is ObjectFilterExpressions.Type && constant != null)
                {
                    TeklaStructuresDatabaseTypeEnum wanted = (TeklaStructuresDatabaseTypeEnum)(int)constant.Value;
                    bool equal = expression.Operator == NumericOperatorType.IS_EQUAL;
                    objects = objects.Where(o => (o.DatabaseType == wanted) == equal);
                }
            }
            return new ModelObjectEnumerator(objects);
        }
    }
}
