using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class ProblemDetails {
    private string _type;
    private string _title;
    private System.Nullable<int> _status;
    private string _detail;
    private string _instance;
    
    [Newtonsoft.Json.JsonPropertyAttribute("type", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
    public string Type {
        get {
            return this._type;
        }
        set {
            this._type = value;
        }
    }
    
    [Newtonsoft.Json.JsonPropertyAttribute("title", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
    public string Title {
        get {
            return this._title;
        }
        set {
            this._title = value;
        }
    }
    
    [Newtonsoft.Json.JsonPropertyAttribute("status", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? Status {
        get {
            return this._status;
        }
        set {
            this._status = value;
        }
    }
    
    [Newtonsoft.Json.JsonPropertyAttribute("detail", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
    public string Detail {
        get {
            return this._detail;
        }
        set {
            this._detail = value;
        }
    }
    
    [Newtonsoft.Json.JsonPropertyAttribute("instance", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
    public string Instance {
        get {
            return this._instance;
        }
        set {
            this._instance = value;
        }
    }
    
    public string ToJson() {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this, new Newtonsoft.Json.JsonSerializerSettings());
    }
    
    public static ProblemDetails FromJson(string data) {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<ProblemDetails>(data, new Newtonsoft.Json.JsonSerializerSettings());
    }
}

public class GraphicElement : FileReference2
{
    private bool isScaled;
    public bool Visible;
    public string Code;
    public string Label;
    public string Group;
    private BoundingBox2 bounds;
    public Vector3D AxisX;
    public Vector3D AxisY;
    public Vector3D Origin;
    public double? Baseline;
    public string Fill;
    public string Stroke;
    public string Font;
    public string Tooltip;
    private Vector3D translation;
    public int ScaleFactor = 1;
    public bool Enabled = true;
    public List<DataPoint> DataPoints = new List<DataPoint>();

    public GraphicElement(string title, string fill, BoundingBox2 bounds, Vector3D origin, Vector3D axisX, Vector3D axisY, double? baseline) : 
            base(title)
    {
        this.bounds = bounds;
        this.Origin = origin;
        this.AxisX = axisX;
        this.AxisY = axisY;
        this.Baseline = baseline;
        this.Fill = fill;
    }
    
    public GraphicElement(string title, string fill, BoundingBox2 bounds, Vector3D origin, Vector3D axisX, Vector3D axisY, double? baseline, Vector3D translation) : 
            this(title, fill, bounds, origin, axisX, axisY, baseline)
    {
        SetTranslation(translation);
    }

    public override string GetAssetType()
    {
        return ResourceStrings.LookupString(-337337594);
    }
    
    public bool IsScaled()
    {
        return isScaled;
    }
    
    private void SetScaled(bool value)
    {
        isScaled = value;
    }
    
    public Vector3D GetTranslation()
    {
        return translation;
    }
    
    private void SetTranslation(Vector3D value)
    {
        translation = value;
    }

    public BoundingBox2 GetBounds()
    {
        return bounds;
    }
    
    /// <summary>
    /// Get the relative position of a 3D point inside this element, after converting it to meters.
    /// </summary>
    public Vector2D ProjectPoint(Vector3D point)
    {
        Vector3D sPoint = UnitConversion.ToMeters(point);
        sPoint = new Vector3D(sPoint.Y, sPoint.Z, sPoint.X);
        
        sPoint -= this.Origin;
        
        return new Vector2D(this.AxisX.Dot(sPoint) / this.AxisX.Dot(this.AxisX), this.AxisY.Dot(sPoint) / this.AxisY.Dot(this.AxisY));
    }
    
    /// <summary>
    /// Get the relative position of a 3D point inside this element.
    /// </summary>
    public Vector2D ProjectPoint(double x, double y, double z)
    {
        return this.ProjectPoint2(new Vector3D(x, y, z));
    }

    public Vector2D ProjectPoint2(Vector3D point)
    {
        point = new Vector3D(point.Y, point.Z, point.X);
        
        point -= this.Origin;
        
        return new Vector2D(this.AxisX.Dot(point) / this.AxisX.Dot(this.AxisX), this.AxisY.Dot(point) / this.AxisY.Dot(this.AxisY));
    }
    
    public void ApplyScale()
    {
        if (IsScaled())
        {
            return;
        }

        this.AxisX *= (double)this.ScaleFactor;
        this.AxisY *= (double)this.ScaleFactor;
        SetTranslation(new Vector3D(GetTranslation().X / this.ScaleFactor, GetTranslation().Y / this.ScaleFactor, GetTranslation().Z / this.ScaleFactor));
        this.bounds = new BoundingBox2(new Vector2D(bounds.Min.X / this.ScaleFactor, bounds.Min.Y / this.ScaleFactor), new Vector2D(bounds.Max.X / this.ScaleFactor, bounds.Max.Y / this.ScaleFactor));
        foreach (var point in this.DataPoints)
        {
            point.Offset = point.Offset / this.ScaleFactor;
            point.Size = point.Size / this.ScaleFactor;
        }

        SetScaled(true);
    }
    
    public override XElement ToXmlElement(Vector3D offset)
    {
        string numberFormat = ResourceStrings.LookupString(-337338161);
        string pairFormat = ResourceStrings.LookupString(-337337367);
        string tripleFormat = ResourceStrings.LookupString(-337337402);
        string fallback = ResourceStrings.LookupString(-337367624);

        XElement res = base.ToXmlElement(offset);
        res.SetAttributeValue(ResourceStrings.LookupString(-337337484), TextSanitizer.Sanitize(this.Code, fallback));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337493), TextSanitizer.Sanitize(this.Label, fallback));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337509), TextSanitizer.Sanitize(this.Group, fallback));
        if (this.ScaleFactor != 1)
        {
            res.SetAttributeValue(ResourceStrings.LookupString(-337337526), this.ScaleFactor);
        }
        
        res.SetAttributeValue(ResourceStrings.LookupString(-337337414), TextSanitizer.Sanitize(this.Fill, fallback));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337429), TextSanitizer.Sanitize(this.Stroke, fallback));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337452), TextSanitizer.Sanitize(this.Font, fallback));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337472), this.Enabled.ToString());
        res.SetAttributeValue(ResourceStrings.LookupString(-337337355), string.Format(pairFormat, this.bounds.Min.X.ToString(numberFormat, CultureInfo.InvariantCulture), this.bounds.Min.Y.ToString(numberFormat, CultureInfo.InvariantCulture)));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337377), string.Format(pairFormat, this.bounds.Max.X.ToString(numberFormat, CultureInfo.InvariantCulture), this.bounds.Max.Y.ToString(numberFormat, CultureInfo.InvariantCulture)));
        Vector3D loc = this.Origin + offset.XYZ;
        res.SetAttributeValue(ResourceStrings.LookupString(-337337389), string.Format(tripleFormat, this.AxisX.X.ToString(numberFormat, CultureInfo.InvariantCulture), this.AxisX.Y.ToString(numberFormat, CultureInfo.InvariantCulture), this.AxisX.Z.ToString(numberFormat, CultureInfo.InvariantCulture)));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337808), string.Format(tripleFormat, this.AxisY.X.ToString(numberFormat, CultureInfo.InvariantCulture), this.AxisY.Y.ToString(numberFormat, CultureInfo.InvariantCulture), this.AxisY.Z.ToString(numberFormat, CultureInfo.InvariantCulture)));
        res.SetAttributeValue(ResourceStrings.LookupString(-337337813), string.Format(tripleFormat, loc.X.ToString(numberFormat, CultureInfo.InvariantCulture), loc.Y.ToString(numberFormat, CultureInfo.InvariantCulture), loc.Z.ToString(numberFormat, CultureInfo.InvariantCulture)));
        
        if (Baseline.HasValue)
        {
            double baseline = this.Baseline.Value + offset.Y;
            res.SetAttributeValue(ResourceStrings.LookupString(-337337832), baseline.ToString(CultureInfo.InvariantCulture));
        }
        
        res.SetAttributeValue(ResourceStrings.LookupString(-337337849), this.Visible.ToString());
        
        if (!string.IsNullOrWhiteSpace(this.Tooltip))
        {
            res.SetAttributeValue(ResourceStrings.LookupString(-337338175), this.Tooltip);
        }
        
        foreach (DataPoint point in this.DataPoints)
        {
            XElement pointElement = new XElement(ResourceStrings.LookupString(-337337739));
            pointElement.SetAttributeValue(ResourceStrings.LookupString(-337337752), point.Offset);
            pointElement.SetAttributeValue(ResourceStrings.LookupString(-337337760), point.Size);
            pointElement.SetAttributeValue(ResourceStrings.LookupString(-337337414), point.Fill);
            if (!string.IsNullOrWhiteSpace(point.Note))
            {
                pointElement.SetAttributeValue(ResourceStrings.LookupString(-337337768), point.Note);
            }
            
            if (point.Href != null)
            {
                pointElement.SetAttributeValue(ResourceStrings.LookupString(-337337780), TextSanitizer.Sanitize(point.Href, fallback));
            }
            
            res.Add(pointElement);
        }
        
        return res;
    }

    public sealed class DataPoint
    {
        public double Offset;
        public double Size;
        public string Fill;
        public string Href;
        public string Note;
    }
}

