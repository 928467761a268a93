/*
 * Measures how long each frame takes and plots the recent history as a line graph with two
 * horizontal reference lines. Update runs each frame: it turns the gap between successive
 * FrameTime values into a sample and drops samples older than LookBack. When Enabled, Draw maps up
 * to 300 of those samples, newest first, into the -1..1 range and draws them as a line strip. It
 * then draws flat lines at the frame times that match RedFps and GreenFps. Scale converts seconds
 * of frame time into graph height.
 */
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Collections;
using Uno.Scenes.Designer;
using OpenGL;
using Uno.Platform;
namespace SSAO3
{
    [UpdateAttribute]
    public class Stats:Node, IUpdate
    {
        /// <summary>
        /// The FrameTime seen at the previous Update; it starts at -1, so the first measured
        /// duration is FrameTime + 1.
        /// </summary>
        double _startedTime;
        void init_DrawCalls()
        {
            _graphVertices = new Uno.Graphics.VertexBuffer(Uno.Graphics.Usage.Dynamic);
            _redLineVertices = new Uno.Graphics.VertexBuffer(Uno.Graphics.Usage.Dynamic);
            _greenLineVertices = new Uno.Graphics.VertexBuffer(Uno.Graphics.Usage.Dynamic);
            _graphDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(220)));
            _redLineDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(221)));
            _greenLineDraw = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(222)));
        }
        /// <summary>
        /// Kept oldest first, because Update appends at the end and prunes from the front.
        /// </summary>
        List<Sample>samples;
        /// <summary>
        /// A 300-point buffer reused on every Draw, which caps the graph at 300 samples.
        /// </summary>
        Float2[]vertices;
        float _GreenFps;
        public float GreenFps
        {
            get { return _GreenFps; }
            set { _GreenFps = value; }
        }
        float _RedFps;
        public float RedFps
        {
            get { return _RedFps; }
            set { _RedFps = value; }
        }
        double _CurrentTime;
        public double CurrentTime
        {
            get { return _CurrentTime; }
            private set { _CurrentTime = value; }
        }
        double _FrameStartTimeStamp;
        public double FrameStartTimeStamp
        {
            get { return _FrameStartTimeStamp; }
            private set { _FrameStartTimeStamp = value; }
        }
        double _FrameEndTimeStamp;
        public double FrameEndTimeStamp
        {
            get { return _FrameEndTimeStamp; }
            private set { _FrameEndTimeStamp = value; }
        }
        public double FrameDuration
        {
            get
            {
                return FrameEndTimeStamp - FrameStartTimeStamp;
            }
        }
        Uno.Graphics.VertexBuffer _graphVertices;
        Uno.Graphics.VertexBuffer _redLineVertices;
        Uno.Graphics.VertexBuffer _greenLineVertices;
        global::OpenGL.DrawCall _graphDraw;
        global::OpenGL.DrawCall _redLineDraw;
        global::OpenGL.DrawCall _greenLineDraw;
        bool _Enabled;
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }
        double _LookBack;
        public double LookBack
        {
            get { return _LookBack; }
            set { _LookBack = value; }
        }
        float _Scale;
        public float Scale
        {
            get { return _Scale; }
            set { _Scale = value; }
        }
        public virtual void Update()
        {
            CurrentTime = Uno.Application.FrameTime;
            // The previous frame's time becomes this frame's start; for example, FrameTime 10.02
            // after 10.00 records a 0.02 s frame.
            FrameStartTimeStamp = _startedTime;
            FrameEndTimeStamp = CurrentTime;
            _startedTime = CurrentTime;
            // Stops at the first sample inside the window, since every later sample is newer; with
            // LookBack 2 at time 10, samples from 8 onward are kept.
            while (samples.Count > 0)
            {
                if (samples[0].TimeStamp >= CurrentTime - LookBack)
                    break;
                samples.RemoveAt(0);
            }

            // Samples are recorded even while Enabled is false, so history is already there when
            // the graph is switched on.
            samples.Add(new Sample() {TimeStamp=FrameEndTimeStamp, SecondsPerFrame=FrameDuration});
        }
        public override void Draw(DrawContext dc)
        {
            if ((!Enabled))
                return;
            // Flushes first so that work queued in the context is submitted before these direct
            // draw calls.
            dc.Flush();
            var now = Uno.Application.FrameTime;
            int j;
            for (int i = 0; (i < vertices.Length); i++)
            {
                if ((i < samples.Count))
                {
                    // The newest sample fills vertex 0 and the oldest fills vertex Count-1.
                    j = samples.Count - 1 - i;
                    // Age as a fraction of LookBack; newest at age 0 maps to x 1 on the right edge,
                    // and an age equal to LookBack maps to x -1 on the left.
                    var age = (float)((now - samples[j].TimeStamp) / LookBack);
                    var secondsPerFrame = (float)samples[j].SecondsPerFrame;
                    // Y is seconds per frame times Scale, shifted down by 1, so a zero duration
                    // sits at -1. For example, Scale 30 and a 1/60 s frame give 0.5 - 1 = -0.5.
                    vertices[i] = (new Float2(1.0f - age * 2f, secondsPerFrame * Scale - 1.0f));
                }

                else
                    vertices[i] = vertices[samples.Count - 1];
            }

            _graphVertices.Update(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(vertices));
            _graphDraw.Use();
            _graphDraw.DepthTestEnabled = false;
            _graphDraw.WriteDepth = false;
            _graphDraw.PrimitiveType = global::Uno.Graphics.PrimitiveType.LineStrip;
            _graphDraw.Attrib(_graphDraw.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, _graphVertices, 8, 0);
            _graphDraw.DrawArrays(vertices.Length);
            // Each reference line spans x -1 to 1 at the height of a 1/fps-second frame. RedFps 30
            // with Scale 30 puts the red line at y 0, so longer frames rise above it.
            _redLineVertices.Update(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new Float2[]{(new Float2(-1.0f, 1.0f / RedFps * Scale - 1.0f)), (new Float2(1.0f, 1.0f / RedFps * Scale - 1.0f))}));
            _greenLineVertices.Update(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new Float2[]{(new Float2(-1.0f, 1.0f / GreenFps * Scale - 1.0f)), (new Float2(1.0f, 1.0f / GreenFps * Scale - 1.0f))}));
            _redLineDraw.Use();
            _redLineDraw.DepthTestEnabled = false;
            _redLineDraw.WriteDepth = false;
            _redLineDraw.PrimitiveType = global::Uno.Graphics.PrimitiveType.Lines;
            _redLineDraw.Attrib(_redLineDraw.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, _redLineVertices, 8, 0);
            _redLineDraw.DrawArrays(2);
            _greenLineDraw.Use();
            _greenLineDraw.DepthTestEnabled = false;
            _greenLineDraw.WriteDepth = false;
            _greenLineDraw.PrimitiveType = global::Uno.Graphics.PrimitiveType.Lines;
            _greenLineDraw.Attrib(_greenLineDraw.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, _greenLineVertices, 8, 0);
            _greenLineDraw.DrawArrays(2);
        }
        public Stats()
        {
            _startedTime = -1.0;
            samples = new List<Sample>();
            vertices = new Float2[300];
            init_DrawCalls();
        }
        /// <summary>
        /// One measurement: the frame's end time and the seconds it took.
        /// </summary>
        class Sample
        {
            public double TimeStamp;
            public double SecondsPerFrame;
        }
    }
}
