/*
 * Publishes the weapon directory of the first instance to wake as a static field; later instances
 * change nothing.
 */
using UnityEngine;

public class GameDirectory : MonoBehaviour
{
    [SerializeField] private WeaponDirectory weaponDirectory = null;
    private static GameDirectory instance = null;
    public static WeaponDirectory weapon = null;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            weapon = weaponDirectory;
        }
    }
}
