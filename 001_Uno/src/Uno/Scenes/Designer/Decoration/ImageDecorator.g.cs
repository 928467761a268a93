namespace Uno.Scenes.Designer.Decoration
{
    [HideAttribute]
    public class ImageDecorator
    {
        Uno.Graphics.Texture2D _texture;
        string _image;
        public string Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                _texture = null;
                if (value != null)
                    global::Uno.Platform.AppBundle.Load(value, (Uno.Graphics.Texture2D texture) => setTexture(value, texture));
            }
        }
        void setTexture(string filename, Uno.Graphics.Texture2D texture)
        {
            _texture = texture;
        }
        Uno.Graphics.IndexBuffer Draw_VertexData_5baff87a_4_5_2;
        Uno.Graphics.VertexBuffer Draw_VertexData_5baff87a_4_5_3;
        Uno.Graphics.IndexBuffer Draw_VertexData_fe576d15_4_5_2;
        Uno.Graphics.VertexBuffer Draw_VertexData_fe576d15_4_5_3;
        OpenGL.DrawCall _draw_5baff87a;
        OpenGL.DrawCall _draw_fe576d15;
        public void Draw()
        {
            Uno.Graphics.Texture2D texture = _texture;
            if (texture == null)
            {
                _draw_5baff87a.Use();
                _draw_5baff87a.BlendEnabled = true;
                _draw_5baff87a.BlendSrcRgb = (global::Uno.Graphics.Blend)2;
                _draw_5baff87a.BlendSrcAlpha = (global::Uno.Graphics.Blend)2;
                _draw_5baff87a.BlendDstRgb = (global::Uno.Graphics.Blend)3;
                _draw_5baff87a.BlendDstAlpha = (global::Uno.Graphics.Blend)3;
                _draw_5baff87a.Attrib(_draw_5baff87a.Program.AttributeAndUniformLocations[0], (global::Uno.Graphics.VertexAttributeType)2, Draw_VertexData_5baff87a_4_5_3, 8, 0);
                _draw_5baff87a.Draw(6, (global::Uno.Graphics.IndexType)2, Draw_VertexData_5baff87a_4_5_2);
            }
            else
            {
                _draw_fe576d15.Use();
                _draw_fe576d15.BlendEnabled = true;
                _draw_fe576d15.BlendSrcRgb = (global::Uno.Graphics.Blend)2;
                _draw_fe576d15.BlendSrcAlpha = (global::Uno.Graphics.Blend)2;
                _draw_fe576d15.BlendDstRgb = (global::Uno.Graphics.Blend)3;
                _draw_fe576d15.BlendDstAlpha = (global::Uno.Graphics.Blend)3;
                _draw_fe576d15.Sampler(_draw_fe576d15.Program.AttributeAndUniformLocations[1], texture);
                _draw_fe576d15.Attrib(_draw_fe576d15.Program.AttributeAndUniformLocations[0], (global::Uno.Graphics.VertexAttributeType)2, Draw_VertexData_fe576d15_4_5_3, 8, 0);
                _draw_fe576d15.Draw(6, (global::Uno.Graphics.IndexType)2, Draw_VertexData_fe576d15_4_5_2);
            }
        }
        void init_DrawCalls()
        {
            var vertexData = new global::Uno.Float2[]
            {
                new global::Uno.Float2(0.0f, 0.0f),
                new global::Uno.Float2(1.0f, 0.0f),
                new global::Uno.Float2(1.0f, 1.0f),
                new global::Uno.Float2(0.0f, 1.0f)
            };
            var indexData = new ushort[]
            {
                0,
                1,
                2,
                2,
                3,
                0
            };
            Draw_VertexData_5baff87a_4_5_2 = new Uno.Graphics.IndexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(indexData), (global::Uno.Graphics.Usage)0);
            Draw_VertexData_5baff87a_4_5_3 = new Uno.Graphics.VertexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(vertexData), (global::Uno.Graphics.Usage)0);
            Draw_VertexData_fe576d15_4_5_2 = new Uno.Graphics.IndexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(indexData), (global::Uno.Graphics.Usage)0);
            Draw_VertexData_fe576d15_4_5_3 = new Uno.Graphics.VertexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(vertexData), (global::Uno.Graphics.Usage)0);
            _draw_5baff87a = new global::OpenGL.DrawCall((global::OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(147));
            _draw_fe576d15 = new global::OpenGL.DrawCall((global::OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(148));
        }
        public ImageDecorator()
        {
            var __this = this;
            __this.init_DrawCalls();
        }
    }
}
