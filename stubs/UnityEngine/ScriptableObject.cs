// Stands in for Unity's ScriptableObject: a data asset.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
            // As an asset file would: serialized fields are never left null.
            SerializedFields.FillNulls(this, 0);
        }
    }
}
