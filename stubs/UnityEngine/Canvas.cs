// Stands in for Unity's Canvas (nothing is drawn: only enabled is used).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}
