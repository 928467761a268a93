using System;
using Uno.Collections;

namespace Uno.Scenes
{
	/// <summary>
	/// A node of the scene tree. Drawing, designer drawing and events pass on to the children in
	/// order; every child gets each event, and the node reports whether any of them handled it.
	/// </summary>
	public class Node : INode
	{
		NodeCollection<INode> _children;

		public NodeCollection<INode> Children
		{
			get { return _children ?? (_children = new NodeCollection<INode>(this)); }
		}

		public bool HasChildren
		{
			get { return _children != null && _children.Count > 0; }
		}

		public virtual void Draw(DrawContext dc)
		{
			for (int i = 0; HasChildren && i < _children.Count; i++)
				_children[i].Draw(dc);
		}

		public virtual void DesignerDraw(DrawContext dc)
		{
			for (int i = 0; HasChildren && i < _children.Count; i++)
				_children[i].DesignerDraw(dc);
		}

		public virtual bool HandleEvent(Context c)
		{
			bool handled = false;
			for (int i = 0; HasChildren && i < _children.Count; i++)
				handled |= _children[i].HandleEvent(c);
			return handled;
		}

		/// <summary>
		/// Visits this node, then its children depth first, until a visit returns true; returns
		/// whether one did.
		/// </summary>
		public virtual bool Traverse(Predicate<object, Context> visit, Context c)
		{
			if (visit(this, c))
				return true;
			for (int i = 0; HasChildren && i < _children.Count; i++)
				if (_children[i].Traverse(visit, c))
					return true;
			return false;
		}

		/// <summary>
		/// Calls action for every node of type T below this one.
		/// </summary>
		public void TraverseType<T>(Action<T, Context> action, Context c)
		{
			Predicate<object, Context> visit = (node, context) =>
			{
				if (node is T)
					action((T)node, context);
				return false;
			};
			for (int i = 0; HasChildren && i < _children.Count; i++)
				_children[i].Traverse(visit, c);
		}

		public virtual void Initialize()
		{
		}

		public virtual void OnAdded(object parent)
		{
		}

		public virtual void OnRemoved(object parent)
		{
		}
	}

	/// <summary>
	/// The children of a node; each child is told when it is added to or removed from its owner.
	/// </summary>
	public class NodeCollection<T> where T : INode
	{
		readonly object _owner;
		readonly List<T> _items = new List<T>();

		public NodeCollection(object owner)
		{
			_owner = owner;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public T this[int index]
		{
			get { return _items[index]; }
		}

		public void Add(T item)
		{
			_items.Add(item);
			item.OnAdded(_owner);
		}

		public void Remove(T item)
		{
			if (_items.Remove(item))
				item.OnRemoved(_owner);
		}
	}

	/// <summary>
	/// The root of a scene.
	/// </summary>
	public class Scene : Node
	{
	}
}
