// Stands in for Unity's ScrollRect (nothing scrolls: only enabled is used).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
