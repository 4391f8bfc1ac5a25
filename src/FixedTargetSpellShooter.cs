/*
 * Declares a component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class FixedTargetSpellShooter : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
