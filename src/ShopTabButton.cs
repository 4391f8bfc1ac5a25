/*
 * Wraps a tab Button. OnClick fires the button's onClick listeners, interactable passes straight
 * through to the Button, and OnTab asks the Shop to switch to this button's tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTabButton : MonoBehaviour
{
    public Shop.Tab tab;

    [SerializeField]
    private Shop shop;
    [SerializeField]
    private Button button;

    public void OnClick()
    {
        // Invoking onClick directly runs the listeners even when the button is not interactable.
        button.onClick.Invoke();
    }

    public bool interactable
    {
        get
        {
            return button.interactable;
        }
        set
        {
            button.interactable = value;
        }
    }

    public void OnTab()
    {
        shop.SwitchTab(tab);
    }
}
