/*
 * Holds the data a map client exchanges: map display settings, click and transparency behaviour
 * for layer items, lists of layers, shapes and symbols, and a result object that bundles these
 * under a request id. Nested objects and lists are created on first read, so a getter returns null
 * only if a setter has just stored null. Every [Serializable] mark in this namespace binds to the
 * empty attribute class declared below, because the System namespace is not imported. That class
 * adds no behaviour of its own.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace MapEntities
{
[Serializable]
public abstract class LayerItemBehaviour
{
    /// <summary>
    /// Starts at TransparencyLevel.None, the enum's zero member, until a value is assigned.
    /// </summary>
    private TransparencyLevel _ItemTransparencyLevel;
    /// <summary>
    /// The three click handlers stay null until first read. The matching getter then creates an
    /// empty ClickBehaviour.
    /// </summary>
    ClickBehaviour leftClick = null;
    ClickBehaviour rightClick = null;
    ClickBehaviour doubleclick = null;

    public TransparencyLevel ItemTransparencyLevel
    {
        get
        {
            return this._ItemTransparencyLevel;
        }
        set
        {
            this._ItemTransparencyLevel = value;
        }
    }
    public ClickBehaviour LeftMouseClick
    {
        get
        {
            // Because of this lazy creation, a caller can write LeftMouseClick.RedirectAddress
            // without a null check. Assigning null resets the handler, and the next read builds a
            // fresh empty one.
            if (this.leftClick == null)
                this.leftClick = new ClickBehaviour();
            
            return this.leftClick;
        }
        set
        {
            this.leftClick = value;
        }
    }
    public ClickBehaviour RightMouseClick
    {
        get
        {
            if (this.rightClick == null)
                this.rightClick = new ClickBehaviour();
            return this.rightClick;
        }
        set
        {
            this.rightClick = value;
        }
    }
    public ClickBehaviour DoubleMouseClick
    {
        get
        {
            if (this.doubleclick == null)
                this.doubleclick = new ClickBehaviour();
            return this.doubleclick;
        }
        set
        {
            this.doubleclick = value;
        }
    }
}


/// <summary>
/// Neither subclass adds members. They only give the abstract base concrete types that can be
/// instantiated.
/// </summary>
[Serializable]
public class ShapeItemBehavior : LayerItemBehaviour
{
}


[Serializable]
public class SymbolItemBehavior : LayerItemBehaviour
{
}


/// <summary>
/// CollectionDataContract makes a data-contract serializer write this type as a plain list of T
/// rather than as an object with fields.
/// </summary>
[CollectionDataContract]
public class LayerItemList<T> : List<T>    
{
    public LayerItemList()
    {
    }
}
public class ShapeList : LayerItemList<Shape>
{
    public ShapeList()
    {
    }
}


[Serializable]
public class ClickBehaviour
{
    private string _RedirectAddress;
    /// <summary>
    /// Nullable, so a click can leave the zoom unset; this stays null until assigned.
    /// </summary>
    private int? _ZoomToLevel;

    public string RedirectAddress
    {
        get
        {
            return this._RedirectAddress;
        }
        set
        {
            this._RedirectAddress = value;
        }
    }
    public int? ZoomToLevel
    {
        get
        {
            return this._ZoomToLevel;
        }
        set
        {
            this._ZoomToLevel = value;
        }
    }
}


[Serializable]
public class LayerList : List<Layer>
{
    public LayerList()
    {
    }
}


/// <summary>
/// Under [DataContract], a data-contract serializer writes only members marked [DataMember], so
/// every setting here is marked.
/// </summary>
[DataContract, Serializable]
public class SilverlightMapProperties
{
    private bool _ShowVirtualEarthMap;
    private bool _ShowNavigationControls;
    private string _Width;
    private string _Height;
    private Mode _BackgroundMode;
    private double _ZoomLevel;
    private GeoPoint _Center;
    private bool _MouseWhellZoom;
    private bool _CopyrightVisible;
    private bool _LogoVisible;
    private bool _ScaleVisible;
    private string _BingMapKeY;
    private List<Layer> layers = null;
    /// <summary>
    /// These defaults apply only to objects built with new. A data-contract serializer does not run
    /// constructors when it deserializes. Members left out here keep their type defaults:
    /// ShowVirtualEarthMap is false, BackgroundMode is Road (the zero member), and BingMapKeY is
    /// null.
    /// </summary>
    public SilverlightMapProperties()
    {
        this.ZoomLevel = 4.0;
        this.ShowNavigationControls = true;
        this.MouseWhellZoom = true;
        this.CopyrightVisible = true;
        this.LogoVisible = true;
        this.ScaleVisible = true;
        // Width and Height are strings, so they can carry units such as percentages rather than
        // bare pixel counts.
        this.Width = "100%";
        this.Height = "100%";
        this.Center = new GeoPoint();
    }

    [DataMember]
    public bool ShowVirtualEarthMap
    {
        get
        {
            return this._ShowVirtualEarthMap;
        }
        set
        {
            this._ShowVirtualEarthMap = value;
        }
    }
    [DataMember]
    public bool ShowNavigationControls
    {
        get
        {
            return this._ShowNavigationControls;
        }
        set
        {
            this._ShowNavigationControls = value;
        }
    }
    [DataMember]
    public string Width
    {
        get
        {
            return this._Width;
        }
        set
        {
            this._Width = value;
        }
    }
    [DataMember]
    public string Height
    {
        get
        {
            return this._Height;
        }
        set
        {
            this._Height = value;
        }
    }
    [DataMember]
    public Mode BackgroundMode
    {
        get
        {
            return this._BackgroundMode;
        }
        set
        {
            this._BackgroundMode = value;
        }
    }
    [DataMember]
    public double ZoomLevel
    {
        get
        {
            return this._ZoomLevel;
        }
        set
        {
            this._ZoomLevel = value;
        }
    }
    [DataMember]
    public List<Layer> Layers
    {
        get
        {
            // Created on first read, like the click handlers. Serializing therefore writes an
            // empty list rather than null unless a setter stored null.
            if (this.layers == null)
                this.layers = new List<Layer>();
            return this.layers;
        }
        set
        {
            this.layers = value;
        }
    }
    [DataMember]
    public GeoPoint Center
    {
        get
        {
            return this._Center;
        }
        set
        {
            this._Center = value;
        }
    }
    [DataMember]
    public bool MouseWhellZoom
    {
        get
        {
            return this._MouseWhellZoom;
        }
        set
        {
            this._MouseWhellZoom = value;
        }
    }
    [DataMember]
    public bool CopyrightVisible
    {
        get
        {
            return this._CopyrightVisible;
        }
        set
        {
            this._CopyrightVisible = value;
        }
    }
    
    [DataMember]
    public bool LogoVisible
    {
        get
        {
            return this._LogoVisible;
        }
        set
        {
            this._LogoVisible = value;
        }
    }
    [DataMember]
    public bool ScaleVisible
    {
        get
        {
            return this._ScaleVisible;
        }
        set
        {
            this._ScaleVisible = value;
        }
    }
    [DataMember]
    public string BingMapKeY
    {
        get
        {
            return this._BingMapKeY;
        }
        set
        {
            this._BingMapKeY = value;
        }
    }
}
[Serializable]
public class GeoPoint
{
    private double _Lat;
    private double _Long;

    /// <summary>
    /// Values are stored as given. No range check limits latitude or longitude.
    /// </summary>
    public GeoPoint(double Lat, double Long)
    {
        this.Lat = Lat;
        this.Long = Long;
    }

    /// <summary>
    /// The parameterless constructor yields the point (0.0, 0.0), which is also the default map
    /// center.
    /// </summary>
    public GeoPoint()
    {
        this.Lat = 0.0;
        this.Long = 0.0;
    }
    public double Lat
    {
        get
        {
            return this._Lat;
        }
        set
        {
            this._Lat = value;
        }
    }
    public double Long
    {
        get
        {
            return this._Long;
        }
        set
        {
            this._Long = value;
        }
    }
}


/// <summary>
/// An attribute with no members. Applying it records only a marker on the type and changes no
/// serialization behaviour by itself.
/// </summary>
public class Serializable : System.Attribute
{
    public Serializable()
    {
}
}


/// <summary>
/// The result bundles one request id with shapes, symbols and map properties. Each of the three
/// collections or objects is created on first read, so an empty result still yields usable empty
/// lists and default map settings.
/// </summary>
public class MapDataResult
{
    private System.Guid _RequestID;
    private ShapeList shapes = null;
    private SymbolList symbols = null;
    private SilverlightMapProperties mapProperties = null;

    public MapDataResult()
    {
    }

    public System.Guid RequestID
    {
        get
        {
            return this._RequestID;
        }
        set
        {
            this._RequestID = value;
        }
    }
    /// <summary>
    /// Returns a ShapeList, whose LayerItemList base carries CollectionDataContract, so it
    /// serializes as a list of Shape.
    /// </summary>
    public ShapeList Shapes
    {
        get
        {
            if (this.shapes == null)
                this.shapes = new ShapeList();
            return this.shapes;
        }
        set
        {
            this.shapes = value;
        }
    }
    public SymbolList Symbols
    {
        get
        {
            if (this.symbols == null)
                this.symbols = new SymbolList();
            return this.symbols;
        }
        set
        {
            this.symbols = value;
        }
    }
    public SilverlightMapProperties MapProperties
    {
        get
        {
            // A new SilverlightMapProperties brings the constructor defaults: zoom 4.0, controls
            // visible, and 100% width and height.
            if (this.mapProperties == null)
                this.mapProperties = new SilverlightMapProperties();
            return this.mapProperties;
        }
        set
        {
            this.mapProperties = value;
        }
    }
}


[CollectionDataContract]
public class SymbolList : LayerItemList<Symbol>
{
    public SymbolList()
    {
    }
}


[Serializable]
public enum ColoringMode
{
    Solid,
    Gradient
}

public enum GeometryType
{
    Point,
    LineString,
    Polygon,
    GeometryCollection,
    MultiPoint,
    MultiLineString,
    MultiPolygon,
    Unknown
}

[Serializable]
public enum LayerInfo
{
    All,
    None,
    Custom
}


/// <summary>
/// Road is the zero member, so it is the background mode whenever none has been set.
/// </summary>
[Serializable]
public enum Mode
{
    Road,
    Aerial,
    AerialWithLabels,
    MercatorMode
}

[Serializable]
public enum SymbolType
{
    Anchor, Checked, Cross, DownArrow, ExclamationMark, Factory, HappyFace, House,
    LeftArrow, Minus, Plane, Plus, QuestionMark, RightArrow, SadFace, ThumbDown,
    ThumbUp, Train, UpArrow, None
}


/// <summary>
/// The members run from None to Max. None is zero, so it is the level of any behaviour whose
/// transparency was never assigned.
/// </summary>
[Serializable]
public enum TransparencyLevel
{
    None,
    MidiumMinus,
    Middle,
    MidiumPlus,
    Max
  
}
}
