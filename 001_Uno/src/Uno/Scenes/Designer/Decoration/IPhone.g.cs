namespace Uno.Scenes.Designer.Decoration
{
    [HideAttribute]
    public class IPhone
    {
        Uno.Graphics.IndexBuffer Draw_VertexData_90540c_4_5_2;
        Uno.Graphics.VertexBuffer Draw_VertexData_90540c_4_5_3;
        OpenGL.DrawCall _draw_90540c;
        public void Draw()
        {
            _draw_90540c.Use();
            _draw_90540c.BlendEnabled = true;
            _draw_90540c.BlendSrcRgb = (global::Uno.Graphics.Blend)2;
            _draw_90540c.BlendSrcAlpha = (global::Uno.Graphics.Blend)2;
            _draw_90540c.BlendDstRgb = (global::Uno.Graphics.Blend)3;
            _draw_90540c.BlendDstAlpha = (global::Uno.Graphics.Blend)3;
            _draw_90540c.Attrib(_draw_90540c.Program.AttributeAndUniformLocations[0], (global::Uno.Graphics.VertexAttributeType)2, Draw_VertexData_90540c_4_5_3, 8, 0);
            _draw_90540c.Draw(6, (global::Uno.Graphics.IndexType)2, Draw_VertexData_90540c_4_5_2);
        }
        void init_DrawCalls()
        {
            Draw_VertexData_90540c_4_5_2 = new Uno.Graphics.IndexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]
            {
                0,
                1,
                2,
                2,
                3,
                0
            }), (global::Uno.Graphics.Usage)0);
            Draw_VertexData_90540c_4_5_3 = new Uno.Graphics.VertexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new global::Uno.Float2[]
            {
                new global::Uno.Float2(0.0f, 0.0f),
                new global::Uno.Float2(1.0f, 0.0f),
                new global::Uno.Float2(1.0f, 1.0f),
                new global::Uno.Float2(0.0f, 1.0f)
            }), (global::Uno.Graphics.Usage)0);
            _draw_90540c = new global::OpenGL.DrawCall((global::OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(149));
        }
        public IPhone()
        {
            var __this = this;
            __this.init_DrawCalls();
        }
    }
}
