/*
 * Runs an in-game settings menu: a toggle fans a set of buttons out to anchor positions with
 * iTween and pulls them back, while other handlers switch the global audio volume, go to the main
 * menu, open a selfie panel or take a screenshot. The open/closed state lives in isMenuOpen, and
 * GamePlay.m_instance.menuResolver can absorb a click that would open the menu. A screenshot goes
 * through onHandShot, which hides the UI, then HandShotRout, which flashes, captures, waits for
 * the file, refreshes the gallery and restores the UI.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using UnityEngine.UI;
using NativeAlert;
using UnityEngine.SocialPlatforms;
public class SettingsScript : MonoBehaviour {
	/// <summary>
	/// Matched by index with buttonsPos, so buttonsPos needs at least as many entries; OnClick also
	/// assumes indices 2 and 3 exist.
	/// </summary>
	public GameObject[] buttons;
	public GameObject[] buttonsPos;
	public GameObject selfiePanel;
	bool isMenuOpen;

	public GameObject musicOn;
	public GameObject menuButton;
	public GameObject parent;
	public GameObject nextBtn;
	public GameObject flash;
	public GameObject scrollPanel;
	public GameObject scrollPanelBG;
	public GameObject bottomBar;
	public void Start()
	{
		isMenuOpen = false;
		// AudioListener.volume is global, so the icon shows whatever volume was set earlier, and
		// only an exact 0 counts as muted.
		if (AudioListener.volume == 0)
		{
			musicOn.GetComponent<Image> ().overrideSprite = Resources.Load ("sound_off", typeof(Sprite)) as Sprite;
		}
		else {
			musicOn.GetComponent<Image> ().overrideSprite = Resources.Load ("sound_on", typeof(Sprite)) as Sprite;
		}
	}

	void Update()
	{

	}
	public void OnClick()
		
	{

		// Buttons 2 and 3 are shown only in hand mode, set before the toggle so it holds whether
		// opening or closing.
		if (!GamePlay.isHand) {
			
			buttons[2].SetActive (false);
			buttons[3].SetActive (false);
		}
		else {
			buttons[2].SetActive (true);
			buttons[3].SetActive (true);
		}
		Debug.Log ("settings...");
		// isMenuOpen is set inside the loops, so an empty buttons array leaves it unchanged.
		if (isMenuOpen == true) {
			if (GamePlay.m_instance.menuResolver == true) {
				GamePlay.m_instance.menuResolver = false;
			}

			foreach (GameObject button in buttons) {
				Debug.Log ("play reverse tween");

				iTween.ScaleTo (button, Vector3.zero, 0.7f);
				iTween.MoveTo (button,menuButton.transform.position, 0.5f);
				isMenuOpen = false;

			}
		}
		else {
			
			// A set resolver flag makes this click only clear it, so the menu stays shut until the
			// next click.
			if (GamePlay.m_instance.menuResolver == true) {
				GamePlay.m_instance.menuResolver = false;
				return;
			}
			int position = 0;


			foreach (GameObject button in buttons) {




				Debug.Log ("play forward tween");
				iTween.ScaleTo (button, Vector3.one, 0.1f);
				// Example: the button at index 1 bounces to buttonsPos[1] over 0.35 s while
				// scaling to full size in 0.1 s.
				iTween.MoveTo (button, iTween.Hash ("position", buttonsPos[position].transform.position, "easeType", iTween.EaseType.easeOutBounce,"loopType",iTween.LoopType.none,"time" , 0.35f));
				isMenuOpen = true;
				position++;
			}




		
		}
	}

	public void HomeBtnCallBack()
	{
		Debug.Log ("Home click...");
		NavigationManager.instance.ReplaceScene (GameScene.MAINMENU);

	}
	public void RedoBtnCallBack()
	{
	
	}

	public void SoundOnBtnCallBack()
	{
		// Switches between 0 and 1; a volume such as 0.5 counts as on and drops to 0.
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			musicOn.GetComponent<Image> ().overrideSprite = Resources.Load ("GamePlay/MenuBtns/SOUNDONBtn", typeof(Sprite)) as Sprite;
		} else {
			AudioListener.volume = 0;
			musicOn.GetComponent<Image> ().overrideSprite = Resources.Load ("GamePlay/MenuBtns/SOUNDoffBtn", typeof(Sprite)) as Sprite;
		}	
	}

	public void onSelfieClick(){
		selfiePanel.SetActive (true);
		selfiePanel.GetComponentInChildren<CameraController> ().showSelfiePanel ();
	}
	public void onHandShot(){
		// Alpha 0 hides the canvas group without deactivating this object, so the coroutine
		// started on it keeps running.
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 0;
		scrollPanel.SetActive (false);
		scrollPanelBG.SetActive (false);
		bottomBar.SetActive (false);
		StartCoroutine ("HandShotRout");
	}

	IEnumerator HandShotRout()
	{
		yield return new WaitForEndOfFrame ();
		flash.SetActive (true);
		iTween.ScaleTo (flash, Vector3.one, 0.1f);
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (flash, Vector3.zero, 0.1f);
		yield return new WaitForSeconds (0.1f);
		flash.SetActive (false);

		string dateAndTime = System.DateTime.Now.ToString ();
		// Slashes in the local date string would read as folders in the file name, so they become
		// dashes.
		dateAndTime = dateAndTime.Replace ("/", "-");
		string screenshotName = "ScreenShot_" + (dateAndTime) + ".png";
		string screenshotPath = Path.Combine(Application.persistentDataPath, screenshotName);
		Debug.Log ("Morwen:: imagePath = " + screenshotPath);
		// The file is written after this call returns, so poll each frame until it exists before
		// refreshing the gallery. The poll gives up after 5 seconds (a failed capture, or a
		// platform that saves elsewhere), and the UI below comes back either way.
		Application.CaptureScreenshot (screenshotName);
		float giveUpTime = Time.time + 5f;
		while (!File.Exists(screenshotPath) && Time.time < giveUpTime) {
			Debug.Log ("Morwen:: waiting ");
			yield return null;
		}
		if (File.Exists(screenshotPath))
			RefreshGallery.refreshGallery (screenshotPath, screenshotName);

		// Restores exactly what onHandShot hid, whether or not the file appeared.
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
		scrollPanel.SetActive (true);
		scrollPanelBG.SetActive (true);
		bottomBar.SetActive (true);
	}


	public void OnNextButton()
	{
	}
	public void moreGames()
	{
		Application.OpenURL ("http://moregames.example/");
	}
		
}