public abstract class ServiceClientBase
{
    private bool initialized;
    private BlockingCollection<InvocationRecord> requests;
    private BlockingCollection<PropertyMappingEntry> responses;

    public abstract string ClientServiceNamespace
    {
        get;
    }

    private TimeSpan timeout = TimeSpan.FromMinutes(5d);

    protected ServiceClientBase()
    {
    }

    internal void Initialize(BlockingCollection<InvocationRecord> requests, BlockingCollection<PropertyMappingEntry> responses)
    {
        if (initialized)
        {
            throw new Exception(ResourceStrings.LookupString(-337268837));
        }

        this.requests = requests;
        this.responses = responses;
        initialized = true;
    }

    private string CreateId()
    {
        return Guid.NewGuid().ToString().Substring(0, 10);
    }

    protected ReturnType InvokeRemote<ReturnType>(MethodBase method, object[] arguments)
    {
        string id = CreateId();
        InvocationRecord record = new InvocationRecord();
        record.TypeName = ClientServiceNamespace;
        record.MethodName = id;
        record.Method = method;
        record.Arguments = arguments;
        record.IsCompleted = false;
        requests.Add(record);

        PropertyMappingEntry response;
        if (!responses.TryTake(out response, timeout))
        {
            throw new TimeoutException(string.Format(ResourceStrings.LookupString(-337269112), method.Name, timeout.TotalSeconds));
        }

        JObject json = JObject.Parse(response.SourceName);
        if (id != response.PropertyValue)
        {
            throw new Exception(ResourceStrings.LookupString(-337268764));
        }

        ReturnType result = json.Value<JToken>(ResourceStrings.LookupString(-337269150)).ToObject<ReturnType>();
        string error = json.Value<JToken>(ResourceStrings.LookupString(-337269161)).ToObject<string>();
        if (result == null && error != null)
        {
            throw new Exception(ResourceStrings.LookupString(-337269173) + method.Name + ResourceStrings.LookupString(-337269077) + error + ResourceStrings.LookupString(-337373106));
        }

        if (result != null)
        {
            return result;
        }

        return default(ReturnType);
    }

    protected void NotifyRemote(MethodBase method, object[] arguments)
    {
        string id = CreateId();
        InvocationRecord record = new InvocationRecord();
        record.TypeName = ClientServiceNamespace;
        record.MethodName = id;
        record.Method = method;
        record.Arguments = arguments;
        record.IsCompleted = true;
        requests.Add(record);
    }
}
