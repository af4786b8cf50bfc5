/*
 * Drives the main menu. On start it writes fixed values into PlayerPrefs and runs a coroutine that
 * drops the title into place, then the play button, then makes the button pulse. Pressing the
 * button hands control to NavigationManager, which swaps the menu for the gameplay scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {

    /// <summary>
    /// title and playButton are the objects that move; titleInactive and playButtonInactive only
    /// supply the positions they move to.
    /// </summary>
    public GameObject title;
    public GameObject titleInactive;
    public GameObject playButton;
    public GameObject playButtonInactive;


    // Use this for initialization
    void Start() {
        // The coroutine is started by its method name, so renaming showEverything means changing
        // this string too.
        StartCoroutine("showEverything");
        // These keys are written with 1 each time the menu starts, overwriting anything stored
        // earlier.
        PlayerPrefs.SetInt("metal", 1);
        PlayerPrefs.SetInt("fimo", 1);
        PlayerPrefs.SetInt("jewel", 1);
        PlayerPrefs.SetInt("texture", 1);
        PlayerPrefs.SetInt("sticker", 1);
        PlayerPrefs.SetInt("texturesuite", 1);
        PlayerPrefs.SetInt("rings", 1);
        PlayerPrefs.SetInt("backgrounds", 1);
        PlayerPrefs.SetInt("ads",0);
        if (PlayerPrefs.GetInt("ads", 1) == 1)
            AdHandler.showAdmobBanner();
    }

    public void onPlayBtnClick() {
        Debug.Log("Zalritix::onPlayBtnClick");
        NavigationManager.instance.ReplaceScene(GameScene.GAMEPLAY);
    }

    private IEnumerator showEverything() {
        yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(title,
                          iTween.Hash("position", titleInactive.transform.position,
                                      "easeType", iTween.EaseType.easeOutBounce, "loopType", iTween.LoopType.none,
                                      "time", 1));

        // Timeline: the title moves from 0.2 s to 1.2 s and the button from 0.7 s to 1.7 s. The
        // pulse starts at 1.7 s, just as the button lands.
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(playButton,
                      iTween.Hash("position", playButtonInactive.transform.position,
                                  "easeType", iTween.EaseType.easeOutBounce, "loopType", iTween.LoopType.none,
                                  "time", 1));

        yield return new WaitForSeconds(1f);
        effectPunchInOut(playButton,1f);
    }

    /// <summary>
    /// Scales towards 1.1 on x and y and back again, repeating without end because of pingPong;
    /// each leg takes time seconds.
    /// </summary>
    private void effectPunchInOut(GameObject gameObject,float time) {
        iTween.ScaleTo(gameObject,
                       iTween.Hash("scale", new Vector3(1.1f, 1.1f, 0f),
                                   "easeType", iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.pingPong,
                                              "time", time));


    }


}
