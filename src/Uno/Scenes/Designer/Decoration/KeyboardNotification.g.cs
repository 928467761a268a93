using Uno;

namespace Uno.Scenes.Designer.Decoration
{
    [HideAttribute]
    public class KeyboardNotification
    {
        private double flashTime = -10;
        public void Flash()
        {
            flashTime = Uno.Application.FrameTime;
        }
        Uno.Graphics.IndexBuffer _indices;
        Uno.Graphics.VertexBuffer _vertices;
        OpenGL.DrawCall _draw;
        public void Draw()
        {
            _draw.Use();
            _draw.BlendEnabled = true;
            _draw.BlendSrcRgb = global::Uno.Graphics.Blend.SrcAlpha;
            _draw.BlendSrcAlpha = global::Uno.Graphics.Blend.SrcAlpha;
            _draw.BlendDstRgb = global::Uno.Graphics.Blend.OneMinusSrcAlpha;
            _draw.BlendDstAlpha = global::Uno.Graphics.Blend.OneMinusSrcAlpha;
            _draw.Uniform(_draw.Program.AttributeAndUniformLocations[1], (((new global::Uno.Float2(128.0f, 64.0f)) / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y)) * 2.0f));
            _draw.Uniform(_draw.Program.AttributeAndUniformLocations[2], new Float2((new global::Uno.Float2(0.0f, 0.0f) - ((new global::Uno.Float2(128.0f, 64.0f) / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y)) * 2.0f * 0.5f)).X, (new global::Uno.Float2(0.0f, 0.0f) - ((new global::Uno.Float2(128.0f, 64.0f) / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y)) * 2.0f * 0.5f)).Y));
            _draw.Uniform(_draw.Program.AttributeAndUniformLocations[3], new global::Uno.Float4(2.0f / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y).X, 2.0f / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y).Y, 0.0f, 0.0f));
            _draw.Uniform(_draw.Program.AttributeAndUniformLocations[4], (float)Math.Min(1.0, Math.Max(0.0, 1.2 - (2 * (Uno.Application.FrameTime - flashTime)))));
            _draw.Attrib(_draw.Program.AttributeAndUniformLocations[0], global::Uno.Graphics.VertexAttributeType.Float2, _vertices, 8, 0);
            _draw.Draw(6, global::Uno.Graphics.IndexType.UShort, _indices);
        }
        void init_DrawCalls()
        {
            _indices = new Uno.Graphics.IndexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]
            {
                0,
                1,
                2,
                2,
                3,
                0
            }), global::Uno.Graphics.Usage.None);
            _vertices = new Uno.Graphics.VertexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new global::Uno.Float2[]
            {
                new global::Uno.Float2(0.0f, 0.0f),
                new global::Uno.Float2(1.0f, 0.0f),
                new global::Uno.Float2(1.0f, 1.0f),
                new global::Uno.Float2(0.0f, 1.0f)
            }), global::Uno.Graphics.Usage.None);
            _draw = new global::OpenGL.DrawCall((global::OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(150));
        }
        public KeyboardNotification()
        {
            init_DrawCalls();
        }
    }
}
