using System;

namespace Uno.Scenes.Utilities
{
	/// <summary>
	/// An object lent for a number of frames. Each frame that passes takes one off its life; when
	/// none is left the object is handed back and HasObject turns false.
	/// </summary>
	public class Temporal<T> where T : class
	{
		T _object;
		int _life;
		readonly Action<T> _giveBack;

		internal Temporal(T obj, int life, Action<T> giveBack)
		{
			_object = obj;
			_life = life;
			_giveBack = giveBack;
		}

		public bool HasObject
		{
			get { return _object != null; }
		}

		public T Object
		{
			get { return _object; }
		}

		public void ExtendLife(int frames)
		{
			_life += frames;
		}

		/// <summary>
		/// One frame has passed; false once the object has been handed back.
		/// </summary>
		internal bool Age()
		{
			if (--_life > 0)
				return true;
			_giveBack(_object);
			_object = null;
			return false;
		}
	}
}
