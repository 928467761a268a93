using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Collections;
using Uno.Scenes.Designer;
using OpenGL;
using Uno.Platform;
using float2 = Uno.Float2;
namespace SSAO3
{
    /// <summary>
    /// Records one sample per update and draws a rolling frame-time graph in clip space with two
    /// reference lines.
    /// </summary>
    [UpdateAttribute]
    public class Stats:Node, IUpdate
    {
        double _startedTime;
        void init_DrawCalls()
        {
            Draw_ClipPosition_f623c3b_5_3_0 = new Uno.Graphics.VertexBuffer(Uno.Graphics.Usage.Dynamic);
            Draw_ClipPosition_b209b0d6_6_2_1 = new Uno.Graphics.VertexBuffer(Uno.Graphics.Usage.Dynamic);
            Draw_ClipPosition_b209b0d7_7_2_1 = new Uno.Graphics.VertexBuffer(Uno.Graphics.Usage.Dynamic);
            _draw_f623c3b = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(220)));
            _draw_b209b0d6 = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(221)));
            _draw_b209b0d7 = new global::OpenGL.DrawCall((global::OpenGL.Program)(AppBundleRegistry.Get(222)));
        }
        List<Sample>samples;
        float2[]vertices;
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
                var self = this;
                return self.FrameEndTimeStamp - self.FrameStartTimeStamp;
            }
        }
        Uno.Graphics.VertexBuffer Draw_ClipPosition_f623c3b_5_3_0;
        Uno.Graphics.VertexBuffer Draw_ClipPosition_b209b0d6_6_2_1;
        Uno.Graphics.VertexBuffer Draw_ClipPosition_b209b0d7_7_2_1;
        global::OpenGL.DrawCall _draw_f623c3b;
        global::OpenGL.DrawCall _draw_b209b0d6;
        global::OpenGL.DrawCall _draw_b209b0d7;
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
            var self = this;
            self.CurrentTime = Uno.Application.FrameTime;
            self.FrameStartTimeStamp = _startedTime;
            self.FrameEndTimeStamp = self.CurrentTime;
            // The current time becomes the next frame's start, so FrameDuration is the gap between
            // two successive updates. The first one measures from -1.
            _startedTime = self.CurrentTime;
            Sample sample;
            // Samples are in time order, so dropping from the front until one is inside the
            // LookBack window keeps only the recent ones.
            while (self.samples.Count > 0)
            {
                if (self.samples[0].TimeStamp >= self.CurrentTime - self.LookBack)
                    break;
                self.samples.RemoveAt(0);
            }

            self.samples.Add(sample = new Sample() {TimeStamp=self.FrameEndTimeStamp, SecondsPerFrame=self.FrameDuration});
        }
        public override void Draw(DrawContext dc)
        {
            var self = this;
            if ((!self.Enabled))
                return;
            // Flushes pending batched drawing before these direct draw calls so the graph is drawn
            // on top in order.
            dc.Flush();
            var now = Uno.Application.FrameTime;
            int k;
            k = 300;
            int j;
            j = 0;
            for (int i = 0; (i < k); i++)
            {
                // Only the newest 300 samples are drawn. Unused slots repeat the oldest drawn
                // point so the line strip ends there without a stray segment. With no samples the
                // index is -1.
                if ((i < self.samples.Count))
                {
                    j = self.samples.Count - 1 - i;
                    // Age as a fraction of LookBack; newest at f 0 maps to x 1 on the right edge,
                    // and an age equal to LookBack maps to x -1 on the left.
                    var f = (float)((now - self.samples[j].TimeStamp) / self.LookBack);
                    var f1 = (float)self.samples[j].SecondsPerFrame;
                    // Seconds per frame times Scale, shifted so 0 sits on the bottom edge; with
                    // Scale 30 a 1/60 s frame lands at y -0.5.
                    self.vertices[i] = (new float2(1.0f - f * 2f, f1 * self.Scale - 1.0f));
                }

                else
                    self.vertices[i] = self.vertices[self.samples.Count - 1];
            }

            ((global::Uno.Graphics.DeviceBuffer)(self.Draw_ClipPosition_f623c3b_5_3_0)).Update(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(self.vertices));
            _draw_f623c3b.Use();
            _draw_f623c3b.DepthTestEnabled = false;
            _draw_f623c3b.WriteDepth = false;
            _draw_f623c3b.PrimitiveType = global::Uno.Graphics.PrimitiveType.LineStrip;
            _draw_f623c3b.Attrib(_draw_f623c3b.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, self.Draw_ClipPosition_f623c3b_5_3_0, 8, 0);
            // Always draws all 300 vertices; the padding makes the tail collapse to a single
            // point.
            _draw_f623c3b.DrawArrays(self.vertices.Length);
            ((global::Uno.Graphics.DeviceBuffer)(self.Draw_ClipPosition_b209b0d6_6_2_1)).Update(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new float2[]{(new float2(-1.0f, 1.0f / self.RedFps * self.Scale - 1.0f)), (new float2(1.0f, 1.0f / self.RedFps * self.Scale - 1.0f))}));
            ((global::Uno.Graphics.DeviceBuffer)(self.Draw_ClipPosition_b209b0d7_7_2_1)).Update(global::Uno.Compiler.Internal.BufferConverters.ToBuffer(new float2[]{(new float2(-1.0f, 1.0f / self.GreenFps * self.Scale - 1.0f)), (new float2(1.0f, 1.0f / self.GreenFps * self.Scale - 1.0f))}));
            _draw_b209b0d6.Use();
            _draw_b209b0d6.DepthTestEnabled = false;
            _draw_b209b0d6.WriteDepth = false;
            _draw_b209b0d6.PrimitiveType = global::Uno.Graphics.PrimitiveType.Lines;
            _draw_b209b0d6.Attrib(_draw_b209b0d6.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, self.Draw_ClipPosition_b209b0d6_6_2_1, 8, 0);
            _draw_b209b0d6.DrawArrays(2);
            _draw_b209b0d7.Use();
            _draw_b209b0d7.DepthTestEnabled = false;
            _draw_b209b0d7.WriteDepth = false;
            _draw_b209b0d7.PrimitiveType = global::Uno.Graphics.PrimitiveType.Lines;
            _draw_b209b0d7.Attrib(_draw_b209b0d7.Program.AttributeAndUniformLocations[0], Uno.Graphics.VertexAttributeType.Float2, self.Draw_ClipPosition_b209b0d7_7_2_1, 8, 0);
            _draw_b209b0d7.DrawArrays(2);
        }
        public Stats()
        {
            var self = this;
            // A negative start means the first sample's duration spans from -1 to the first frame
            // time.
            self._startedTime = -1.0;
            self.samples = new List<Sample>();
            // Fixed capacity matching the 300-point limit in Draw.
            self.vertices = new float2[300];
            self.init_DrawCalls();
        }
        class Sample
        {
            public double TimeStamp;
            public double SecondsPerFrame;
        }
    }
}
