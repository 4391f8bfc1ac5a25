// Stands in for Unity's UnityAction.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
