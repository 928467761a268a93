using Uno;
using Uno.Platform;
using Uno.Scenes;

/// <summary>
/// The demo's application: one FlowerScene, updated once a frame and drawn through the camera the
/// player flies (Camera1); the window's pointer and key events go to the scene's handlers.
/// </summary>
public class FlowerScene_App : Uno.Application
{
    readonly FlowerScene _scene;
    readonly DrawContext _drawContext = new DrawContext();

    public FlowerScene_App()
    {
        _scene = new FlowerScene();
        Window.PointerDown += (sender, e) => OnPointer(EventType.PointerDown, e);
        Window.PointerMove += (sender, e) => OnPointer(EventType.PointerMove, e);
        Window.PointerUp += (sender, e) => OnPointer(EventType.PointerUp, e);
        Window.KeyDown += (sender, e) => OnKey(EventType.KeyDown, e);
        Window.KeyUp += (sender, e) => OnKey(EventType.KeyUp, e);
    }

    void OnPointer(EventType type, PointerEventArgs e)
    {
        var c = new Context();
        c.EventType = type;
        c.PointCoord = e.Position;
        c.AbsolutePointCoord = e.Position;
        c.PushCamera(_scene.Camera1Camera);
        _scene.HandleEvent(c);
    }

    void OnKey(EventType type, KeyEventArgs e)
    {
        var c = new Context();
        c.EventType = type;
        c.Key = e.KeyCode;
        c.PushCamera(_scene.Camera1Camera);
        _scene.HandleEvent(c);
    }

    public override void Update()
    {
        _scene.Update();
    }

    public override void Draw()
    {
        _drawContext.PushCamera(_scene.Camera1Camera);
        _scene.Draw(_drawContext);
        // Ends the frame: the stacks empty and temporary framebuffers age.
        _drawContext.Clear();
    }
}
