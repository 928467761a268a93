/*
 * Declares collection change kinds, the handler delegate for change events, and an initialization
 * hook.
 */
namespace Uno.Scenes
{
	public enum CollectionChangeType
	{
		Added,
		Removed,
		Clear
	}

	public delegate void CollectionChangedEventHandler(object sender, CollectionChangedEventArgs args);

	public interface IInitialize
	{
		void Initialize();
	}
}
