using System;
using System.Threading;
using System.Globalization;
using Uno.Platform;
using Uno.Collections;
using Uno.Graphics;
using Uno.Audio;

namespace Uno
{
    /// Provides application-level services for a UX application.
    /// Applications can provide their own implementation of this class. All
    /// methods are by default not implemented.
    public abstract class Application
    {
        /// <summary>
        /// 1 is the far end of the depth range, the same as GL's own default clear depth.
        /// </summary>
        static float _clearDepth = 1;

        /// The application initialization event. Occurs after the runtime has
        /// been initalized.
        public static event System.EventHandler Initialized;

        /// The application termination event.
        public static event System.EventHandler Terminating;

        /// Creates the application instance.
        protected Application()
        {

            // Fixes number and date formatting to the invariant culture, but only on the thread
            // that constructs the application.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        /// Called to signal the application has been terminated and resources
        /// should be freed.
        public static void OnTerminating()
        {
            if (Terminating != null)
                Terminating(null, System.EventArgs.Empty);
        }

        /// For internal use only.
        public static void ProvideStaticImplementation(IApplicationTime time, IApplicationRenderState renderState, Uno.Platform.Window window)
        {
            // Must run before any static member is used, since they all read these fields. _time
            // is set before ResetStaticState because that writes FixedInterval through it.
            _time = time;
            _rendering = renderState;
            ResetStaticState(window);
        }

        public static void ResetStaticState(Uno.Platform.Window window)
        {
            _window = window;
            // Defaults are an opaque white clear color and a 1/60 s fixed step, the latter stored
            // in the host.
            ClearColor = new Float4(1f, 1f, 1f, 1f);
            FixedInterval = 1d / 60;
        }

        static IApplicationTime _time;
        static IApplicationRenderState _rendering;
        static Uno.Platform.Window _window;
        static Float4 clearColor;

        //used to make linking simpler at the cost of API clearness
        public static RenderTarget Backbuffer
        {
            get { return _rendering.Backbuffer; }
        }

        public static RenderTarget RenderTarget
        {
            get { return _rendering.RenderTarget; }
            set { _rendering.RenderTarget = value; }
        }

        public static Recti Viewport
        {
            get { return _rendering.Viewport; }
            set { _rendering.Viewport = value; }
        }

        public static Float4 ClearColor
        {
            get { return clearColor; }
            set { clearColor = value; }
        }

        public static float ClearDepth
        {
            get { return _clearDepth; }
            set { _clearDepth = value; }
        }

        /// <summary>
        /// Clears whichever framebuffer is bound. The clear depth and color set here stay in GL
        /// state after the call.
        /// </summary>
        public static void Clear(Float4 color, float depth)
        {
            OpenGL.Entrypoints.glClearDepth(depth);
            OpenGL.Entrypoints.glClearColor(color.X, color.Y, color.Z, color.W);
            OpenGL.Entrypoints.glClear(
                OpenGL.ClearBufferMask.ColorBufferBit |
                OpenGL.ClearBufferMask.DepthBufferBit |
                OpenGL.ClearBufferMask.StencilBufferBit);
        }

        public static double FrameTime
        {
            get { return _time.FrameTime; }
        }

        public static double FixedTime
        {
            get { return _time.FixedTime; }
        }

        public static double FrameInterval
        {
            get { return _time.FrameInterval; }
        }

        /// <summary>
        /// Stored by the host, not here.
        /// </summary>
        public static double FixedInterval
        {
            get { return _time.FixedInterval; }
            set { _time.FixedInterval = value; }
        }

        public static Uno.Platform.Window Window
        {
            get
            {
                return _window;
            }
        }

        /// <summary>
        /// Run the main application. This method will block until the program has exited.
        /// </summary>
        public int Run()
        {
            // The host's handler runs the whole frame loop inside this call and ends the process.
            // With no subscriber this returns 0 at once.
            if (Initialized != null)
                Initialized(this, System.EventArgs.Empty);

            return 0;
        }
        
        public virtual void Update()
        {
        }

        /// <summary>
        /// Called zero or more times per frame, as the host catches fixed time up to frame time.
        /// </summary>
        public virtual void FixedUpdate()
        {
        }

        public virtual void Draw()
        {
        }
    }
}
