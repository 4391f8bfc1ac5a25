// Stands in for Unity's GridLayoutGroup (nothing is laid out: only enabled is used).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
    }
}
