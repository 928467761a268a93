namespace Uno.Compiler
{
    /// <summary>
    /// Marks a class the UX compiler generated.
    /// </summary>
    public class UxGeneratedAttribute : System.Attribute
    {
    }
}
