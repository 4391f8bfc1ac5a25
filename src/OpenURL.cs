/*
 * Opens the configured url through the platform when OnOpenURL is called.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour
{
    [TextArea(15, 10)]
    [SerializeField] private string url;

    public void OnOpenURL()
    {
        Application.OpenURL(url);
    }
}
