/*
 * While the left mouse button is held, the collector body follows the cursor each physics step and
 * collects every Coin-tagged object its trigger touches.
 */
using UnityEngine;

public class CoinCollector : MonoBehaviour
{
    [SerializeField]
    Camera mainCamera;
    [SerializeField]
    Rigidbody2D rigid;

    void FixedUpdate()
    {
        if (Input.GetMouseButton(0))
            rigid.MovePosition(mainCamera.ScreenToWorldPoint(Input.mousePosition));
    }

    void OnTriggerStay2D(Collider2D other)
    {
        GameObject otherObject = other.gameObject;

        if (Input.GetMouseButton(0) && otherObject.CompareTag("Coin"))
            otherObject.GetComponent<Coin>().Pickup();
    }
}
