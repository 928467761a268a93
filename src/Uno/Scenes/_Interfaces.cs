/*
 * Declares the scene's contracts: a visitor with one overload per light type, update,
 * fixed-update, flush and draw hooks, event handling and traversal. INode bundles drawing,
 * designer drawing, event handling, traversal and initialization with notifications when it is
 * added to or removed from a parent. Components get notified when they are attached to or detached
 * from an entity.
 */
using Uno.Scenes;
using Uno.Scenes.Batching;

namespace Uno.Scenes
{
	public interface ILightVisitor
	{
		void Visit(Light light, Context c);
		void Visit(PointLight light, Context c);
		void Visit(DirectionalLight light, Context c);
		void Visit(SpotLight light, Context c);
		void Visit(EnvironmentLight light, Context c);
	}

	public interface IUpdate
	{
		void Update();
	}

	public interface IFixedUpdate
	{
		void FixedUpdate();
	}

	public interface IFlush
	{
		void Flush(DrawContext dc);
	}

	public interface IDraw
	{
		void Draw(DrawContext dc);
	}

	public delegate void DrawOperation(DrawContext dc, object operation);

	public interface IDesignerDraw
	{
		void DesignerDraw(DrawContext dc);
	}

	public interface IHandleEvent
	{
		bool HandleEvent(Context c);
	}

	public interface ITraverse
	{
		bool Traverse( Predicate<object, Context> visit, Context c );
	}

	public interface INode : IDraw, IDesignerDraw, IHandleEvent, ITraverse, IInitialize
	{
		void OnAdded(object parent);
		void OnRemoved(object parent);
	}

	public interface IComponent
	{
		void OnAttached(object entity);
		void OnDetached(object entity);
	}
}
