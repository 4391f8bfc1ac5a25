/*
 * When Escape is pressed, closes the confirmation popup if it is open; otherwise opens an exit
 * prompt whose confirm action loads the main menu through the scene transition.
 */
using UnityEngine;

public class ShopEscapeKey : MonoBehaviour {
    [SerializeField] private ConfirmationPopup confirmationPopup;
    [SerializeField] private SceneTransition sceneTransition;

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(confirmationPopup.IsOpen()) {
                confirmationPopup.OnClose();
            } else {
                confirmationPopup.SetConfirmationPopup("Exit", "Return to <b>Main Menu</b>?", sceneTransition.LoadMenu);
            }
        }
    }
}
