/*
 * Plays the resource bar's purchase animation from this object's position with count icons.
 */
using UnityEngine;

public class PurchaseAnimTest : MonoBehaviour
{
    [SerializeField] private ResourceBar reBar;
    [SerializeField] private int count = 10;

    public void OnPurchase()
    {
        reBar.PurchaseAnim(transform.position, count);
    }
}
