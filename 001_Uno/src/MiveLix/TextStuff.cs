using Uno;
using Uno.Content;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Platform;
using OpenGL;
using float2 = Uno.Float2;
using float4 = Uno.Float4;
namespace MiveLix
{
    /// <summary>
    /// Full-screen overlay stack: black fade, a chosen image with flicker, white fade and an
    /// optional multiplying vignette.
    /// </summary>
    public class TextStuff:Node
    {
        Texture2D[] textures;
        float index;
        public float Index
        {
            get { return index; }
            // Keeps Index a valid slot for Draw's texture lookup; with four textures it clamps to
            // 0..3. Textures must be set before this is assigned.
            set { index = Math.Clamp(value, 0.0f, (float)(textures.Length - 1)); }
        }
        Texture2D vignette;
        float _Alpha;
        public float Alpha
        {
            get { return _Alpha; }
            set { _Alpha = value; }
        }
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
        float _Black;
        public float Black
        {
            get { return _Black; }
            set { _Black = value; }
        }
        float _White;
        public float White
        {
            get { return _White; }
            set { _White = value; }
        }
        void init_DrawCalls()
        {
            // Each pass gets its own unit quad of four corners and two triangles; the index list
            // 0,1,2,2,3,0 covers it.
            Draw_VertexData_9014b8dc_6_5_2 = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            Draw_VertexData_9014b8dc_6_5_3 = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new float2[]{new float2(0.0f, 0.0f), new float2(1.0f, 0.0f), new float2(1.0f, 1.0f), new float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            Draw_VertexData_8ff3b8dc_6_5_2 = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            Draw_VertexData_8ff3b8dc_6_5_3 = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new float2[]{new float2(0.0f, 0.0f), new float2(1.0f, 0.0f), new float2(1.0f, 1.0f), new float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            Draw_VertexData_9056b8dc_6_5_2 = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            Draw_VertexData_9056b8dc_6_5_3 = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new float2[]{new float2(0.0f, 0.0f), new float2(1.0f, 0.0f), new float2(1.0f, 1.0f), new float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            Draw_VertexData_9035b8dc_6_5_2 = new Uno.Graphics.IndexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new ushort[]{0, 1, 2, 2, 3, 0}), Uno.Graphics.Usage.Default);
            Draw_VertexData_9035b8dc_6_5_3 = new Uno.Graphics.VertexBuffer(Uno.Compiler.Internal.BufferConverters.ToBuffer(new float2[]{new float2(0.0f, 0.0f), new float2(1.0f, 0.0f), new float2(1.0f, 1.0f), new float2(0.0f, 1.0f)}), Uno.Graphics.Usage.Default);
            _draw_9014b8dc = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(217)));
            _draw_8ff3b8dc = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(218)));
            _draw_9035b8dc = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(219)));
        }
        global::Uno.Graphics.IndexBuffer Draw_VertexData_9014b8dc_6_5_2;
        global::Uno.Graphics.VertexBuffer Draw_VertexData_9014b8dc_6_5_3;
        global::Uno.Graphics.IndexBuffer Draw_VertexData_8ff3b8dc_6_5_2;
        global::Uno.Graphics.VertexBuffer Draw_VertexData_8ff3b8dc_6_5_3;
        global::Uno.Graphics.IndexBuffer Draw_VertexData_9056b8dc_6_5_2;
        global::Uno.Graphics.VertexBuffer Draw_VertexData_9056b8dc_6_5_3;
        global::Uno.Graphics.IndexBuffer Draw_VertexData_9035b8dc_6_5_2;
        global::Uno.Graphics.VertexBuffer Draw_VertexData_9035b8dc_6_5_3;
        global::OpenGL.DrawCall _draw_9014b8dc;
        global::OpenGL.DrawCall _draw_8ff3b8dc;
        global::OpenGL.DrawCall _draw_9035b8dc;
        public override void Draw(DrawContext c)
        {
            var self = this;
            // Overlays below 0.01 are skipped entirely so a faded-out layer costs no draw call.
            if ((self.Black > 0.01f))
            {
                _draw_9014b8dc.Use();
                _draw_9014b8dc.BlendEnabled = true;
                _draw_9014b8dc.BlendSrcRgb = Uno.Graphics.Blend.SrcAlpha;
                _draw_9014b8dc.BlendDstRgb = Uno.Graphics.Blend.OneMinusSrcAlpha;
                _draw_9014b8dc.DepthTestEnabled = false;
                _draw_9014b8dc.Uniform(_draw_9014b8dc.Program.AttributeAndUniformLocations[1], (new float4(0.0f, 0.0f, 0.0f, self.Black)));
                _draw_9014b8dc.Attrib(_draw_9014b8dc.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, Draw_VertexData_9014b8dc_6_5_3, 8, 0);
                _draw_9014b8dc.Draw(6, Uno.Graphics.IndexType.UShort, Draw_VertexData_9014b8dc_6_5_2);
            }

            // Order matters: black fade first, then the image, then white, then the vignette
            // multiplies everything already on screen.
            if ((self.Alpha > 0.01))
            {
                _draw_8ff3b8dc.Use();
                _draw_8ff3b8dc.BlendEnabled = true;
                _draw_8ff3b8dc.DepthTestEnabled = false;
                // The two sines at unrelated rates give an irregular dip; Flicker 0 leaves Alpha
                // unchanged, and Flicker 0.5 can pull Alpha 1 down to 0.5.
                _draw_8ff3b8dc.Uniform(_draw_8ff3b8dc.Program.AttributeAndUniformLocations[1], (self.Alpha - Math.Abs(Math.Sin((float)Application.FrameTime * 35.3f) * Math.Cos((float)Application.FrameTime * 24.3f) * self.Flicker)));
                // Casting truncates, so an Index of 2.9 still shows texture 2.
                _draw_8ff3b8dc.Sampler(_draw_8ff3b8dc.Program.AttributeAndUniformLocations[2], self.textures[(int)self.index]);
                _draw_8ff3b8dc.Attrib(_draw_8ff3b8dc.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, Draw_VertexData_8ff3b8dc_6_5_3, 8, 0);
                _draw_8ff3b8dc.Draw(6, Uno.Graphics.IndexType.UShort, Draw_VertexData_8ff3b8dc_6_5_2);
            }

            if ((self.White > 0.01f))
            {
                // The white fade reuses the black fade's program with a different colour and its
                // own quad buffers.
                _draw_9014b8dc.Use();
                _draw_9014b8dc.BlendEnabled = true;
                _draw_9014b8dc.BlendSrcRgb = Uno.Graphics.Blend.SrcAlpha;
                _draw_9014b8dc.BlendDstRgb = Uno.Graphics.Blend.OneMinusSrcAlpha;
                _draw_9014b8dc.DepthTestEnabled = false;
                _draw_9014b8dc.Uniform(_draw_9014b8dc.Program.AttributeAndUniformLocations[1], (new float4(1.0f, 1.0f, 1.0f, self.White)));
                _draw_9014b8dc.Attrib(_draw_9014b8dc.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, Draw_VertexData_9056b8dc_6_5_3, 8, 0);
                _draw_9014b8dc.Draw(6, Uno.Graphics.IndexType.UShort, Draw_VertexData_9056b8dc_6_5_2);
            }

            if (self.Vignette)
            {
                _draw_9035b8dc.Use();
                _draw_9035b8dc.BlendEnabled = true;
                // Zero/SrcColor blending multiplies the framebuffer by the vignette texture, so
                // white leaves a pixel unchanged and black darkens it fully.
                _draw_9035b8dc.BlendSrcRgb = Uno.Graphics.Blend.Zero;
                _draw_9035b8dc.BlendDstRgb = Uno.Graphics.Blend.SrcColor;
                _draw_9035b8dc.DepthTestEnabled = false;
                _draw_9035b8dc.Sampler(_draw_9035b8dc.Program.AttributeAndUniformLocations[1], self.vignette);
                _draw_9035b8dc.Attrib(_draw_9035b8dc.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, Draw_VertexData_9035b8dc_6_5_3, 8, 0);
                _draw_9035b8dc.Draw(6, Uno.Graphics.IndexType.UShort, Draw_VertexData_9035b8dc_6_5_2);
            }
        }
        public TextStuff()
        {
            var self = this;
            self.textures = new Texture2D[]{((Texture2D)(AppBundleRegistry.Get(1))), ((Texture2D)(AppBundleRegistry.Get(2))), ((Texture2D)(AppBundleRegistry.Get(3))), ((Texture2D)(AppBundleRegistry.Get(4)))} ;
            self.vignette = ((Texture2D)(AppBundleRegistry.Get(0)));
            // Alpha starts at 1 so the first image is visible before any fade is driven.
            self.Alpha = 1.0f;
            self.init_DrawCalls();
        }
    }
}
