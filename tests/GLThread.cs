using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

/// Runs test code on the one thread that holds the GL context of the program's own host, made by
/// AppHost.Main as the program makes it. Run it under Xvfb.
static class GLThread
{
    static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

    static GLThread()
    {
        var ready = new ManualResetEventSlim();
        new Thread(() =>
        {
            UnoRuntime.AppHost.Main("MiveLix tests");
            // Without the host's loop attached, an app's Run returns at once (Program.Main's too).
            typeof(Uno.Application).GetField("Initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            ready.Set();
            foreach (var action in Work.GetConsumingEnumerable())
                action();
        }) { IsBackground = true }.Start();
        ready.Wait();
    }

    static bool _registered;

    /// Program.Main's registrations (assets, programs), made once on this thread as the program
    /// makes them; tests that draw with the program's shaders call this first.
    public static void Register()
    {
        if (_registered) return;
        _registered = true;
        Program.Main();
    }

    public static void Run(Action action)
    {
        Exception error = null;
        var done = new ManualResetEventSlim();
        Work.Add(() =>
        {
            try { action(); }
            catch (Exception e) { error = e; }
            done.Set();
        });
        done.Wait();
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
    }

    /// A frame clock of the test's own.
    public class Clock : Uno.Platform.IApplicationTime
    {
        public double FrameTime { get; set; }
        public double FrameInterval { get; set; }
        public double FixedTime { get { return 0; } }
        public double FixedInterval { get; set; }
    }

    /// Runs body, on this thread, with the clock in place of the host's, then gives the host's
    /// clock back.
    public static void WithClock(Clock clock, Action body)
    {
        var host = (UnoRuntime.AppHost)Uno.Application.Window.Impl;
        var window = Uno.Application.Window;
        Uno.Application.ProvideStaticImplementation(clock, host, window);
        try { body(); }
        finally { Uno.Application.ProvideStaticImplementation(host, host, window); }
    }
}
