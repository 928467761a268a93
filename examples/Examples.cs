using System;
using Uno;
using Uno.Geometry;
using Uno.Graphics;
using Uno.Net;
using Uno.Platform;
using Uno.Scenes;
using Uno.Scenes.Designer;
using Uno.Scenes.Designer.Gizmos;
using Uno.UI;

/// Usage: mono MiveLix.Examples.exe <part> <arguments>, one part an example.
static class Examples
{
    static int Main(string[] args)
    {
        switch (args.Length > 0 ? args[0] : "")
        {
            case "http" when args.Length > 1:
                Http(args[1]);
                return 0;
            case "designer":
                Designer();
                return 0;
            case "ui":
                Layout();
                return 0;
            default:
                Console.Error.WriteLine("usage: MiveLix.Examples.exe http <url> | designer | ui");
                return 1;
        }
    }

    /// Uno.Net: a GET of the URL, then a POST of a body to it, each answer's status, Content-Type
    /// header and content printed.
    static void Http(string url)
    {
        var client = new HttpClient(url);
        Print(client.Execute(new HttpRequest { Resource = "", Method = HttpMethod.Get }));
        var post = new HttpRequest { Resource = "", Method = HttpMethod.Post, Body = "Hello from MiveLix" };
        post.Headers.Add("Content-Type", "text/plain; charset=utf-8");
        Print(client.Execute(post));
    }

    static void Print(HttpResponse response)
    {
        Console.WriteLine("{0} {1}", (int)response.StatusCode, response.StatusCode);
        Console.WriteLine("Content-Type: {0}", response.ContentType);
        Console.WriteLine(response.Content);
    }

    /// A component that answers the document's hit test inside the unit box around its entity.
    class Pickable : Component, IHandleEvent
    {
        public bool HandleEvent(Context c)
        {
            float distance;
            if (c.EventType == EventType.HitTest && Collision.RayIntersectsBox(c.GetObjectRay(Transform), new Box(new Float3(-1), new Float3(1)), out distance))
                c.Hit(this);
            return false;
        }
    }

    /// Uno.Scenes.Designer: a ContextManager over a document with one entity, which a click
    /// selects, and a TranslationGizmo on it; a drag along the gizmo's X axis moves the entity.
    /// The host's window gives the GL context and the 800x600 view is a framebuffer of it, so run
    /// it under Xvfb.
    static void Designer()
    {
        UnoRuntime.AppHost.Main("MiveLix designer example");
        Application.RenderTarget = new Framebuffer(new Int2(800, 600), Format.RGBA8888, true);

        var scene = new Scene();
        var entity = new Entity();
        entity.Components.Add(new Transform());
        entity.Components.Add(new Pickable());
        scene.Children.Add(entity);
        var gizmo = new TranslationGizmo { ActiveTransform = entity.Transform };
        scene.Children.Add(gizmo);

        var eye = new Entity();
        eye.Components.Add(new Transform { Position = new Float3(0, 0, 10) });
        eye.Components.Add(new Camera(60, 1, 1, 1000));
        var manager = new ContextManager { DocumentProxy = new DocumentProxy(scene), DesignerCamera = eye };

        Func<Float3, Float2> screen = p =>
        {
            var clip = Vector.TransformCoordinate(p, eye.Camera.ViewProjection);
            return new Float2((clip.X + 1) * 400, (1 - clip.Y) * 300);
        };
        Func<Float3, PointerEventArgs> at = p => new PointerEventArgs(PointerButtons.Left, screen(p), default(Keys));

        manager.SelectSingle(screen(new Float3(0)));
        Console.WriteLine("before: {0}", Print(entity.Transform.Position));
        // Onto the X axis, halfway along the handle, then pressed and dragged 2 units to the right.
        manager.OnPointerMove(at(new Float3(0.75f, 0, 0)));
        manager.OnPointerDown(at(new Float3(0.75f, 0, 0)));
        manager.OnPointerMove(at(new Float3(1.75f, 0, 0)));
        manager.OnPointerMove(at(new Float3(2.75f, 0, 0)));
        manager.OnPointerUp(at(new Float3(2.75f, 0, 0)));
        Console.WriteLine("after: {0}", Print(entity.Transform.Position));
    }

    static string Print(Float3 v)
    {
        return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", v.X, v.Y, v.Z);
    }

    /// A picture of 400x300, presented in whatever space it is given.
    class Picture : ContentPresenter
    {
        public override Float2 ContentSize { get { return new Float2(400, 300); } }
        public Float2 Fitted { get { return PresentSize; } }
    }

    /// Uno.UI: a DockPanel with a top bar 50 high and a filling picture, laid out in 800x600.
    /// Elements keep GL buffers, so this runs in the host's GL context (under Xvfb); the registry
    /// slot of their compositing program stays empty, as nothing is drawn.
    static void Layout()
    {
        UnoRuntime.AppHost.Main("MiveLix UI example");
        AppBundleRegistry.Init(256);

        var panel = new DockPanel();
        var bar = new UIElement { Height = 50 };
        bar.SetValue(DockPanel.Dock, Dock.Top);
        var picture = new Picture { FitMode = FitMode.Auto };
        panel.Children.Add(bar);
        panel.Children.Add(picture);
        panel.Measure(new Float2(800, 600));
        panel.Arrange(new Float2(0), new Float2(800, 600));

        Console.WriteLine("top bar: at {0}, {1}", Print(bar.ActualPosition), Print(bar.ActualSize));
        Console.WriteLine("picture: at {0}, {1}, fitted {2}", Print(picture.ActualPosition), Print(picture.ActualSize), Print(picture.Fitted));
    }

    static string Print(Float2 v)
    {
        return string.Format("({0:0.###}, {1:0.###})", v.X, v.Y);
    }
}
