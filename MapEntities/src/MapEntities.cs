/*
 * Map content entities for data-contract serialization: an abstract item base with visibility,
 * view layer, custom layer, text and tooltip, plus two concrete kinds, point symbols placed at a
 * GeoPoint and shapes built from segments of GeoPoints. Each concrete kind owns a behaviour
 * object, and shapes also carry a background color and transparency level. Layer is a separate
 * binary-serializable record of visibility, name, zoom range and opacity. Lists and behaviour
 * objects are created on first read, so their getters never return null.
 */
namespace MapEntities {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    [DataContract]
    public abstract class LayerItem {
        bool _visible;
        LayerInfo _viewLayer;
        string _customLayer;
        string _text;
        string _tooltip;

        [DataMember]
        public bool Visible {
            get {
                return _visible;
            }
            set {
                _visible = value;
            }
        }
        [DataMember]
        public LayerInfo ViewLayer {
            get {
                return _viewLayer;
            }
            set {
                _viewLayer = value;
            }
        }
        [DataMember]
        public string CustomLayer {
            get {
                return _customLayer;
            }
            set {
                _customLayer = value;
            }
        }
        [DataMember]
        public string Text {
            get {
                return _text;
            }
            set {
                _text = value;
            }
        }
        [DataMember]
        public string Tooltip {
            get {
                return _tooltip;
            }
            set {
                _tooltip = value;
            }
        }
    }

    [DataContract]
    public class Symbol : LayerItem {
        SymbolType _symbolTypeName;
        GeoPoint _location;
        [DataMember]
        public SymbolType SymbolTypeName {
            get {
                return _symbolTypeName;
            }
            set {
                _symbolTypeName = value;
            }
        }
        [DataMember]
        public GeoPoint Location {
            get {
                return _location;
            }
            set {
                _location = value;
            }
        }
        /// <summary>
        /// Created lazily in the getter rather than only by this initializer, because a
        /// data-contract deserializer builds objects without running field initializers or
        /// constructors.
        /// </summary>
        SymbolItemBehavior behavior = null;
        [DataMember]
        public virtual SymbolItemBehavior Behaviour {
            get {
                if (behavior == null)
                    behavior = new SymbolItemBehavior();
                return behavior;
            }
            set {
                behavior = value;
            }
        }
    }

    [DataContract]
    public class Shape : LayerItem {
        List<ShapeSegment> segments;
        string _backgroundColor;
        TransparencyLevel _transparency;

        [DataMember]
        public List<ShapeSegment> Segments {
            get {
                // Starts with capacity 1 on first read, so code can call Segments.Add on a new or
                // deserialized shape without a null check.
                if (segments == null)
                    segments = new List<ShapeSegment>(1);
                return segments;
            }
            set {
                segments = value;
            }
        }
        [DataMember]
        public string BackgroundColor {
            get {
                return _backgroundColor;
            }
            set {
                _backgroundColor = value;
            }
        }
        [DataMember]
        public TransparencyLevel Transparency {
            get {
                return _transparency;
            }
            set {
                _transparency = value;
            }
        }
        ShapeItemBehavior behavior = null;
        [DataMember]
        public virtual ShapeItemBehavior Behaviour {
            get {
                if (behavior == null)
                    behavior = new ShapeItemBehavior();
                return behavior;
            }
            set {
                behavior = value;
            }
        }
    }
    /// <summary>
    /// Not marked as a data contract; its Points list is created lazily on first read in the same
    /// way as Shape.Segments.
    /// </summary>
    public class ShapeSegment {
        List<GeoPoint> points;
        GeometryType _type;
        public List<GeoPoint> Points {
            get {
                if (points == null)
                    points = new List<GeoPoint>(1);
                return points;
            }
            set {
                points = value;
            }
        }
        public GeometryType Type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }
    }
    [System.Serializable]
    public class Layer {
        bool _visible;
        string _name;
        int _startZoomLevel;
        int _endZoomLevel;
        /// <summary>
        /// A new layer starts fully opaque at 1 rather than the default 0.
        /// </summary>
        double _opacity = 1;

        public bool Visible {
            get {
                return _visible;
            }
            set {
                _visible = value;
            }
        }
        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }
        public int StartZoomLevel {
            get {
                return _startZoomLevel;
            }
            set {
                _startZoomLevel = value;
            }
        }
        public int EndZoomLevel {
            get {
                return _endZoomLevel;
            }
            set {
                _endZoomLevel = value;
            }
        }
        public double Opacity {
            get {
                return _opacity;
            }
            set {
                _opacity = value;
            }
        }
    }
}
