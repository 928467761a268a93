/*
 * Hosts an Uno application in a Windows Forms window with an OpenTK GL context. The same object
 * serves as the platform, clock, render state and window implementation. Main builds the form,
 * hands it to Uno.Application, AppBundleCache and Uno.Platform.System, and keeps window sizes in
 * step both ways. The frame loop starts only when Uno.Application raises Initialized. Run then
 * loops until the form closes: each pass sizes the backbuffer, advances the clocks, runs
 * FixedUpdate in fixed steps, then Update, clears, Draw, swaps and pumps Forms events. Mouse and
 * key events are translated and forwarded to Uno.Application.Window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;

using Uno;
using Uno.Platform;
using Uno.Graphics;

namespace UnoRuntime
{
    public class AppHost : System.Windows.Forms.Form, IApplicationPlatform, IApplicationTime, IApplicationRenderState, Uno.Platform.Window.IWindowImpl
    {
        private BackbufferImpl _backbuffer;

        public Uno.Graphics.RenderTarget Backbuffer { get { return _backbuffer; } }

        Uno.Platform.PointerCursor cursor = PointerCursor.Default;

        public Uno.Platform.PointerCursor Cursor
        {
            get { return cursor; }
            // Every value other than None is stored as Default, so only these two states are ever
            // kept. Show is called only on the change out of None, matching the one Hide.
            set
            {
                if (value != PointerCursor.None && cursor == PointerCursor.None)
                    System.Windows.Forms.Cursor.Show();
                switch(value)
                {
                    case PointerCursor.None:
                        if (cursor != PointerCursor.None)
                            System.Windows.Forms.Cursor.Hide();
                        cursor = PointerCursor.None;
                        return;
                    default:
                        cursor = PointerCursor.Default;
                        base.Cursor = Cursors.Default;
                        return;
                }
            }
        }

        /// <summary>
        /// Subtracted from each frame's clock reading to give FrameTime. It is 0 until ResetTimers
        /// sets it.
        /// </summary>
        double _startTime;
        double _frameTime;
        double _frameInterval;
        /// <summary>
        /// Moves forward in _fixedInterval steps to catch up with _frameTime. ResetTimers does not
        /// reset it.
        /// </summary>
        double _fixedTime = 0.0;
        double _fixedInterval = 1.0/60.0;
        OpenTK.Platform.IWindowInfo windowInfo;
        OpenTK.Graphics.GraphicsContext context;
        /// <summary>
        /// Started when Run begins, so GetSeconds returns 0 before then.
        /// </summary>
        Stopwatch sw = new Stopwatch();

        public double FrameTime { get { return _frameTime; } }
        public double FrameInterval { get { return _frameInterval; } }
        public double FixedTime { get { return _fixedTime; } }
        public double FixedInterval
        {
            get { return _fixedInterval; }
            set { _fixedInterval = value; }
        }

        /// <summary>
        /// Moves only the start point. If the new start makes FrameTime smaller than FixedTime,
        /// FixedUpdate stops until frame time catches up again.
        /// </summary>
        public void ResetTimers() { _startTime = Uno.Platform.System.GetSeconds(); }
        public AppHost(string windowName)
        {
            // Resolved once, at construction, against the process's current working directory.
            DataDirectory = System.IO.Path.GetFullPath("data");

            Text = windowName;
            ShowIcon = false;
            // These set the outer form size, frame included; Main copies Width and Height into
            // Window.Size.
            Width = 1280;
            Height = 720;
            CenterToScreen();

            // Reading Handle creates the native window, which the GL context needs before the form
            // is shown. Outside Windows, Mono's Forms runs on X11, whose display, screen and root
            // window it keeps in non-public fields.
            if (OpenTK.Configuration.RunningOnWindows)
                windowInfo = Utilities.CreateWindowsWindowInfo(this.Handle);
            else
            {
                var x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
                var flags = BindingFlags.Static | BindingFlags.NonPublic;
                windowInfo = Utilities.CreateX11WindowInfo((IntPtr)x11.GetField("DisplayHandle", flags).GetValue(null),
                    (int)x11.GetField("ScreenNo", flags).GetValue(null), this.Handle, (IntPtr)x11.GetField("RootWindow", flags).GetValue(null), IntPtr.Zero);
            }
            // The context must be current on this thread before LoadAll can fetch the GL entry
            // points. Run makes it current again before the loop.
            context = new OpenTK.Graphics.GraphicsContext(OpenTK.Graphics.GraphicsMode.Default, windowInfo);
            context.MakeCurrent(windowInfo);
            context.LoadAll();

            // Each pointer event carries the Forms client-area position and no modifier keys.
            MouseDown += (object sender, MouseEventArgs e) =>
            {
                Uno.Application.Window.OnPointerDown(new PointerEventArgs(ToUnoPointerButton(e.Button), new Uno.Float2(e.X, e.Y), default(Uno.Platform.Keys)));
            };
            MouseUp += (object sender, MouseEventArgs e) =>
            {
                Uno.Application.Window.OnPointerUp(new PointerEventArgs(ToUnoPointerButton(e.Button), new Uno.Float2(e.X, e.Y), default(Uno.Platform.Keys)));
            };
            MouseMove += (object sender, MouseEventArgs e) =>
            {
                Uno.Application.Window.OnPointerMove(new PointerEventArgs(ToUnoPointerButton(e.Button), new Uno.Float2(e.X, e.Y), default(Uno.Platform.Keys)));
            };
            MouseWheel += (object sender, MouseEventArgs e) =>
            {
                Uno.Application.Window.OnPointerWheel(new PointerEventArgs(ToUnoPointerButton(e.Button), new Uno.Float2(e.X, e.Y), default(Uno.Platform.Keys)));
            };
            // Key codes are translated by UnoKeysFromFormsKeys.
            KeyDown += (object sender, System.Windows.Forms.KeyEventArgs e) =>
            {
                Uno.Application.Window.OnKeyDown(new Uno.Platform.KeyEventArgs(UnoKeysFromFormsKeys(e.KeyCode)));
            };
            KeyUp += (object sender, System.Windows.Forms.KeyEventArgs e) =>
            {
                Uno.Application.Window.OnKeyUp(new Uno.Platform.KeyEventArgs(UnoKeysFromFormsKeys(e.KeyCode)));
            };
            PreviewKeyDown += (object sender, PreviewKeyDownEventArgs e) =>
            {
                //Ensure arrow keys are treated as regular key events
                e.IsInputKey = true;
            };

            // Backbuffer returns null until the next line assigns it.
            Show();

            _backbuffer = new BackbufferImpl();
        }

        /// <summary>
        /// Converts stopwatch milliseconds to seconds, so readings move in whole milliseconds; for
        /// example, 1234 ms gives 1.234.
        /// </summary>
        public double GetSeconds() { return sw.ElapsedMilliseconds / 1000.0; }

        /// <summary>
        /// Blocks until the form closes. If the loop throws, the exception stops it and its message
        /// is shown. Either way the method ends the process with Environment.Exit(0), so the
        /// Initialized handler that calls it never returns to Application.Run.
        /// </summary>
        public void Run(Uno.Application app)
        {
            try
            {
                var done = false;
                // FormClosed runs from inside DoEvents, so the loop sees the flag at its next
                // check.
                FormClosed += delegate { done = true; };

                sw.Start();

                // Starts at 0, so the first FrameInterval equals the whole clock reading at the
                // first frame.
                var currentFrameTime = 0.0;
                context.MakeCurrent(this.windowInfo);

                while (!done)
                {
                   // Refreshed every frame so the backbuffer size and the viewport flip follow
                   // window resizes. The drawable area is the client area, inside the frame.
                   _backbuffer.SetSize(new Uno.Int2(this.ClientSize.Width, this.ClientSize.Height));

                    var newFrameTime = Uno.Platform.System.GetSeconds();
                    _frameInterval = newFrameTime - currentFrameTime;
                    currentFrameTime = newFrameTime;

                    _frameTime = newFrameTime - _startTime;

                    // Runs FixedUpdate once per interval until fixed time reaches or passes frame
                    // time. With a 1/60 s interval and a frame time of 0.04 s from zero, it runs
                    // at 0, 0.0167 and 0.0333, then stops with _fixedTime near 0.05.
                    while(_fixedTime < _frameTime)
                    {
                        app.FixedUpdate();
                        _fixedTime += _fixedInterval;
                    }

                    // Update runs once per frame after all of the frame's fixed steps.
                    app.Update();

                    // The setter binds framebuffer 0 and resets the viewport only when the target
                    // changes. The next line therefore sets the viewport to the client size every
                    // frame, so it follows resizes while the backbuffer stays bound.
                    Uno.Application.RenderTarget = _backbuffer; // go to backbuffer
                    Uno.Application.Viewport = new Uno.Recti(0, 0, this.ClientSize.Width, this.ClientSize.Height);

                    // Only Application.ClearColor is applied here. The depth buffer clears to
                    // whatever value glClearDepth last set.
                    GL.ClearColor(
                        Uno.Application.ClearColor.X, 
                        Uno.Application.ClearColor.Y, 
                        Uno.Application.ClearColor.Z, 
                        Uno.Application.ClearColor.W);
                    GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit | ClearBufferMask.StencilBufferBit);

                    app.Draw();

                    // A window closed during this frame has no drawable left to present.
                    if (!done)
                        context.SwapBuffers();
                    // Window messages are handled here, between frames. That is where the input
                    // handlers, SizeChanged and FormClosed run.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch(Exception e)
            {
                // After the message box the method falls through to Environment.Exit.
                System.Windows.Forms.MessageBox.Show(e.Message, "Unhandled Exception");
            }

            Environment.Exit(0);
        }

        /// <summary>
        /// Sets everything up but does not start the loop; that happens when Application.Run raises
        /// Initialized with the application as sender. If a step throws, the message is shown and
        /// the steps after it are not registered.
        /// </summary>
        public static void Main(string windowName)
        {
            try
            {
                var appHost = new AppHost(windowName);

                // A new Window becomes Application.Window. Setting Impl on the next line routes
                // its size, title, fullscreen and close calls to the explicit IWindowImpl members
                // below.
                Uno.Application.ProvideStaticImplementation(appHost, appHost, new Window());
                Uno.Application.Window.Impl = appHost;

                // Needed for fullscreen window size
                Action sizeChanged = delegate
                {
                    // Copies the outer form size, borders included, into Window.Size. It runs once
                    // right away so Window.Size is set before the first frame.
                    Uno.Application.Window.Size = new Uno.Int2(appHost.Width, appHost.Height);
                };
                appHost.SizeChanged += delegate { sizeChanged(); };
                sizeChanged();

                // The reverse direction: a Resize of the Uno window sets the form's size from
                // Window.Size.
                Uno.Application.Window.Resize += (sender, e) => appHost.Size = new System.Drawing.Size(Uno.Application.Window.Size.X, Uno.Application.Window.Size.Y);
                Uno.Platform.AppBundleCache.ProvideStaticImplementation(appHost);
                Uno.Platform.System.ProvideStaticImplementation(appHost, appHost);

                Uno.Application.Initialized += delegate (object o, System.EventArgs e)
                {
                    // Application.Run raises Initialized with itself as sender, so o is the
                    // running application.
                    appHost.Run(o as Uno.Application);
                };
            }
            catch(Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Unhandled Exception");
            }
        }
        /// <summary>
        /// Only single left, middle or right buttons map to a button. Combinations of several
        /// buttons, other buttons and no button, as in a plain MouseMove, all give None.
        /// </summary>
        Uno.Platform.PointerButtons ToUnoPointerButton(MouseButtons mb)
        {
            switch (mb)
            {
			case MouseButtons.Left:
                return PointerButtons.Left;
			case MouseButtons.Middle:
                return PointerButtons.Middle;
            case MouseButtons.Right:
                return PointerButtons.Right;
            }
            return PointerButtons.None;
        }

        /// <summary>
        /// Takes the KeyCode, without modifier bits, so that W pressed with Shift is still W and
        /// Shift, Control and Alt (Menu, numbered as AltKey) arrive as keys of their own.
        /// </summary>
        Uno.Platform.Keys UnoKeysFromFormsKeys(System.Windows.Forms.Keys key)
        {
            switch(key)
            {
			case System.Windows.Forms.Keys.Back:
                return Uno.Platform.Keys.Backspace;

			case System.Windows.Forms.Keys.Tab:
                return Uno.Platform.Keys.Tab;

			case System.Windows.Forms.Keys.Return:
                return Uno.Platform.Keys.Enter;

			case System.Windows.Forms.Keys.ShiftKey:
				return Uno.Platform.Keys.ShiftKey;

			case System.Windows.Forms.Keys.ControlKey:
				return Uno.Platform.Keys.ControlKey;

			case System.Windows.Forms.Keys.Pause:
                return Uno.Platform.Keys.Break;

			case System.Windows.Forms.Keys.Capital:
                return Uno.Platform.Keys.CapsLock;

			case System.Windows.Forms.Keys.Escape:
                return Uno.Platform.Keys.Escape;

			case System.Windows.Forms.Keys.Space:
                return Uno.Platform.Keys.Space;

			case System.Windows.Forms.Keys.Prior:
                return Uno.Platform.Keys.PageUp;

			case System.Windows.Forms.Keys.Next:
                return Uno.Platform.Keys.PageDown;

			case System.Windows.Forms.Keys.End:
                return Uno.Platform.Keys.End;

			case System.Windows.Forms.Keys.Home:
                return Uno.Platform.Keys.Home;

			case System.Windows.Forms.Keys.Left:
                return Uno.Platform.Keys.Left;

			case System.Windows.Forms.Keys.Up:
                return Uno.Platform.Keys.Up;

			case System.Windows.Forms.Keys.Right:
                return Uno.Platform.Keys.Right;

			case System.Windows.Forms.Keys.Down:
                return Uno.Platform.Keys.Down;

			case System.Windows.Forms.Keys.Insert:
                return Uno.Platform.Keys.Insert;

			case System.Windows.Forms.Keys.Delete:
                return Uno.Platform.Keys.Delete;

			case System.Windows.Forms.Keys.LWin:
			case System.Windows.Forms.Keys.RWin:
                return Uno.Platform.Keys.OSKey;

			case System.Windows.Forms.Keys.LMenu:
			case System.Windows.Forms.Keys.RMenu:
                return Uno.Platform.Keys.AltKey;

			case System.Windows.Forms.Keys.NumPad0:
                return Uno.Platform.Keys.NumPad0;

			case System.Windows.Forms.Keys.NumPad1:
                return Uno.Platform.Keys.NumPad1;

			case System.Windows.Forms.Keys.NumPad2:
                return Uno.Platform.Keys.NumPad2;

			case System.Windows.Forms.Keys.NumPad3:
                return Uno.Platform.Keys.NumPad3;

			case System.Windows.Forms.Keys.NumPad4:
                return Uno.Platform.Keys.NumPad4;

			case System.Windows.Forms.Keys.NumPad5:
                return Uno.Platform.Keys.NumPad5;

			case System.Windows.Forms.Keys.NumPad6:
                return Uno.Platform.Keys.NumPad6;

			case System.Windows.Forms.Keys.NumPad7:
                return Uno.Platform.Keys.NumPad7;

			case System.Windows.Forms.Keys.NumPad8:
                return Uno.Platform.Keys.NumPad8;

			case System.Windows.Forms.Keys.NumPad9:
                return Uno.Platform.Keys.NumPad9;

			case System.Windows.Forms.Keys.F1:
                return Uno.Platform.Keys.F1;

			case System.Windows.Forms.Keys.F2:
                return Uno.Platform.Keys.F2;

			case System.Windows.Forms.Keys.F3:
                return Uno.Platform.Keys.F3;

			case System.Windows.Forms.Keys.F4:
                return Uno.Platform.Keys.F4;

			case System.Windows.Forms.Keys.F5:
                return Uno.Platform.Keys.F5;

			case System.Windows.Forms.Keys.F6:
                return Uno.Platform.Keys.F6;

			case System.Windows.Forms.Keys.F7:
                return Uno.Platform.Keys.F7;

			case System.Windows.Forms.Keys.F8:
                return Uno.Platform.Keys.F8;

			case System.Windows.Forms.Keys.F9:
                return Uno.Platform.Keys.F9;

			case System.Windows.Forms.Keys.F10:
                return Uno.Platform.Keys.F10;

			case System.Windows.Forms.Keys.F11:
                return Uno.Platform.Keys.F11;

			case System.Windows.Forms.Keys.F12:
                return Uno.Platform.Keys.F12;

            }

            // Keys not listed above are cast as they are, so letters and digits reuse their Forms
            // numeric value as the Uno key.
            return (Uno.Platform.Keys)key;
        }
   
        public string DataDirectory { get; set; }

        public void PrintLine(string line)
        {
            Console.WriteLine(line);
        }

        public void Alert(string alert)
        {
            System.Windows.Forms.MessageBox.Show(alert);
        }

        public event Action<Uno.Application> MainEntered;
        public void OnRunEntered(Uno.Application app)
        {
            if (MainEntered != null)
                MainEntered(app);
        }

        /// <summary>
        /// Reading with no target set falls back to Backbuffer. Setting acts only on a change: a
        /// Framebuffer binds its GL handle, the backbuffer binds 0, and any other target type binds
        /// nothing.
        /// </summary>
        public Uno.Graphics.RenderTarget RenderTarget
        {
            get
            {
                if (_renderTarget == null)
                    _renderTarget = Backbuffer;
                return _renderTarget;
            }
            set
            {
                if (value != _renderTarget)
                {
                    _renderTarget = value;

                    var fbo = _renderTarget as Framebuffer;
                    if (fbo != null)
                    {
                        OpenGL.Entrypoints.glBindFramebuffer(OpenGL.FramebufferTarget.Framebuffer, fbo.GLHandle);
                    }
                    else if (_renderTarget is BackbufferImpl)
                    {
                        OpenGL.Entrypoints.glBindFramebuffer(OpenGL.FramebufferTarget.Framebuffer, 0);
                    }

                    // This must come after _renderTarget is assigned. The Viewport setter reads
                    // the target height through Uno.Application.RenderTarget, which Main wires to
                    // this object, so it must see the new target.
                    Viewport = new Uno.Recti(0, 0, _renderTarget.Size.X, _renderTarget.Size.Y);
                }
            }
        }

        Uno.Graphics.RenderTarget _renderTarget;


        public Uno.Recti Viewport
        {
            get
            {
                // Defaults lazily to the whole current target until a viewport is set.
                if (!_viewport.HasValue)
                    _viewport = new Uno.Recti(0, 0, RenderTarget.Size.X, RenderTarget.Size.Y);
                return _viewport.Value;
            }
            set
            {
                // Negative sizes clamp to 0.
                value.Size = new Uno.Int2(System.Math.Max(value.Size.X, 0), System.Math.Max(value.Size.Y, 0));
                _viewport = value;
                // GL counts y from the bottom, so the rect's Bottom is flipped against the target
                // height. For example, Bottom 300 on a 720-high target gives a GL y of 420.
                OpenGL.Entrypoints.glViewport(value.Left, Uno.Application.RenderTarget.Size.Y - value.Bottom, value.Size.X, value.Size.Y);
            }
        }
        /// <summary>
        /// Null until first read or set.
        /// </summary>
        System.Nullable<Uno.Recti> _viewport;

        public bool Confirm(string message)
        {
            return System.Windows.Forms.MessageBox.Show(message, "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public void Log(string line)
        {
            Console.WriteLine(line);
        }

        #region BackbufferImpl

        /// <summary>
        /// Stands for the window's default framebuffer. Run sets its size from the client area each
        /// frame, and the size is (0, 0) before the first frame.
        /// </summary>
        private class BackbufferImpl : RenderTarget
        {
            Uno.Int2 _size;

            public void SetSize(Uno.Int2 size)
            {
                _size = size;
            }

            public override Uno.Int2 Size { get { return _size; } }
            public override bool HasDepth { get { return true; } }

            public override void Clear(Uno.Float4 color, float depth)
            {
                ClearFramebuffer(0, color, depth); // the backbuffer, then back to whatever we had before
            }
        }

        #endregion

        #region Uno.Platform.Window.IWindowImpl

        bool fullscreen;
        /// <summary>
        /// Uses the outer form size, the same measure Main copies into Window.Size.
        /// </summary>
        Uno.Int2 Uno.Platform.Window.IWindowImpl.Size
        {
            get { return new Uno.Int2(Width, Height); }
            set
            {
                Width = value.X;
                Height = value.Y;
            }
        }

        bool Uno.Platform.Window.IWindowImpl.Fullscreen
        {
            get { return fullscreen; }
            set
            {
                fullscreen = value;
                // Fullscreen means borderless and maximized. Leaving it sets a FixedSingle border,
                // which cannot be drag-resized, rather than the form's initial Sizable style.
                if (fullscreen)
                {
                    FormBorderStyle = FormBorderStyle.None;
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    FormBorderStyle = FormBorderStyle.FixedSingle;
                    WindowState = FormWindowState.Normal;
                }
            }
        }

        string Uno.Platform.Window.IWindowImpl.Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Closing raises FormClosed, which sets Run's done flag. The current frame finishes
        /// without swapping, and the process then exits.
        /// </summary>
        void Uno.Platform.Window.IWindowImpl.Close()
        {
            Close();
        }
        #endregion
    }
}
