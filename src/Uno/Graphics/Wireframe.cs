using OpenTK.Graphics.OpenGL;

namespace Uno.Graphics
{
    /// <summary>
    /// Draws polygons as their outlines between Enable and Disable.
    /// </summary>
    public static class Wireframe
    {
        public static void Enable() { GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line); }
        public static void Disable() { GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill); }
    }
}
