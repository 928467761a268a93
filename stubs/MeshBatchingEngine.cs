// Stand-in for the engine's mesh batching renderer (Uno.Scenes.Batching.MeshBatchingEngine), which
// is not in the tree. Meshes upload their buffers when they are made, so there is nothing to
// prepare, and no draw context here carries an engine.
namespace Uno.Scenes.Batching
{
    public class MeshBatchingEngine
    {
        public void PrepareMesh(Mesh mesh)
        {
        }
    }
}
