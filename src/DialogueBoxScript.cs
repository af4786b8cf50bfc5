/*
 * Closes the dialog object found by the "DialogueBox" tag when its buttons are clicked, and for
 * three of them first passes "Yes" to the matching GamePlay callback.
 */
using UnityEngine;

public class DialogueBoxScript : MonoBehaviour {
    private GameObject dialogueBox;

    private void Start()
    {
        dialogueBox = GameObject.FindWithTag("DialogueBox");

    }

    public void OnCloseClick()
    {
        Destroy(dialogueBox);
    }

    public void OnApplyOkClick()
    {
        GamePlay.m_instance.onApplyToAllCallback("Yes");
        Destroy(dialogueBox);
    }

    public void OnBuyOkClick()
    {
        // The buy button sends no callback: it closes the dialog and then switches to the store
        // scene.
        Destroy(dialogueBox);
        NavigationManager.instance.ReplaceScene(GameScene.Store);
    }

    public void OnFingerNailYes()
    {
        
        GamePlay.m_instance.onNailSuitCallback("Yes");
        Destroy(dialogueBox);
    }

    public void OnResetYesClick()
    {

        GamePlay.m_instance.resetCallback("Yes");
        Destroy(dialogueBox);
    }

}
