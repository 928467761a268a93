/*
 * Renders the node's child scene through a deferred pipeline and sends the final image to whatever
 * render target is current when Draw is called. The scene is first drawn into two G-buffer
 * targets. Then, in an offscreen buffer, ambient occlusion (optionally blurred along x and then y)
 * is multiplied by the diffuse colour. Lights and an emissive glow are added on top, and a
 * ResultBlitter composites the result with focus settings. An optional ping-pong directional blur
 * then runs before the final blit. Most designer properties forward to the sub-renderers created
 * in the constructor, so those objects hold the real settings.
 */
using Lorsara;
using Uno;
using Uno.Compiler.Internal;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Scenes.Designer;
using Designer = Uno.Scenes.Designer;

namespace Lorsara.WowFactory
{
    /// <summary>
    /// A scene node that draws its Children (exposed as SceneRoot) through this pipeline when
    /// Enabled is true. When Enabled is false, it draws them the normal way through the base Node.
    /// </summary>
    public class WowFactory : Node
    {
        /// <summary>
        /// G-buffer shared with the light, shadow, environment and blit renderers, which all
        /// receive this same instance in the constructor.
        /// </summary>
        readonly GBuffer _gBuffer;
        readonly AORenderer _ao;
        /// <summary>
        /// Separable blur for the AO image. Its Direction is changed before each of its two draws
        /// per frame.
        /// </summary>
        readonly BilateralBlur2 _aoBlur;
        readonly LightRenderer _lightRenderer;
        readonly ShadowMapLightRenderer _shadowRenderer;
        readonly EnvironmentLightRenderer _envRenderer;
        readonly ResultBlitter _blitter;

        /// <summary>
        /// Pass pushed while redrawing the scene for the emissive glow in RenderEmissive.
        /// </summary>
        EmissivePass _emissivePass; 

        /// <summary>
        /// One index/vertex buffer pair and one draw call for each full-screen operation below. All
        /// are built in init_DrawCalls, so they are non-null once the constructor returns.
        /// </summary>
        IndexBuffer _clearColorIndices;
        VertexBuffer _clearColorVertices;
        IndexBuffer _multiplyDiffuseIndices;
        VertexBuffer _multiplyDiffuseVertices;
        IndexBuffer _blitBlurIndices;
        VertexBuffer _blitBlurVertices;
        IndexBuffer _blitBlendIndices;
        VertexBuffer _blitBlendVertices;
        IndexBuffer _blitIndices;
        VertexBuffer _blitVertices;
        IndexBuffer _directionalBlurIndices;
        VertexBuffer _directionalBlurVertices;
        OpenGL.DrawCall _clearColorDraw;
        OpenGL.DrawCall _multiplyDiffuseDraw;
        OpenGL.DrawCall _blitBlurDraw;
        OpenGL.DrawCall _blitBlendDraw;
        OpenGL.DrawCall _blitDraw;
        OpenGL.DrawCall _directionalBlurDraw;

