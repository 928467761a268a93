namespace Uno.Platform
{
    /// <summary>The host's clock, for code that runs before or outside the frame loop.</summary>
    public static class System
    {
        static IApplicationPlatform _platform;

        /// <summary>The host gives itself both as platform and as frame time; the clock is the platform's.</summary>
        public static void ProvideStaticImplementation(IApplicationPlatform platform, IApplicationTime time)
        {
            _platform = platform;
        }

        public static double GetSeconds()
        {
            return _platform.GetSeconds();
        }
    }

    /// <summary>The host's services other than time and rendering.</summary>
    public interface IApplicationPlatform
    {
        /// <summary>The folder the app bundle's files are read from.</summary>
        string DataDirectory { get; }
        double GetSeconds();
    }

    public interface IApplicationTime
    {
        double FrameTime { get; }
        double FrameInterval { get; }
        double FixedTime { get; }
        double FixedInterval { get; set; }
    }

    public interface IApplicationRenderState
    {
        Uno.Graphics.RenderTarget Backbuffer { get; }
        Uno.Graphics.RenderTarget RenderTarget { get; set; }
        Recti Viewport { get; set; }
    }
}
