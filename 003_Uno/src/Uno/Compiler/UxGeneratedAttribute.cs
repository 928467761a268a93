namespace Uno.Compiler
{
    /// <summary>
    /// Marks a class the UX compiler generated (the scene's .ux.cs half).
    /// </summary>
    public class UxGeneratedAttribute : System.Attribute
    {
    }
}
