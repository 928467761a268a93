using Uno.Collections;

namespace Uno.Scenes
{
	/// <summary>
	/// An object that can carry values for extension properties declared by other classes. An
	/// unset property reads as its default value.
	/// </summary>
	public class Extendable
	{
		Dictionary<object, object> _values;

		public TValue GetValue<TOwner, TValue>(ExtensionProperty<TOwner, TValue> property)
		{
			object value;
			if (_values != null && _values.TryGetValue(property, out value))
				return (TValue)value;
			return property.DefaultValue;
		}

		public void SetValue<TOwner, TValue>(ExtensionProperty<TOwner, TValue> property, TValue value)
		{
			if (_values == null)
				_values = new Dictionary<object, object>();
			_values[property] = value;
			OnExtensionPropertyChanged(property);
		}

		/// <summary>
		/// True once a value has been set, even one equal to the default, until it is cleared.
		/// </summary>
		public bool HasValue<TOwner, TValue>(ExtensionProperty<TOwner, TValue> property)
		{
			return _values != null && _values.ContainsKey(property);
		}

		public void ClearValue<TOwner, TValue>(ExtensionProperty<TOwner, TValue> property)
		{
			if (_values != null && _values.Remove(property))
				OnExtensionPropertyChanged(property);
		}

		/// <summary>
		/// The values set on this object, for the context's flush.
		/// </summary>
		internal System.Collections.Generic.IEnumerable<object> ExtensionValues
		{
			get { return _values != null ? _values.Values : (System.Collections.Generic.IEnumerable<object>)new object[0]; }
		}

		/// <summary>
		/// Called after a value is set or cleared, with the property that changed.
		/// </summary>
		protected virtual void OnExtensionPropertyChanged(object property)
		{
		}
	}

	/// <summary>
	/// A property that any TOwner can hold a value for; the property object itself is the key.
	/// </summary>
	public class ExtensionProperty<TOwner, TValue>
	{
		public readonly TValue DefaultValue;

		public ExtensionProperty(TValue defaultValue)
		{
			DefaultValue = defaultValue;
		}
	}
}
