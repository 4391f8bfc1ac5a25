/*
 * Opens a window with a scale-up animation and, when softPopup is set, closes it on a click
 * outside its rect. Awake records the window's authored scale as the target. ShowPopup activates
 * the object and runs DoPopup from zero scale toward that target. HidePopup stops the coroutine
 * and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject window;
    [SerializeField]
    private bool softPopup = true;
    [SerializeField]
    private float popupSpeed = 25;

    private Vector3 scale;

    private IEnumerator DoPopup()
    {
        window.transform.localScale = Vector3.zero;
        while (true)
        {
            // Each frame closes a fraction of the remaining gap: at 60 fps and speed 25 that is
            // about 42%. Once the squared distance drops below 0.0001, the scale snaps to the
            // target.
            window.transform.localScale = Vector3.Lerp(window.transform.localScale, scale, Time.deltaTime * popupSpeed);
            if ((window.transform.localScale - scale).sqrMagnitude < 0.0001f)
            {
                window.transform.localScale = scale;
                break;
            }
            yield return null;
        }
    }

    public virtual void ShowPopup()
    {
        gameObject.SetActive(true);
        StartCoroutine(DoPopup());
    }

    public virtual void HidePopup()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    private void Awake()
    {
        if (!window)
        {
            window = gameObject;
        }
        scale = window.transform.localScale;
    }

    private void Update()
    {
        if (softPopup && Input.GetMouseButtonDown(0))
        {
            var rect = window.GetComponent<RectTransform>().rect;
            // Shifts the local rect by the window's position so it can be tested against
            // Input.mousePosition.
            rect.position += new Vector2(window.transform.position.x, window.transform.position.y);
            if (!rect.Contains(Input.mousePosition))
            {
                HidePopup();
            }
        }
    }
}
