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
        Uno.Graphics.IndexBuffer _blankIndices;
        Uno.Graphics.VertexBuffer _blankVertices;
        Uno.Graphics.IndexBuffer _imageIndices;
        Uno.Graphics.VertexBuffer _imageVertices;
        OpenGL.DrawCall _blankDraw;
        OpenGL.DrawCall _imageDraw;
        public void Draw()
        {
            Uno.Graphics.Texture2D texture = _texture;
            if (texture == null)
            {
                _blankDraw.Use();
                _blankDraw.BlendEnabled = true;
                _blankDraw.BlendSrcRgb = global::Uno.Graphics.Blend.SrcAlpha;
                _blankDraw.BlendSrcAlpha = global::Uno.Graphics.Blend.SrcAlpha;
                _blankDraw.BlendDstRgb = global::Uno.Graphics.Blend.OneMinusSrcAlpha;
                _blankDraw.BlendDstAlpha = global::Uno.Graphics.Blend.OneMinusSrcAlpha;
                _blankDraw.Attrib(_blankDraw.Program.AttributeAndUniformLocations[0], global::Uno.Graphics.VertexAttributeType.Float2, _blankVertices, 8, 0);
                _blankDraw.Draw(6, global::Uno.Graphics.IndexType.UShort, _blankIndices);
            }
            else
            {
                _imageDraw.Use();
                _imageDraw.BlendEnabled = true;
                _imageDraw.BlendSrcRgb = global::Uno.Graphics.Blend.SrcAlpha;
                _imageDraw.BlendSrcAlpha = global::Uno.Graphics.Blend.SrcAlpha;
                _imageDraw.BlendDstRgb = global::Uno.Graphics.Blend.OneMinusSrcAlpha;
                _imageDraw.BlendDstAlpha = global::Uno.Graphics.Blend.OneMinusSrcAlpha;
                _imageDraw.Sampler(_imageDraw.Program.AttributeAndUniformLocations[1], texture);
                _imageDraw.Attrib(_imageDraw.Program.AttributeAndUniformLocations[0], global::Uno.Graphics.VertexAttributeType.Float2, _imageVertices, 8, 0);
                _imageDraw.Draw(6, global::Uno.Graphics.IndexType.UShort, _imageIndices);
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
            _blankIndices = new Uno.Graphics.IndexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(indexData), global::Uno.Graphics.Usage.None);
            _blankVertices = new Uno.Graphics.VertexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(vertexData), global::Uno.Graphics.Usage.None);
            _imageIndices = new Uno.Graphics.IndexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(indexData), global::Uno.Graphics.Usage.None);
            _imageVertices = new Uno.Graphics.VertexBuffer(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(vertexData), global::Uno.Graphics.Usage.None);
            _blankDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(147));
            _imageDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)global::Uno.Platform.AppBundleRegistry.Get(148));
        }
        public ImageDecorator()
        {
            init_DrawCalls();
        }
    }
}
