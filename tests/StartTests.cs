using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

/// The README's start: the program from its output folder, as a child process on the test run's X
/// display (Xvfb), with the placeholder data.
public class StartTests
{
    [Fact]
    public void DemoStartsDrawsFramesAndEscapeEndsItWithExitCodeZero()
    {
        var exe = typeof(FlowerScene).Assembly.Location;
        var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
        {
            WorkingDirectory = Path.GetDirectoryName(exe),
            UseShellExecute = false,
            RedirectStandardError = true
        };
        using (var demo = Process.Start(start))
        {
            var stderr = new StringBuilder();
            demo.ErrorDataReceived += (sender, e) =>
            {
                // Mono's X11 keyboard set-up (X11Keyboard.SetupXIM) declares XSetLocaleModifiers'
                // string result as a bool, now and then (about one start in twenty here) reads it
                // as a failure and says so; the window then only goes without an input method.
                if (e.Data != "Could not set X locale modifiers") stderr.Append(e.Data);
            };
            demo.BeginErrorReadLine();
            try
            {
                // The scene sets this title once every asset is loaded and all programs compiled.
                Assert.Equal(0, XDoTool("search --sync --name \"^Lorsara - Expontential Growth$\""));
                Thread.Sleep(3000);
                // An exception in a frame ends the loop with this message box.
                Assert.NotEqual(0, XDoTool("search --name \"^Unhandled Exception$\""));
                XDoTool("search --name \"^Lorsara - Expontential Growth$\" windowfocus --sync key Escape");
                Assert.True(demo.WaitForExit(60000));
            }
            finally
            {
                if (!demo.HasExited) demo.Kill();
            }
            demo.WaitForExit();
            Assert.Equal(0, demo.ExitCode);
            Assert.Equal("", stderr.ToString());
        }
    }

    static int XDoTool(string arguments)
    {
        using (var tool = Process.Start(new ProcessStartInfo("timeout", "120 xdotool " + arguments) { UseShellExecute = false }))
        {
            tool.WaitForExit();
            return tool.ExitCode;
        }
    }
}
