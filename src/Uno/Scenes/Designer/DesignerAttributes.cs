namespace Uno.Scenes.Designer
{
    /// <summary>
    /// No AttributeUsage, so any target is allowed, once per element.
    /// </summary>
    public class GroupAttribute : System.Attribute
    {
        public string Name;
        public GroupAttribute(string name) => Name = name;
    }

    public class DesignerNameAttribute : System.Attribute
    {
        public string Name;
        public DesignerNameAttribute(string name) => Name = name;
    }

    /// <summary>
    /// The designer hides what carries it. Any target, accessors included.
    /// </summary>
    public class HideAttribute : System.Attribute
    {
    }

    /// <summary>
    /// The designer edits the value with a colour picker.
    /// </summary>
    public class ColorAttribute : System.Attribute
    {
    }

    public class RangeAttribute : System.Attribute
    {
        public float Min, Max;
        public RangeAttribute(float min, float max)
        {
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// The designer's step size for the value.
    /// </summary>
    public class IntervalAttribute : System.Attribute
    {
        public float Interval;
        public IntervalAttribute(float interval) => Interval = interval;
    }

    /// <summary>
    /// The class is updated once a frame by the scene.
    /// </summary>
    public class UpdateAttribute : System.Attribute
    {
    }

    /// <summary>
    /// The component belongs on the named class.
    /// </summary>
    public class ComponentOfAttribute : System.Attribute
    {
        public string TypeName;
        public ComponentOfAttribute(string typeName) => TypeName = typeName;
    }

    /// <summary>
    /// The class creates an object of the named type into the named property.
    /// </summary>
    public class SpawnsAttribute : System.Attribute
    {
        public string TypeName, PropertyName;
        public SpawnsAttribute(string typeName, string propertyName)
        {
            TypeName = typeName;
            PropertyName = propertyName;
        }
    }

    /// <summary>
    /// The static field is an extension property.
    /// </summary>
    public class ExtensionAttribute : System.Attribute
    {
    }
}
