using System;
using Uno.Collections;

namespace Uno.Scenes
{
	/// <summary>
	/// A node made of components. Its components draw, designer draw and handle events first,
	/// in the order they were added, then its children.
	/// </summary>
	public class Entity : Node
	{
		readonly ComponentCollection _components;

		public Entity()
		{
			_components = new ComponentCollection(this);
		}

		public ComponentCollection Components
		{
			get { return _components; }
		}

		/// <summary>
		/// The entity this one was added to, or null at the top of the entity tree.
		/// </summary>
		public Entity Parent { get; private set; }

		/// <summary>
		/// The first component of each kind, or null when there is none.
		/// </summary>
		public Transform Transform { get { return _components.First<Transform>(); } }
		public MeshRenderer MeshRenderer { get { return _components.First<MeshRenderer>(); } }
		public Camera Camera { get { return _components.First<Camera>(); } }

		public override void Draw(DrawContext dc)
		{
			_components.Each<IDraw>(component => component.Draw(dc));
			base.Draw(dc);
		}

		public override void DesignerDraw(DrawContext dc)
		{
			_components.Each<IDesignerDraw>(component => component.DesignerDraw(dc));
			base.DesignerDraw(dc);
		}

		public override bool HandleEvent(Context c)
		{
			bool handled = false;
			_components.Each<IHandleEvent>(component => handled |= component.HandleEvent(c));
			return base.HandleEvent(c) | handled;
		}

		public override void OnAdded(object parent)
		{
			Parent = parent as Entity;
		}

		public override void OnRemoved(object parent)
		{
			Parent = null;
		}
	}

	public class ComponentCollection
	{
		readonly Entity _entity;
		readonly List<Component> _items = new List<Component>();

		internal ComponentCollection(Entity entity)
		{
			_entity = entity;
		}

		public void Add(Component component)
		{
			_items.Add(component);
			component.Entity = _entity;
		}

		/// <summary>
		/// Calls action for each component that is a T, in the order they were added.
		/// </summary>
		public void Each<T>(Action<T> action)
		{
			for (int i = 0; i < _items.Count; i++)
				if (_items[i] is T)
					action((T)(object)_items[i]);
		}

		public void Each<T>(Action<T, Context> action, Context c)
		{
			Each<T>(component => action(component, c));
		}

		internal T First<T>() where T : Component
		{
			for (int i = 0; i < _items.Count; i++)
				if (_items[i] is T)
					return (T)_items[i];
			return null;
		}
	}

	/// <summary>
	/// A part of an entity.
	/// </summary>
	public class Component : Extendable
	{
		public Entity Entity { get; internal set; }

		/// <summary>
		/// The transform of the entity, or null without one.
		/// </summary>
		public virtual Transform Transform
		{
			get { return Entity != null ? Entity.Transform : null; }
		}
	}
}
