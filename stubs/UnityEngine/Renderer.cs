// Stands in for Unity's Renderer: nothing is drawn; the property block is kept.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            Copy(block, dest);
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            Copy(properties, block);
        }

        private static void Copy(MaterialPropertyBlock from, MaterialPropertyBlock to)
        {
            to.colors.Clear();
            foreach (var pair in from.colors)
            {
                to.colors[pair.Key] = pair.Value;
            }
        }
    }
}
