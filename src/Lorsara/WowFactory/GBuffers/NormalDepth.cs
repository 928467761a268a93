/*
 * Two G-buffer targets, each locking an RGBA8888 framebuffer with depth-stencil, clearing it, and
 * pushing its own pass and render target so that draws between Begin and End land in it.
 * NormalDepth also records the camera's near and far frustum corners from the inverse projection.
 * The order is Begin, then End to flush and pop in reverse order, and Texture is read before
 * EndFrame releases the framebuffer.
 */
using Uno;
using Uno.Scenes;
using Uno.Graphics;
using Uno.IO;

namespace Lorsara.WowFactory.GBuffers
{
	public class NormalDepth
	{
		readonly NormalDepthPass _normalDepthPass;
		FrustumCorners _frustumCorners;
		Framebuffer _framebuffer;
		public NormalDepth ()
		{
			_normalDepthPass = new NormalDepthPass ();
		}
		public Float4x4 Near { get { return _frustumCorners.NearCorners; } }
		public Float4x4 Far { get { return _frustumCorners.FarCorners; } }
		public Texture2D Texture { get { return _framebuffer.ColorBuffer0; } }
		public void Begin (DrawContext c)
		{
			// The corners are rebuilt on each Begin, so Near and Far follow the camera seen at the
			// latest Begin.
			_frustumCorners = new FrustumCorners (c.Camera.InverseProjection);
			_framebuffer = c.LockRectFramebuffer (
				Format.RGBA8888,
				depthStencil: true
			);
			// Cleared to a normal facing -Z at the far plane, so pixels nothing draws onto read as
			// empty background at maximum depth; the buffer keeps depth as 0..1 from near to far.
			_framebuffer.Clear (BufferPacker.PackNormalDepth (
				new Float3 (0, 0, -1),
				1.0f
			), 1.0f);
			c.PushPass (_normalDepthPass);
			c.PushRenderTarget (_framebuffer);
		}
		public void End (DrawContext c)
		{
			// Flushing comes first so that batched draws still reach this framebuffer under this
			// pass before both are popped.
			c.Flush ();
			c.PopRenderTarget ();
			c.PopPass ();
		}
		public void EndFrame (DrawContext c)
		{
			// Texture stays usable only until this release.
			c.ReleaseFramebuffer (_framebuffer);
		} 
	}
	public class DiffuseShininess
	{
		readonly DiffuseShininessPass _diffuseShininessPass;
		Framebuffer _framebuffer;
		public DiffuseShininess ()
		{
			_diffuseShininessPass = new DiffuseShininessPass ();
		}
		public Texture2D Texture { get { return _framebuffer.ColorBuffer0; } }
		public Framebuffer Framebuffer { get { return _framebuffer; } }
		public void Begin (DrawContext c)
		{
			_framebuffer = c.LockRectFramebuffer (
				Format.RGBA8888,
				depthStencil: true
			);
			// Unlike NormalDepth, this buffer is cleared to the application's clear colour, and
			// depth is reset to 1.
			_framebuffer.Clear (Application.ClearColor, 1.0f); 
			c.PushPass (_diffuseShininessPass);
			c.PushRenderTarget (_framebuffer);
		}
		public void End (DrawContext c)
		{
			c.Flush ();
			c.PopRenderTarget ();
			c.PopPass ();
		}
		public void EndFrame (DrawContext c)
		{
			c.ReleaseFramebuffer (_framebuffer);
		} 
	}
}
