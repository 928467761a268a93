/*
 * Scene node that renders its children into an offscreen framebuffer and exposes the result as
 * Texture. Draw resizes the framebuffer to Scale times the current render target, makes it the
 * target, clears it, draws the children through OnDraw and restores the previous target.
 */
using Uno;
using Uno.Scenes;
using Uno.Graphics;

namespace Lorsara.WowFactory
{
    public class RenderToTexture : Node
    {
	    Framebuffer _fb;
	    public Texture2D Texture
	    {
		    // Null until the first Draw has locked a framebuffer.
		    get { if (_fb == null) { return null; } else return _fb.ColorBuffer0; }
	    }
		public Framebuffer Framebuffer { get { return _fb; } }

		public Float2 Scale { get; set; }

		public RenderToTexture() { Scale = new Float2(1.0f); }

		public override void Draw(DrawContext dc)
	    {
	    	ResizeFramebuffer(dc);

		    dc.PushRenderTarget(_fb);

		    // Clears color to transparent black and depth to 1.
		    _fb.Clear(new Float4(0, 0, 0, 0), 1.0f);

		    OnDraw(dc);

	    	dc.PopRenderTarget();
	    }

	    /// <summary>
	    /// Called while this node's framebuffer is the active render target; subclasses can replace
	    /// child drawing.
	    /// </summary>
	    public virtual void OnDraw(DrawContext c)
	    {
		    if (HasChildren)
		    {
			    for (int i=0; i < Children.Count; ++i)
					Children[i].Draw(c);
		    }
	    }

		void ResizeFramebuffer(DrawContext dc)
	    {
			// Scale (0.5, 0.5) on a 1280x720 target gives 640x360; the cast truncates fractions.
			var size = new Int2((int)(Scale.X * dc.RenderTarget.Size.X), (int)(Scale.Y * dc.RenderTarget.Size.Y));

		    if (_fb != null)
		    {
			    if (_fb.Size.X == size.X && _fb.Size.Y == size.Y)
				    return;
		    }

		    if (_fb != null)
		    {
			    // The old framebuffer goes back to the context before a new one of the new size is
			    // locked.
			    dc.ReleaseFramebuffer(_fb);
		    }

		    _fb = dc.LockFramebuffer(size.X, size.Y, Format.RGBA8888, true);
	    }
    }
}
