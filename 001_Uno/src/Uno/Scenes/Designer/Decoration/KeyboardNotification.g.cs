using Uno;

namespace Uno.Scenes.Designer.Decoration
{
    [HideAttribute]
    public class KeyboardNotification
    {
        private double hit = -10;
        public void Flash()
        {
            hit = Uno.Application.FrameTime;
        }
        Uno.Graphics.IndexBuffer Draw_VertexData_2d292ddb_4_5_2;
        Uno.Graphics.VertexBuffer Draw_VertexData_2d292ddb_4_5_3;
        OpenGL.DrawCall _draw_2d292ddb;
        public void Draw()
        {
            _draw_2d292ddb.Use();
            _draw_2d292ddb.BlendEnabled = true;
            _draw_2d292ddb.BlendSrcRgb = (global::Uno.Graphics.Blend)2;
            _draw_2d292ddb.BlendSrcAlpha = (global::Uno.Graphics.Blend)2;
            _draw_2d292ddb.BlendDstRgb = (global::Uno.Graphics.Blend)3;
            _draw_2d292ddb.BlendDstAlpha = (global::Uno.Graphics.Blend)3;
            _draw_2d292ddb.Uniform(_draw_2d292ddb.Program.AttributeAndUniformLocations[1], (((new global::Uno.Float2(128.0f, 64.0f)) / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y)) * 2.0f));
            _draw_2d292ddb.Uniform(_draw_2d292ddb.Program.AttributeAndUniformLocations[2], new Float2((new global::Uno.Float2(0.0f, 0.0f) - ((new global::Uno.Float2(128.0f, 64.0f) / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y)) * 2.0f * 0.5f)).X, (new global::Uno.Float2(0.0f, 0.0f) - ((new global::Uno.Float2(128.0f, 64.0f) / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y)) * 2.0f * 0.5f)).Y));
            _draw_2d292ddb.Uniform(_draw_2d292ddb.Program.AttributeAndUniformLocations[3], new global::Uno.Float4(2.0f / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y).X, 2.0f / new global::Uno.Float2(Uno.Application.RenderTarget.Size.X, (float)Uno.Application.RenderTarget.Size.Y).Y, 0.0f, 0.0f));
            _draw_2d292ddb.Uniform(_draw_2d292ddb.Program.AttributeAndUniformLocations[4], (float)Math.Min(1.0, Math.Max(0.0, 1.2 - (2 * (Uno.Application.FrameTime - hit)))));
            _draw_2d292ddb.Attrib(_draw_2d292ddb.Program.AttributeAndUniformLocations[0], (global::Uno.Graphics.VertexAttributeType)2, Draw_VertexData_2d292ddb_4_5_3, 8, 0);
            _draw_2d292ddb.Draw(6, (global::Uno.Graphics.IndexType)2, Draw_VertexData_2d292ddb_4_5_2);
        }
        void init_DrawCalls()
        {
            Draw_VertexData_2d292ddb_4_5_2 = new Uno.Graphics.IndexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]
            {
                0,
                1,
                2,
                2,
                3,
                0
            }), (global::Uno.Graphics.Usage)0);
            Draw_VertexData_2d292ddb_4_5_3 = new Uno.Graphics.VertexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new global::Uno.Float2[]
            {
                new global::Uno.Float2(0.0f, 0.0f),
                new global::Uno.Float2(1.0f, 0.0f),
                new global::Uno.Float2(1.0f, 1.0f),
                new global::Uno.Float2(0.0f, 1.0f)
            }), (global::Uno.Graphics.Usage)0);
            _draw_2d292ddb = new global::OpenGL.DrawCall((global::OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(150));
        }
        public KeyboardNotification()
        {
            var __this = this;
            __this.init_DrawCalls();
        }
    }
}
