// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer (engine stand-in, see README): value holders, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
        public int lightmapIndex = -1;
        public Vector4 lightmapTilingOffset;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
