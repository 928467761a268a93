/*
 * Draws stacked overlay layers in a fixed order: a black fade, one of four images with optional
 * flicker, a white fade, and a multiplying vignette. Public properties set each layer's strength.
 * Draw reads them each time and skips a fade or image layer whose value is at or below 0.01, and
 * skips the vignette when its flag is off. The constructor loads the textures, sets Alpha to 1 and
 * builds one quad per layer plus three draw calls. The black and white layers share the fade call.
 */
using Uno;
using Uno.Content;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Platform;
using OpenGL;
namespace MiveLix
{
    public class TextStuff:Node
    {
        /// <summary>
        /// The four image textures loaded in the constructor; Index selects which one Draw samples.
        /// </summary>
        Texture2D[] textures;
        float index;
        public float Index
        {
            get { return index; }
            // Clamped to 0..textures.Length-1, so with four textures any value lands in 0..3; for
            // example, 5.7 becomes 3.
            set { index = Math.Clamp(value, 0.0f, textures.Length - 1); }
        }
        /// <summary>
        /// Multiplied over everything drawn before it when Vignette is true.
        /// </summary>
        Texture2D vignette;
        float _Alpha;
        public float Alpha
        {
            get { return _Alpha; }
            set { _Alpha = value; }
        }
        /// <summary>
        /// Amplitude of the flicker subtracted from Alpha; 0 gives a steady image.
        /// </summary>
        float _Flicker;
        public float Flicker
        {
            get { return _Flicker; }
            set { _Flicker = value; }
        }
        bool _Vignette;
        public bool Vignette
        {
            get { return _Vignette; }
            set { _Vignette = value; }
        }
        /// <summary>
        /// Opacity of the black layer, which is drawn first and so lies under the image.
        /// </summary>
        float _Black;
        public float Black
        {
            get { return _Black; }
            set { _Black = value; }
        }
        /// <summary>
        /// Opacity of the white layer, which is drawn after the image and washes over it.
        /// </summary>
        float _White;
        public float White
        {
            get { return _White; }
            set { _White = value; }
        }
        void init_DrawCalls()
        {
            // Each layer gets its own unit quad: four corners from (0,0) to (1,1), plus six
            // indices forming triangles 0-1-2 and 2-3-0. The quads are read with an 8-byte stride,
            // two floats per vertex.
            _blackIndices = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            _blackVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new Float2[]{new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            _imageIndices = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            _imageVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new Float2[]{new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            _whiteIndices = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            _whiteVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new Float2[]{new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            _vignetteIndices = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            _vignetteVertices = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new Float2[]{new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            // The fade program serves both the black and white layers; only the colour uniform and
            // buffers differ.
            _fadeDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(217)));
            _imageDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(218)));
            _vignetteDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(219)));
        }
        global::Uno.Graphics.IndexBuffer _blackIndices;
        global::Uno.Graphics.VertexBuffer _blackVertices;
        global::Uno.Graphics.IndexBuffer _imageIndices;
        global::Uno.Graphics.VertexBuffer _imageVertices;
        global::Uno.Graphics.IndexBuffer _whiteIndices;
        global::Uno.Graphics.VertexBuffer _whiteVertices;
        global::Uno.Graphics.IndexBuffer _vignetteIndices;
        global::Uno.Graphics.VertexBuffer _vignetteVertices;
        global::OpenGL.DrawCall _fadeDraw;
        global::OpenGL.DrawCall _imageDraw;
        global::OpenGL.DrawCall _vignetteDraw;
        public override void Draw(DrawContext c)
        {
            // Values at or below 0.01 skip the layer instead of drawing a quad that would barely
            // change the picture.
            if ((Black > 0.01f))
            {
                _fadeDraw.Use();
                _fadeDraw.BlendEnabled = true;
                _fadeDraw.BlendSrcRgb = Uno.Graphics.Blend.SrcAlpha;
                // Alpha blending gives src*alpha + dst*(1-alpha); with Black at 0.5, the colour
                // underneath is halved toward black.
                _fadeDraw.BlendDstRgb = Uno.Graphics.Blend.OneMinusSrcAlpha;
                _fadeDraw.DepthTestEnabled = false;
                _fadeDraw.Uniform(_fadeDraw.Program.AttributeAndUniformLocations[1], (new Float4(0.0f, 0.0f, 0.0f, Black)));
                _fadeDraw.Attrib(_fadeDraw.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, _blackVertices, 8, 0);
                _fadeDraw.Draw(6, Uno.Graphics.IndexType.UShort, _blackIndices);
            }

            if ((Alpha > 0.01))
            {
                _imageDraw.Use();
                _imageDraw.BlendEnabled = true;
                _imageDraw.DepthTestEnabled = false;
                // The sine-cosine product lies in -1..1, so its absolute value times Flicker
                // subtracts between 0 and Flicker from Alpha. The two frequencies make the dip
                // vary from frame to frame. For example, Alpha 1 with Flicker 0.3 yields values
                // between 0.7 and 1.
                _imageDraw.Uniform(_imageDraw.Program.AttributeAndUniformLocations[1], (Alpha - Math.Abs(Math.Sin((float)Application.FrameTime * 35.3f) * Math.Cos((float)Application.FrameTime * 24.3f) * Flicker)));
                // The cast truncates the clamped float, so an index of 2.9 shows texture 2.
                _imageDraw.Sampler(_imageDraw.Program.AttributeAndUniformLocations[2], textures[(int)index]);
                _imageDraw.Attrib(_imageDraw.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, _imageVertices, 8, 0);
                _imageDraw.Draw(6, Uno.Graphics.IndexType.UShort, _imageIndices);
            }

            if ((White > 0.01f))
            {
                // Same fade program and settings as the black layer, but with a white colour, and
                // drawn after the image so it fades the image toward white.
                _fadeDraw.Use();
                _fadeDraw.BlendEnabled = true;
                _fadeDraw.BlendSrcRgb = Uno.Graphics.Blend.SrcAlpha;
                _fadeDraw.BlendDstRgb = Uno.Graphics.Blend.OneMinusSrcAlpha;
                _fadeDraw.DepthTestEnabled = false;
                _fadeDraw.Uniform(_fadeDraw.Program.AttributeAndUniformLocations[1], (new Float4(1.0f, 1.0f, 1.0f, White)));
                _fadeDraw.Attrib(_fadeDraw.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, _whiteVertices, 8, 0);
                _fadeDraw.Draw(6, Uno.Graphics.IndexType.UShort, _whiteIndices);
            }

            if (Vignette)
            {
                _vignetteDraw.Use();
                _vignetteDraw.BlendEnabled = true;
                _vignetteDraw.BlendSrcRgb = Uno.Graphics.Blend.Zero;
                // Zero and SrcColor blending give dst*srcColour. Vignette texels of 1 leave pixels
                // unchanged and darker texels darken them, and because this layer is drawn last it
                // darkens every layer beneath it.
                _vignetteDraw.BlendDstRgb = Uno.Graphics.Blend.SrcColor;
                _vignetteDraw.DepthTestEnabled = false;
                _vignetteDraw.Sampler(_vignetteDraw.Program.AttributeAndUniformLocations[1], vignette);
                _vignetteDraw.Attrib(_vignetteDraw.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, _vignetteVertices, 8, 0);
                _vignetteDraw.Draw(6, Uno.Graphics.IndexType.UShort, _vignetteIndices);
            }
        }
        public TextStuff()
        {
            textures = new Texture2D[]{((Texture2D)(AppBundleRegistry.Get(1))), ((Texture2D)(AppBundleRegistry.Get(2))), ((Texture2D)(AppBundleRegistry.Get(3))), ((Texture2D)(AppBundleRegistry.Get(4)))} ;
            vignette = ((Texture2D)(AppBundleRegistry.Get(0)));
            // Alpha starts at 1 so the image shows by default; Black, White and Flicker start at
            // 0, and Vignette starts off.
            Alpha = 1.0f;
            init_DrawCalls();
        }
    }
}
