/*
 * Declares one call that draws a mesh with its transform and material.
 */
using Uno.Graphics;

namespace Uno.Scenes.Batching
{
	public interface IMeshBatchingEngine
	{
		void Draw(DrawContext dc, Mesh mesh, Transform transform, Material material);		
	}
}