        public bool Enabled { get { return _Enabled; } set { _Enabled = value; } }
        /// <summary>
        /// Forwards to the AO renderer. Draw also uses this colour to clear the offscreen target
        /// when AOEnabled is false, so it is not ignored while AO is off.
        /// </summary>
        [Designer.Color]
        [Designer.Group("Environment")]
        [Designer.DesignerName("Ambient Color")]
        public Float3 AOColor {
            [Designer.Color]
            [Designer.DesignerName("Ambient Color")]
            [Designer.Group("Environment")]
            get { return _ao.Color; }
            [Designer.Color]
            [Designer.Group("Environment")]
            [Designer.DesignerName("Ambient Color")]
            set { _ao.Color = value; }
        }
        /// <summary>
        /// When false, RenderLights returns at once and no Light component is visited, so the image
        /// holds only AO times diffuse plus any emissive glow.
        /// </summary>
        [Designer.Group("Direct lights")]
        [Designer.DesignerName("Enabled")]
        public bool LEnabled { get { return _LEnabled; } 
        [Designer.Group("Direct lights")]
        [Designer.DesignerName("Enabled")]
       
        set { _LEnabled = value; } }
        /// <summary>
        /// Gates only the shadow-map renderer in VisitLight. The plain light and environment
        /// renderers still run for each light.
        /// </summary>
        [Designer.DesignerName("Cast shadows")]
        [Designer.Group("Direct lights")]
        public bool LShadows { get { return _LShadows; } 
        [Designer.Group("Direct lights")]
        [Designer.DesignerName("Cast shadows")]
        set { _LShadows = value; } }
        [Designer.Group("Ambient occlusion")]
        [Designer.DesignerName("Enabled")]
        public bool AOEnabled { get { return _AOEnabled; } 
        [Designer.DesignerName("Enabled")]
       
        [Designer.Group("Ambient occlusion")]
        set { _AOEnabled = value; } }
        [Designer.Range(0f,10f)]
        [Designer.Group("Ambient occlusion")]
        [Designer.DesignerName("Darkness")]
        public float AOMultiplier {
        [Designer.Range(0f,10f)]
        [Designer.Group("Ambient occlusion")]
        [Designer.DesignerName("Darkness")]
            get { return _ao.Multiplier; }
            [Designer.Group("Ambient occlusion")]
            [Designer.DesignerName("Darkness")]
            [Designer.Range(0f,10f)]
            set { _ao.Multiplier = value; }
        }
        [Designer.Group("Ambient occlusion")]
        [Designer.DesignerName("Contrast")]
        [Designer.Range(0f,20f)]
        public float AOExponent {
            [Designer.Range(0f,20f)]
            [Designer.Group("Ambient occlusion")]
            [Designer.DesignerName("Contrast")]
            get { return _ao.Exponent; }
            [Designer.Group("Ambient occlusion")]
            [Designer.Range(0f,20f)]
            [Designer.DesignerName("Contrast")]
            set { _ao.Exponent = value; }
        }
        [Designer.Group("Ambient occlusion")]
        [Designer.Range(0f,20f)]
        [Designer.DesignerName("Radius")]
        public float AORadius {
            [Designer.Range(0f,20f)]
            [Designer.Group("Ambient occlusion")]
            [Designer.DesignerName("Radius")]
            get { return _ao.Radius; }
            [Designer.DesignerName("Radius")]
            [Designer.Range(0f,20f)]
            [Designer.Group("Ambient occlusion")]
            set { _ao.Radius = value; }
        }
        [Designer.Group("Ambient occlusion (tweaking)")]
        [Designer.Range(0f,0.1f)]
        [Designer.DesignerName("Hide tesselation")]
        public float AOBias {
            [Designer.DesignerName("Hide tesselation")]
            [Designer.Range(0f,0.1f)]
            [Designer.Group("Ambient occlusion (tweaking)")]
            get { return _ao.Bias; }
            [Designer.Range(0f,0.1f)]
            [Designer.Group("Ambient occlusion (tweaking)")]
            [Designer.DesignerName("Hide tesselation")]
            set { _ao.Bias = value; }
        }
        [Designer.DesignerName("Scary epsilon")]
        [Designer.Range(0f,100f)]
        [Designer.Group("Ambient occlusion (tweaking)")]
        public float AOEps {
            [Designer.Group("Ambient occlusion (tweaking)")]
            [Designer.Range(0f,100f)]
            [Designer.DesignerName("Scary epsilon")]
            get { return _ao.Eps; }
            [Designer.Range(0f,100f)]
            [Designer.Group("Ambient occlusion (tweaking)")]
            [Designer.DesignerName("Scary epsilon")]
            set { _ao.Eps = value; }
        }
        /// <summary>
        /// When false, the raw AO output stays in the offscreen target and aoBlurBackbuffer is
        /// cleared but never drawn to.
        /// </summary>
        [Designer.DesignerName("Enabled")]
        [Designer.Group("Ambient occlusion (bilateral blur)")]
        public bool BBEnabled { get { return _BBEnabled; } 
        [Designer.DesignerName("Enabled")]
        [Designer.Group("Ambient occlusion (bilateral blur)")]
        set { _BBEnabled = value; } }
        [Designer.Group("Ambient occlusion (bilateral blur)")]
        [Designer.DesignerName("Normal discr.")]
        [Designer.Range(0f,30f)]
        public float BBNormalEffect {
            [Designer.Group("Ambient occlusion (bilateral blur)")]
            [Designer.DesignerName("Normal discr.")]
            [Designer.Range(0f,30f)]
            get { return _aoBlur.NormalEffect; }
            [Designer.DesignerName("Normal discr.")]
            [Designer.Range(0f,30f)]
            [Designer.Group("Ambient occlusion (bilateral blur)")]
            set { _aoBlur.NormalEffect = value; }
        }
        [Designer.Group("Ambient occlusion (bilateral blur)")]
        [Designer.Range(0f,3f)]
        [Designer.DesignerName("Depth discr.")]
        public float BBDepthEffect {
            [Designer.Group("Ambient occlusion (bilateral blur)")]
            [Designer.Range(0f,3f)]
            [Designer.DesignerName("Depth discr.")]
            get { return _aoBlur.DepthEffect; }
            [Designer.DesignerName("Depth discr.")]
            [Designer.Range(0f,3f)]
            [Designer.Group("Ambient occlusion (bilateral blur)")]
            set { _aoBlur.DepthEffect = value; }
        }
        [Designer.Group("Performance")]
        [Designer.DesignerName("Max AO radius")]
        [Designer.Range(0f,2f)]
        public float AOMaxScreenRadius {
            [Designer.Range(0f,2f)]
            [Designer.Group("Performance")]
            [Designer.DesignerName("Max AO radius")]
            get { return _ao.MaxScreenRadius; }
            [Designer.Range(0f,2f)]
            [Designer.DesignerName("Max AO radius")]
            [Designer.Group("Performance")]
            set { _ao.MaxScreenRadius = value; }
        }
        /// <summary>
        /// Number of loop iterations in Draw. Each iteration is one horizontal and one vertical
        /// blur, so 5 gives 10 blur draws. A value of 0 or less runs no blur, and the unblurred
        /// blitter output is blitted.
        /// </summary>
        [Designer.DesignerName("Blurrynes")]
        [Designer.Range(0f,10f)]
        [Designer.Group("Performance")]
        public int DOFPasses { get { return _DOFPasses; } 
        [Designer.DesignerName("Blurrynes")]
        [Designer.Group("Performance")]
        
        [Designer.Range(0f,10f)]
        set { _DOFPasses = value; } }
        [Designer.Group("Performance")]
        public bool Supersampling { get { return _Supersampling; } 
        [Designer.Group("Performance")]
        set { _Supersampling = value; } }
        [Designer.Group("Hipster mode")]
        [Designer.DesignerName("Enabled")]
        public bool CCEnabled {
            [Designer.Group("Hipster mode")]
            [Designer.DesignerName("Enabled")]
            get { return _blitter.ColorRampEnabled; }
            [Designer.Group("Hipster mode")]
            [Designer.DesignerName("Enabled")]
            set { _blitter.ColorRampEnabled = value; }
        }
        [Designer.Group("Hipster mode")]
        [Designer.DesignerName("Color ramp")]
        public Texture2D CCTexture {
            [Designer.Group("Hipster mode")]
            [Designer.DesignerName("Color ramp")]
            get { return _blitter.ColorRamp; }
            [Designer.Group("Hipster mode")]
            [Designer.DesignerName("Color ramp")]
            set { _blitter.ColorRamp = value; }
        }
        [Designer.DesignerName("Vignette")]
        [Designer.Range(0f,1f)]
        [Designer.Group("Hipster mode")]
        public Texture2D VTexture { get { return _VTexture; } 
        [Designer.Group("Hipster mode")]
        [Designer.DesignerName("Vignette")]
        [Designer.Range(0f,1f)]
        set { _VTexture = value; } }
        [Designer.DesignerName("Enabled")]
        [Designer.Group("Lens artifact simulation")]
        public bool DOFEnabled { get { return _DOFEnabled; } 
        [Designer.Group("Lens artifact simulation")]
        [Designer.DesignerName("Enabled")]
          
        set { _DOFEnabled = value; } }
        [Designer.Group("Lens artifact simulation")]
        [Designer.Range(0f,1000f)]
        [Designer.DesignerName("Focus range")]
        public float DOFFocusRange {
            [Designer.DesignerName("Focus range")]
            [Designer.Range(0f,1000f)]
            [Designer.Group("Lens artifact simulation")]
            get { return _blitter.FocusRange; }
            [Designer.Group("Lens artifact simulation")]
            [Designer.Range(0f,1000f)]
            [Designer.DesignerName("Focus range")]
            set { _blitter.FocusRange = value; }
        }
        /// <summary>
        /// Added to the camera-to-Focus distance, or used alone as the focus depth when Focus or
        /// its Transform is null.
        /// </summary>
        [Designer.Group("Lens artifact simulation")]
        [Designer.DesignerName("Focus offset")]
        [Designer.Range(-100f,100f)]
        public float DOFFocusOffset {
            [Designer.Range(-100f,100f)]
            [Designer.Group("Lens artifact simulation")]
            [Designer.DesignerName("Focus offset")]
            get { return _DOFFocusOffset; }
            [Designer.DesignerName("Focus offset")]
            [Designer.Range(-100f,100f)]
            [Designer.Group("Lens artifact simulation")]
            set { _DOFFocusOffset = value; }
        }
        [Designer.DesignerName("Focus entity")]
        [Designer.Group("Lens artifact simulation")]
        public Entity Focus { get { return _Focus; } 
        [Designer.DesignerName("Focus entity")]
        [Designer.Group("Lens artifact simulation")]
       
        set { _Focus = value; } }
        /// <summary>
        /// When false, RenderEmissive returns at once, and the DiffuseShininess framebuffer and its
        /// blur chain are left alone.
        /// </summary>
        [Designer.DesignerName("Enabled")]
        [Designer.Group("Intensity perception enhancement")]
        public bool GEnabled { get { return _GEnabled; } 
        [Designer.DesignerName("Enabled")]
        [Designer.Group("Intensity perception enhancement")]
       
        set { _GEnabled = value; } }
        public NodeCollection<INode> SceneRoot { get { return Children; } }
        /// <summary>
        /// Backing fields for the plain properties. Those that the constructor does not set keep
        /// their defaults: GEnabled and DOFEnabled are false, _DOFFocusOffset is 0 and _Focus is
        /// null.
        /// </summary>
        bool _Enabled;
        bool _LEnabled;
        bool _LShadows;
        bool _AOEnabled;
        bool _BBEnabled;
        int _DOFPasses;
        bool _Supersampling;
        Texture2D _VTexture;
        bool _DOFEnabled;
        float _DOFFocusOffset;
        Entity _Focus;
        bool _GEnabled;
        /// <summary>
        /// The order of construction matters. _ao, _aoBlur and _blitter must exist before the
        /// forwarding setters below run, and _gBuffer before the renderers that take it. The shadow
        /// renderer is handed DrawScene so that it can redraw the scene on its own.
        /// </summary>
        public WowFactory()
        {
            _ao = new AORenderer();
            _aoBlur = new BilateralBlur2();
            _emissivePass = new EmissivePass();
            _gBuffer = new GBuffer();
            _lightRenderer = new LightRenderer(_gBuffer);
            _shadowRenderer = new ShadowMapLightRenderer(_gBuffer, DrawScene);
            _envRenderer = new EnvironmentLightRenderer(_gBuffer);
            _blitter = new ResultBlitter(_gBuffer);
            Enabled = true;
            AOEnabled = true;
            AOMultiplier = 5f;
            AOExponent = 2f;
            AORadius = 10f;
            AOBias = 0.001f;
            AOEps = 10f;
            BBEnabled = true;
            BBNormalEffect = 30f;
            BBDepthEffect = 1f;
            AOMaxScreenRadius = 0.24f;
            DOFPasses = 5;
            Supersampling = true;
            DOFFocusRange = 500f;
            LEnabled = true;
            LShadows = true;
            // Runs last. Without it, each helper that draws a full-screen quad would dereference a
            // null draw call.
            init_DrawCalls();
        }
        public void Update(){}
        public override void Draw(DrawContext c)
        {
            if (!Enabled)
            {
                base.Draw(c);
                return;
            }
            // With no camera nothing is drawn at all, and no framebuffer is locked, so the
            // releases at the end are not reached either.
            if (c.Camera == null) return;
            // Both rect buffers come from the context at the same size. Width and height are then
            // taken from the first so that the two DOF buffers match it.
            var rectFramebuffer = c.LockRectFramebuffer(Format.RGBA8888, false);
            var aoBlurBackbuffer = c.LockRectFramebuffer(Format.RGBA8888, false);
            int width = rectFramebuffer.Size.X;
            int height = rectFramebuffer.Size.Y;
            var dofFrontbuffer = c.LockFramebuffer(width, height, Format.RGBA8888, false);
            var dofBackbuffer = c.LockFramebuffer(width, height, Format.RGBA8888, false);
            // Both are cleared to opaque black with depth 1, so no earlier frame's content is left
            // in a pooled buffer.
            rectFramebuffer.Clear(new Float4(0f, 0f, 0f, 1f), 1f);
            aoBlurBackbuffer.Clear(new Float4(0f, 0f, 0f, 1f), 1f);
            // The scene is drawn twice, once per G-buffer target. Lights, AO and the diffuse
            // multiply all read from these, so both must be filled before the AO pass below.
            _gBuffer.NormalDepth.Begin(c);
            // DrawScene returns early without a camera and flushes after drawing, so each G-buffer
            // target is complete before its End call.
            DrawScene(c);
            _gBuffer.NormalDepth.End(c);
            _gBuffer.DiffuseShininess.Begin(c);
            DrawScene(c);
            _gBuffer.DiffuseShininess.End(c);
            // From here until the matching pop, AO, the diffuse multiply, lights and glow all
            // accumulate into rectFramebuffer.
            c.PushRenderTarget(rectFramebuffer);
            // Either way the target ends up with a value per pixel for MultiplyDiffuse to scale:
            // the AO renderer's output, or a flat AOColor clear.
            if (AOEnabled) _ao.Draw(c, _gBuffer);
            else Uno.Application.Clear(new Float4(AOColor, 1f), 1f);
            // Separable blur. The horizontal pass reads rectFramebuffer and writes
            // aoBlurBackbuffer. After the pop, the vertical pass reads aoBlurBackbuffer and writes
            // back into rectFramebuffer, which is the current target again. Swapping the order
            // would read and write the same texture.
            if (BBEnabled)
            {
                c.PushRenderTarget(aoBlurBackbuffer);
                _aoBlur.Direction = new Float2(1f, 0f);
                _aoBlur.Draw(c, _gBuffer, rectFramebuffer.ColorBuffer0);
                c.PopRenderTarget();
                _aoBlur.Direction = new Float2(0f, 1f);
                _aoBlur.Draw(c, _gBuffer, aoBlurBackbuffer.ColorBuffer0);
            }
            // Blending gives source times destination, so the diffuse colour scales the AO already
            // in the target. For example, AO 0.5 times diffuse 0.8 gives 0.4.
            MultiplyDiffuse();
            RenderLights(c);
            // Placed after the diffuse multiply and the lights because RenderEmissive clears and
            // redraws the DiffuseShininess framebuffer of the shared G-buffer.
            RenderEmissive(c, _gBuffer.DiffuseShininess.Framebuffer);
            c.PopRenderTarget();
            // Without depth of field, the blitter writes straight into the caller's target. With
            // it, the blitter writes into dofFrontbuffer, which the loop below blurs.
            if (DOFEnabled) c.PushRenderTarget(dofFrontbuffer);
            Uno.Application.Clear(new Float4(0f, 0f, 0f, 1f), 1f);
            // For example, a camera at (0,0,10), a focus entity at the origin and an offset of 5
            // give a focus depth of 10 + 5 = 15.
            _blitter.FocusDepth = (Focus != null && Focus.Transform != null) ? Vector.Length(c.Camera.Transform.AbsolutePosition - Focus.Transform.AbsolutePosition) + DOFFocusOffset : DOFFocusOffset;
            _blitter.Draw(rectFramebuffer.ColorBuffer0, DOFEnabled);
            if (DOFEnabled) c.PopRenderTarget();
            if (DOFEnabled)
            {
                var front = dofFrontbuffer;
                var back = dofBackbuffer;
                // Each half-pass clears back, blurs front into it and swaps the two. After the two
                // swaps in one iteration, front is dofFrontbuffer again, and it holds the latest
                // result.
                for (int i=0; i<DOFPasses; ++i)
                {
                    back.Clear(Uno.Application.ClearColor, 1);
                    c.PushRenderTarget(back);
                    DirectionalBlur(front.ColorBuffer0, new Float2(1f, 0f));
                    c.PopRenderTarget();
                    var t = front;
                    front = back;
                    back = t;
                    back.Clear(Uno.Application.ClearColor, 1);
                    c.PushRenderTarget(back);
                    DirectionalBlur(front.ColorBuffer0, new Float2(0f ,1f));
                    c.PopRenderTarget();
                    t = front;
                    front = back;
                    back = t;
                }
                // Alpha is not written, so the target keeps its alpha.
                Blit(front.ColorBuffer0, false);
            }
            // All four locked buffers go back to the context every frame, on both the DOF path and
            // the plain path.
            c.ReleaseFramebuffer(dofFrontbuffer);
            c.ReleaseFramebuffer(dofBackbuffer);
            c.ReleaseFramebuffer(rectFramebuffer);
            c.ReleaseFramebuffer(aoBlurBackbuffer);
            // Called after every use of the G-buffer in this frame, including the emissive pass
            // that redrew into DiffuseShininess.
            _gBuffer.DiffuseShininess.EndFrame(c);
            _gBuffer.NormalDepth.EndFrame(c);
        }
        /// <summary>
        /// Builds a glow in fb from an emissive redraw of the scene. It downsamples fb three times
        /// and then adds fb and each level into the target that was current on entry, weighted 0.2,
        /// 0.3, 0.4 and 0.5.
        /// </summary>
        void RenderEmissive(DrawContext c, Uno.Graphics.Framebuffer fb)
        {
            if (!GEnabled) return;
            c.PushRenderTarget(fb);
            // Fills fb with a full-screen quad instead of a framebuffer clear. Depth writes are
            // off, so the depth already in fb is kept.
            ClearColor();
            c.PushPass(_emissivePass);
            DrawScene(c);
            c.PopPass();
            // Each size is taken from the current render target: blur1 is a quarter of fb, blur2 a
            // quarter of blur1 and blur3 half of blur2.
            var blur1 = c.LockFramebuffer(c.RenderTarget.Size / 4, Format.RGBA8888, true);
            blur1.Clear(new Float4(0), 1);
            c.PushRenderTarget(blur1);
            BlitBlur(fb.ColorBuffer0);
            var blur2 = c.LockFramebuffer(c.RenderTarget.Size / 4, Format.RGBA8888, true);
            blur2.Clear(new Float4(0), 1);
            c.PushRenderTarget(blur2);
            BlitBlur(blur1.ColorBuffer0);
            var blur3 = c.LockFramebuffer(c.RenderTarget.Size / 2, Format.RGBA8888, true);
            blur3.Clear(new Float4(0), 1);
            c.PushRenderTarget(blur3);
            BlitBlur(blur2.ColorBuffer0);
            // Four pops undo the pushes of blur3, blur2, blur1 and fb, in that order. This returns
            // drawing to the caller's target before the blends.
            c.PopRenderTarget();
            c.PopRenderTarget();
            c.PopRenderTarget();
            c.PopRenderTarget();
            // Coarser levels get larger weights. Each is added with WriteAlpha off, so the
            // target's alpha is unchanged.
            BlitBlend(fb.ColorBuffer0, 0.2f);
            BlitBlend(blur1.ColorBuffer0, 0.3f);
            BlitBlend(blur2.ColorBuffer0, 0.4f);
            BlitBlend(blur3.ColorBuffer0, 0.5f);
            c.ReleaseFramebuffer(blur2);
            c.ReleaseFramebuffer(blur1);
            c.ReleaseFramebuffer(blur3);
        }
        /// <summary>
        /// Walks every Entity in this node's subtree and sends each of its Light components through
        /// the renderers in VisitLight.
        /// </summary>
        void RenderLights(Uno.Scenes.DrawContext c)
        {
            if (!LEnabled) return;
            TraverseType<Uno.Scenes.Entity>(VisitEntity, c);
        }
        void VisitEntity(Entity entity, Context c)
        {
            entity.Components.Each<Light>(VisitLight, c);
        }
        /// <summary>
        /// Each light is drawn by the light renderer, then by the shadow renderer if LShadows is
        /// set, then by the environment renderer.
        /// </summary>
        void VisitLight(Light light, Context c)
        {
            light.Accept(_lightRenderer, c);
            if (LShadows) light.Accept(_shadowRenderer, c);
            light.Accept(_envRenderer, c);
        }
        void ClearColor()
        {
            _clearColorDraw.Use();
            _clearColorDraw.DepthTestEnabled = false;
            _clearColorDraw.WriteDepth = false;
            _clearColorDraw.Attrib(_clearColorDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _clearColorVertices, 8, 0);
            _clearColorDraw.Draw(6, IndexType.UShort, _clearColorIndices);
        }
        /// <summary>
        /// Draws the children through the base Node and flushes, so work queued by the draw is
        /// issued before the caller ends or switches its target.
        /// </summary>
        void DrawScene(DrawContext c)
        {
            if (c.Camera == null) return;
            base.Draw(c);
            c.Flush();
        }
        /// <summary>
        /// Blend factors give result = src * dst + dst * 0, which multiplies the target by the
        /// sampled diffuse texture. Depth testing is off so that every pixel of the quad is drawn.
        /// </summary>
        void MultiplyDiffuse()
        {
            _multiplyDiffuseDraw.Use();
            _multiplyDiffuseDraw.BlendEnabled = true;
            _multiplyDiffuseDraw.BlendSrcRgb = Blend.DstColor;
            _multiplyDiffuseDraw.BlendSrcAlpha = Blend.DstColor;
            _multiplyDiffuseDraw.BlendDstRgb = Blend.Zero;
            _multiplyDiffuseDraw.BlendDstAlpha = Blend.Zero;
            _multiplyDiffuseDraw.DepthTestEnabled = false;
            _multiplyDiffuseDraw.Sampler(_multiplyDiffuseDraw.Program.AttributeAndUniformLocations[1], _gBuffer.DiffuseShininess.Texture);
            _multiplyDiffuseDraw.Attrib(_multiplyDiffuseDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _multiplyDiffuseVertices, 8, 0);
            _multiplyDiffuseDraw.Draw(6, IndexType.UShort, _multiplyDiffuseIndices);
        }
        /// <summary>
        /// Passes four diagonal offsets of one source texel, (±1/width, ±1/height). A source 256
        /// texels wide gives an x offset of ±0.00390625. Alpha is not written.
        /// </summary>
        void BlitBlur(Texture2D texture)
        {
            _blitBlurDraw.Use();
            _blitBlurDraw.WriteAlpha = false;
            _blitBlurDraw.Uniform(_blitBlurDraw.Program.AttributeAndUniformLocations[1], (new Float2(1f / texture.Size.X, 1f / texture.Size.Y)) * new Float2(-1f, 1f));
            _blitBlurDraw.Uniform(_blitBlurDraw.Program.AttributeAndUniformLocations[2], (new Float2(1f / texture.Size.X, 1f / texture.Size.Y)) * new Float2(1f, 1f));
            _blitBlurDraw.Uniform(_blitBlurDraw.Program.AttributeAndUniformLocations[3], (new Float2(1f / texture.Size.X, 1f / texture.Size.Y)) * new Float2(-1f, -1f));
            _blitBlurDraw.Uniform(_blitBlurDraw.Program.AttributeAndUniformLocations[4], (new Float2(1f / texture.Size.X, 1f / texture.Size.Y)) * new Float2(1f, -1f));
            _blitBlurDraw.Sampler(_blitBlurDraw.Program.AttributeAndUniformLocations[5], texture, SamplerState.LinearClamp);
            _blitBlurDraw.Attrib(_blitBlurDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _blitBlurVertices, 8, 0);
            _blitBlurDraw.Draw(6, IndexType.UShort, _blitBlurIndices);
        }
        void BlitBlend(Texture2D texture, float mul)
        {
            _blitBlendDraw.Use();
            _blitBlendDraw.BlendEnabled = true;
            // Only the source factor is set here. The destination factor is whatever the draw call
            // otherwise holds. The weight mul reaches the blend as the source alpha.
            _blitBlendDraw.BlendSrcRgb = Blend.SrcAlpha;
            _blitBlendDraw.BlendSrcAlpha = Blend.SrcAlpha;
            _blitBlendDraw.WriteAlpha = false;
            _blitBlendDraw.Uniform(_blitBlendDraw.Program.AttributeAndUniformLocations[1], mul);
            _blitBlendDraw.Sampler(_blitBlendDraw.Program.AttributeAndUniformLocations[2], texture, SamplerState.LinearClamp);
            _blitBlendDraw.Attrib(_blitBlendDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _blitBlendVertices, 8, 0);
            _blitBlendDraw.Draw(6, IndexType.UShort, _blitBlendIndices);
        }
        /// <summary>
        /// writeAlpha decides whether the target's alpha is replaced. Draw passes false for the
        /// final DOF result.
        /// </summary>
        void Blit(Texture2D texture, bool writeAlpha)
        {
            _blitDraw.Use();
            _blitDraw.WriteAlpha = writeAlpha;
            _blitDraw.Sampler(_blitDraw.Program.AttributeAndUniformLocations[1], texture, SamplerState.LinearClamp);
            _blitDraw.Attrib(_blitDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _blitVertices, 8, 0);
            _blitDraw.Draw(6, IndexType.UShort, _blitIndices);
        }
        /// <summary>
        /// The step is dir divided by the texture size. For example, (1,0) on a 1280-wide texture
        /// gives (1/1280, 0), one texel along x.
        /// </summary>
        void DirectionalBlur(Texture2D tex, Float2 dir)
        {
            _directionalBlurDraw.Use();
            _directionalBlurDraw.DepthTestEnabled = false;
            _directionalBlurDraw.WriteDepth = false;
            _directionalBlurDraw.Uniform(_directionalBlurDraw.Program.AttributeAndUniformLocations[1], new Float2(dir.X / tex.Size.X, dir.Y / tex.Size.Y));
            _directionalBlurDraw.Sampler(_directionalBlurDraw.Program.AttributeAndUniformLocations[2], tex);
            _directionalBlurDraw.Attrib(_directionalBlurDraw.Program.AttributeAndUniformLocations[0], VertexAttributeType.Float2, _directionalBlurVertices, 8, 0);
            _directionalBlurDraw.Draw(6, IndexType.UShort, _directionalBlurIndices);
        }
        /// <summary>
        /// Each quad has four corners from (0,0) to (1,1), split into two triangles by indices
        /// 0,1,2 and 2,3,0. Every Draw call therefore uses 6 ushort indices with an 8-byte Float2
        /// stride. Location 0 is the quad's vertex attribute in every program, and the higher
        /// locations used above must keep the same order.
        /// </summary>
        void init_DrawCalls()
        {
            _clearColorIndices = new IndexBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }.ToBuffer(), Usage.Static);
            _clearColorVertices = new VertexBuffer(new [] { new Float2(0f, 0f),new Float2(1f, 0f),new Float2(1f, 1f),new Float2(0f, 1f) }.ToBuffer(), Usage.Static);
            _multiplyDiffuseIndices = new IndexBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }.ToBuffer(), Usage.Static);
            _multiplyDiffuseVertices = new VertexBuffer(new [] { new Float2(0f, 0f),new Float2(1f, 0f),new Float2(1f, 1f),new Float2(0f, 1f) }.ToBuffer(), Usage.Static);
            _blitBlurIndices = new IndexBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }.ToBuffer(), Usage.Static);
            _blitBlurVertices = new VertexBuffer(new [] { new Float2(0f, 0f),new Float2(1f, 0f),new Float2(1f, 1f),new Float2(0f, 1f) }.ToBuffer(), Usage.Static);
            _blitBlendIndices = new IndexBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }.ToBuffer(), Usage.Static);
            _blitBlendVertices = new VertexBuffer(new [] { new Float2(0f, 0f),new Float2(1f, 0f),new Float2(1f, 1f),new Float2(0f, 1f) }.ToBuffer(), Usage.Static);
            _blitIndices = new IndexBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }.ToBuffer(), Usage.Static);
            _blitVertices = new VertexBuffer(new [] { new Float2(0f, 0f),new Float2(1f, 0f),new Float2(1f, 1f),new Float2(0f, 1f) }.ToBuffer(), Usage.Static);
            _directionalBlurIndices = new IndexBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }.ToBuffer(), Usage.Static);
            _directionalBlurVertices = new VertexBuffer(new [] { new Float2(0f, 0f),new Float2(1f, 0f),new Float2(1f, 1f),new Float2(0f, 1f) }.ToBuffer(), Usage.Static);
            // Each draw call wraps a program fetched from the app bundle registry by its numeric
            // id and cast to OpenGL.Program.
            _clearColorDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(203));
            _multiplyDiffuseDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(204));
            _blitBlurDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(205));
            _blitBlendDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(206));
            _blitDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(207));
            _directionalBlurDraw = new OpenGL.DrawCall((OpenGL.Program)Uno.Platform.AppBundleRegistry.Get(208));
        }
    }
}
