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
}
