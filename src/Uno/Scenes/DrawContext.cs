using Uno.Collections;
using Uno.Graphics;
using Uno.Scenes.Utilities;

namespace Uno.Scenes
{
	/// <summary>
	/// The state a draw passes down the tree: the pass, the camera, the render target, the lights'
	/// environment, and framebuffers lent from a pool shared by all draw contexts. Clear starts a
	/// new frame.
	/// </summary>
	public class DrawContext : Context
	{
		static readonly List<Framebuffer> _freeFramebuffers = new List<Framebuffer>();
		static readonly DefaultPass _defaultPass = new DefaultPass();

		readonly List<Pass> _passes = new List<Pass>();
		readonly List<RenderTarget> _previousTargets = new List<RenderTarget>();
		readonly List<Temporal<Framebuffer>> _temporals = new List<Temporal<Framebuffer>>();

		public DrawContext()
		{
			Environment = new SceneEnvironment();
			AllowDrawGizmos = true;
		}

		public SceneEnvironment Environment { get; private set; }
		public bool AllowDrawGizmos { get; set; }

		/// <summary>
		/// The pass being drawn; a DefaultPass when none has been pushed.
		/// </summary>
		public Pass Pass
		{
			get { return _passes.Count > 0 ? _passes[_passes.Count - 1] : _defaultPass; }
		}

		public void PushPass(Pass pass)
		{
			_passes.Add(pass);
		}

		public void PopPass()
		{
			_passes.RemoveAt(_passes.Count - 1);
		}

		public RenderTarget RenderTarget
		{
			get { return Application.RenderTarget; }
		}

		/// <summary>
		/// Binds target with a viewport over all of it; PopRenderTarget binds the previous one again.
		/// </summary>
		public void PushRenderTarget(Framebuffer target)
		{
			_previousTargets.Add(Application.RenderTarget);
			Application.RenderTarget = target;
		}

		public void PopRenderTarget()
		{
			var previous = _previousTargets[_previousTargets.Count - 1];
			_previousTargets.RemoveAt(_previousTargets.Count - 1);
			Application.RenderTarget = previous;
		}

		/// <summary>
		/// A framebuffer of this size and kind that nobody else holds until it is released.
		/// </summary>
		public Framebuffer LockFramebuffer(Int2 size, Format format, bool depthStencil)
		{
			for (int i = 0; i < _freeFramebuffers.Count; i++)
			{
				var fb = _freeFramebuffers[i];
				if (fb.Size.X == size.X && fb.Size.Y == size.Y && fb.HasDepth == depthStencil)
				{
					_freeFramebuffers.RemoveAt(i);
					return fb;
				}
			}
			return new Framebuffer(size, format, depthStencil);
		}

		public Framebuffer LockFramebuffer(int width, int height, Format format, bool depthStencil)
		{
			return LockFramebuffer(new Int2(width, height), format, depthStencil);
		}

		/// <summary>
		/// A framebuffer the size of the current render target.
		/// </summary>
		public Framebuffer LockRectFramebuffer(Format format, bool depthStencil)
		{
			return LockFramebuffer(RenderTarget.Size, format, depthStencil);
		}

		public void ReleaseFramebuffer(Framebuffer fb)
		{
			if (!_freeFramebuffers.Contains(fb))
				_freeFramebuffers.Add(fb);
		}

		/// <summary>
		/// A framebuffer lent for lifeFrames frames, released when its life runs out.
		/// </summary>
		public Temporal<Framebuffer> GetTemporalFramebuffer(int width, int height, Format format, bool depthStencil, int lifeFrames)
		{
			var temporal = new Temporal<Framebuffer>(LockFramebuffer(width, height, format, depthStencil), lifeFrames, ReleaseFramebuffer);
			_temporals.Add(temporal);
			return temporal;
		}

		/// <summary>
		/// Hands the work queued so far to the flushers this context carries as extension values.
		/// </summary>
		public void Flush()
		{
			foreach (var value in ExtensionValues)
			{
				var flush = value as IFlush;
				if (flush != null)
					flush.Flush(this);
			}
		}

		/// <summary>
		/// Ends the frame: the stacks empty and every temporal object ages by one frame.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			_passes.Clear();
			_previousTargets.Clear();
			_temporals.RemoveAll(temporal => !temporal.Age());
		}
	}

	/// <summary>
	/// What is being drawn; a pass is told apart by its type.
	/// </summary>
	public class Pass
	{
	}

	/// <summary>
	/// Drawing straight to the target, lit by the draw context's environment.
	/// </summary>
	public class DefaultPass : Pass
	{
	}

	/// <summary>
	/// The light of the default pass.
	/// </summary>
	public class SceneEnvironment
	{
		public Float3 LightDirection = new Float3(0, -1, 0);
		public Float3 DiffuseLightColor = new Float3(1);
		public Float3 AmbientLightColor = new Float3(0);
	}
}
