/*
 * Declares blend modes, the kinds of scene events, and a callback that receives hit-test results.
 */
using Uno.Scenes;

namespace Uno.Scenes
{
    enum BlendMode
    {
        None,
        Add,
        Replace
    }

    public enum EventType
    {
        DesignerEvent,
        HitTest,
        PointerDown,
        PointerUp,
        PointerMove,
        KeyDown,
        KeyUp
    }

    public delegate void HitTestCallback( HitTestResult hit );
}
