/*
 * Drives a nail-decorating scene with two views: a hand showing every nail, and a close-up finger
 * showing one nail being edited. Menu icons run changeContentView, which slides a shared scroll
 * panel out, swaps in the chosen option panel and slides it back in. Option clicks load numbered
 * sprites from Resources into nail layers, or add draggable ornaments. Options past a free range
 * open a buy dialogue while their PlayerPrefs flag is 0. Opening a nail copies its layer children
 * to the finger nail, and returning copies them back, so onFingreNailButtonClicked must run before
 * backToHandView or onApplyToAllCallback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
public class GamePlay : MonoBehaviour {

	/// <summary>
	/// Assigned in Start. Ornament button listeners call showOrnamentMenuLayer through this
	/// reference.
	/// </summary>
	public static GamePlay m_instance;
	public GameObject background;
	public GameObject hand;
	/// <summary>
	/// Its child 0 is the nail being edited. The code treats that nail's child 0 as the paint
	/// target, 1 as the texture, 2 as the sticker and 4 as the ornament layer. Hand nails in nails
	/// use the same child order, which lets layers be copied between them by position.
	/// </summary>
	public GameObject fingre;
	public GameObject sideMenuOnFingre;
	public GameObject ornamentMenuLayer;

	/// <summary>
	/// Panel currently shown in the scroll view, or null. changeContentView compares against it, so
	/// opening the same panel again closes it.
	/// </summary>
	private GameObject currentContent;

	public GameObject scrollView;
	public GameObject scrollViewInactive;
	public GameObject scrollViewBG;
	public GameObject scrollViewInactiveBG;
	public GameObject bgContent;
	public GameObject handContent;
	public GameObject nailTypesContent;
	public GameObject ringsContent;
	public GameObject nailSuitContent;
	public GameObject nailPolishContent;
	public GameObject nailPolishLinesContent;
	public GameObject texturesContent;
	public GameObject stikersContent;
	public GameObject jewelsContent;
	public GameObject metalsContent;
	public GameObject fimosContent;
	private float scrollViewBGHiddenPos;
	private float scrollViewHiddenPos;

	private bool isScrollViewShowing = false;
	/// <summary>
	/// Set true when a polish or line colour is picked. changeContentView clears it, so opening any
	/// menu ends painting.
	/// </summary>
	public bool paintMode = false;

	public GameObject bottomHandPanel;
	public GameObject bottomFingrePanel;
	public GameObject nailSuitLayer;
	/// <summary>
	/// Hand nails. nailIndexClicked indexes into this list, and each entry's children mirror the
	/// finger nail's layers.
	/// </summary>
	public List<GameObject> nails;
	public List<GameObject> nailsColoringLayer;
	/// <summary>
	/// Ring images on the hand, indexed by the finger number passed to onRingFingreButtonClicked.
	/// </summary>
	public List<GameObject> rings;
	/// <summary>
	/// Hand sprite number chosen in onHandButtonClick. onNailSuitCallback loads the matching finger
	/// sprite named finger plus this number.
	/// </summary>
	public int currHand = 1;
	private float animationTime = 0.25f;
	/// <summary>
	/// Zero-based index into nails for the nail open in the finger view. It is -1 until
	/// onFingreNailButtonClicked runs.
	/// </summary>
	private int nailIndexClicked = -1;
	/// <summary>
	/// Ring chosen in the rings menu. While it is -1, finger ring buttons do nothing.
	/// </summary>
	private int ringIndexClicked = -1;
	/// <summary>
	/// Static, so its value outlives this component. Ornament button listeners read it to ignore
	/// clicks while the hand view is shown.
	/// </summary>
	public static bool isHand = true;
	/// <summary>
	/// Child index in the finger nail's ornament layer of the ornament selected in the ornament
	/// menu. It is -1 when the menu is hidden, and every ornament menu button returns early on a
	/// negative value.
	/// </summary>
	public static int ornamentImageNumber = -1;

	/// <summary>
	/// Counts this scene start toward the interstitial counter in backToHandView, and shows the
	/// one-time welcome and tap hints according to SoundManager flags.
	/// </summary>
	void Start(){
		m_instance = this;
		adCount++;
		if (PlayerPrefs.GetInt ("ads") == 1) {
		}
		// The flag is cleared before the dialogue is created, so the welcome dialogue appears once
		// per SoundManager lifetime.
		if (SoundManager.Instance.welcomeDialogue) {
			SoundManager.Instance.welcomeDialogue = false;
			GameObject welcomeDialogue = (GameObject)Instantiate (Resources.Load ("WelcomeDialogue"));
			welcomeDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
		}
		// The hint is attached to the hand and stays there until onFingreNailButtonClicked clears
		// the flag and destroys the TapHere object.
		if (SoundManager.Instance.tapHere) {
			GameObject tapHere = (GameObject)Instantiate (Resources.Load ("TapHere"));
			tapHere.transform.SetParent (GameObject.FindWithTag ("Hand").transform, false);
		}
	}

	/// <summary>
	/// Every menu icon handler returns while isAnimating is true, so a second tap cannot start an
	/// overlapping panel swap.
	/// </summary>
	public void onBackgroundIconClicked(){
		if (isAnimating) {
			return;
		}
		StartCoroutine(changeContentView (bgContent));
	}

	/// <summary>
	/// Indices 0 to 8 are free; a higher index opens the buy dialogue while the backgrounds flag is
	/// 0. For example, index 12 with the flag at 1 loads Kits/Backgrounds/bg12, with no zero
	/// padding.
	/// </summary>
	public void onButtonClick(int index){
		if (index > 8 && PlayerPrefs.GetInt("backgrounds") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}
		background.GetComponent<Image> ().sprite = Resources.Load ("Kits/Backgrounds/bg" + index, typeof(Sprite)) as Sprite;
	}

	public void onHandIconClicked(){
		if (isAnimating) {
			return;
		}
		StartCoroutine(changeContentView (handContent));
	}

	/// <summary>
	/// Records the hand number before swapping the sprite so later finger views match this hand.
	/// </summary>
	public void onHandButtonClick(int index){
		currHand = index;
		hand.GetComponent<Image> ().sprite = Resources.Load ("hand/hand" + index, typeof(Sprite)) as Sprite;
	}

	public void onNailPolishMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		StartCoroutine(changeContentView (nailPolishContent));
	}

	/// <summary>
	/// Attaches a PaintImage to the finger nail's first layer on first use and reuses it
	/// afterwards. It targets the nail's own Image and sets a brush radius of 48, against 25 for
	/// lines.
	/// </summary>
	public void onNailPolishColorClicked(int index){
		paintMode = true;
		GameObject nailImage = fingre.transform.GetChild (0).GetChild (0).gameObject;
		// The component is added only once; later colour picks re-enable and reconfigure the
		// existing one.
		if (!nailImage.GetComponent<PaintImage> ()) {
			nailImage.AddComponent<PaintImage> ();
			nailImage.GetComponent<PaintImage> ().nailImage = nailImage.transform.parent.GetComponent<Image> ();
			nailImage.GetComponent<PaintImage> ().colorIndex = index;
			nailImage.GetComponent<PaintImage> ().colorRadius = 48;
		} else {
			nailImage.GetComponent<PaintImage> ().enabled = true;
			nailImage.GetComponent<PaintImage> ().colorIndex = index;
			nailImage.GetComponent<PaintImage> ().colorRadius = 48;
		}
	}

	public void onNailPolishLinesMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (nailPolishLinesContent));
	}

	/// <summary>
	/// Same flow as onNailPolishColorClicked, but with a brush radius of 25 for thinner strokes on
	/// the same paint layer.
	/// </summary>
	public void onNailPolishLinesColorClicked(int index){
		paintMode = true;
		GameObject nailImage = fingre.transform.GetChild (0).GetChild (0).gameObject;
		if (!nailImage.GetComponent<PaintImage> ()) {
			nailImage.AddComponent<PaintImage> ();
			nailImage.GetComponent<PaintImage> ().nailImage = nailImage.transform.parent.GetComponent<Image> ();
			nailImage.GetComponent<PaintImage> ().colorIndex = index;
			nailImage.GetComponent<PaintImage> ().colorRadius = 25;
		} else {
			nailImage.GetComponent<PaintImage> ().enabled = true;
			nailImage.GetComponent<PaintImage> ().colorIndex = index;
			nailImage.GetComponent<PaintImage> ().colorRadius = 25;
		}
	}

	public void onNailTypeMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (nailTypesContent));
	}

	/// <summary>
	/// Gives every hand nail the same shape. The menu index is zero-based and the files start at
	/// 001, so index 0 loads Kits/nails/001 and index 11 loads Kits/nails/012.
	/// </summary>
	public void onNailTypeClicked(int index){
		for (int i = 0; i < nails.Count; i++) {
			string path = string.Empty;
			if (index + 1 < 10) {
				path = "Kits/nails/00" + (index + 1);
			} else {
				path = "Kits/nails/0" + (index + 1);
			}
			nails [i].GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;
		}
	}

	public void onRingsMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (ringsContent));
	}

	/// <summary>
	/// Indices 0 to 7 are free. This only stores the choice; onRingFingreButtonClicked applies it
	/// to a finger.
	/// </summary>
	public void onRingsClicked(int index){
		if (index > 7 && PlayerPrefs.GetInt("rings") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}

		ringIndexClicked = index;
	}

	/// <summary>
	/// Places the last chosen ring on the ring slot given by index. Unlike nails, ring file numbers
	/// are used without an offset, so ring 3 loads Kits/rings/003.
	/// </summary>
	public void onRingFingreButtonClicked(int index){
		if (ringIndexClicked >= 0) {
			string path = string.Empty;
			if (ringIndexClicked < 10) {
				path = "Kits/rings/00" + ringIndexClicked;
			} else {
				path = "Kits/rings/0" + ringIndexClicked;
			}
			rings[index].GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;
			// Resizes the Image to the sprite's own pixel size, since ring sprites can differ in
			// size.
			rings[index].GetComponent<Image>().SetNativeSize();
		}

	}

	public void onNailSuitMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (nailSuitContent));
	}

	/// <summary>
	/// Index 0 removes the suit: its sprite is loaded into the suit layer and each nail is shown in
	/// white. Any other index fills the suit layer, wipes every nail's layers with clearNails and
	/// hides the nails with Color.clear. For example, index 5 loads Kits/NailSuit/005.
	/// </summary>
	public void onNailSuitClicked(int index){
		if (index > 7 && PlayerPrefs.GetInt("texturesuite") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}
		string path = string.Empty;
		if (index < 10) {
			path = "Kits/NailSuit/00" + index;
		} else {
			path = "Kits/NailSuit/0" + index;
		}
		nailSuitLayer.GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;
		nailSuitLayer.GetComponent<Image> ().SetNativeSize ();

		// isNailSuitAdded is set here, and onFingreNailButtonClicked later reads it to decide
		// whether to ask before opening a nail.
		for (int i = 0; i < nails.Count; i++) {
			if (index != 0) {
				isNailSuitAdded = true;
				clearNails ();
				nails [i].transform.GetComponent<Image> ().color = Color.clear;
			}else{
				isNailSuitAdded = false;
				nails [i].transform.GetComponent<Image> ().color = Color.white;
			}
			
		}
	}

	public void onTexturesMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (texturesContent));
	}

	/// <summary>
	/// Indices 0 to 7 are free. The chosen texture goes only to the finger nail's layer 1; it
	/// reaches the hand when backToHandView copies the layers back.
	/// </summary>
	public void onTexturesClicked(int index){
		if (index > 7 && PlayerPrefs.GetInt("texture") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}
		string path = string.Empty;
		if (index < 10) {
			path = "Kits/textures/00" + index;
		} else {
			path = "Kits/textures/0" + index;
		}
		// Same numbered-path scheme as the other kits, three digits for indices 0 to 99. For
		// example, 7 gives 007 and 12 gives 012.
		GameObject curNail = fingre.transform.GetChild (0).gameObject;
		curNail.transform.GetChild (1).gameObject.GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;
		curNail.transform.GetChild (1).gameObject.GetComponent<Image> ().SetNativeSize ();
	}

	public void onStickersMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (stikersContent));
	}

	/// <summary>
	/// Only indices 0 to 4 are free for stickers. The sticker is written to the finger nail's layer
	/// 2.
	/// </summary>
	public void onStickersClicked(int index){
		if (index > 4 && PlayerPrefs.GetInt("sticker") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}
		string path = string.Empty;
		if (index < 10) {
			path = "Kits/stickers/00" + index;
		} else {
			path = "Kits/stickers/0" + index;
		}

		GameObject curNail = fingre.transform.GetChild (0).gameObject;

		curNail.transform.GetChild (2).gameObject.GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;
		curNail.transform.GetChild (2).gameObject.GetComponent<Image> ().SetNativeSize ();
	}

	public void onJewelsMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (jewelsContent));
	}

	/// <summary>
	/// The purchase check uses the zero-based index, and the file number is then shifted by one.
	/// Index 0 is free and loads Kits/jewels/001, while index 8 is gated and would load 009.
	/// </summary>
	public void onJewelsClicked(int index){
		if (index > 7 && PlayerPrefs.GetInt("jewel") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}
		string path = string.Empty;
		index = index + 1;
		if (index < 10) {
			path = "Kits/jewels/00" + index;
		} else {
			path = "Kits/jewels/0" + index;
		}

		GameObject curNail = fingre.transform.GetChild (0).gameObject;
		GameObject jewelLayer = curNail.transform.GetChild (4).gameObject;
		// Each pick creates a new ornament from the jewel prefab instead of replacing one, so a
		// nail can hold several.
		GameObject newJewel = Instantiate (Resources.Load ("jewel", typeof(GameObject)) as GameObject);

		newJewel.GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;

		// After parenting, the local position, scale and rotation are set explicitly, so the new
		// ornament starts at a fixed spot relative to the ornament layer.
		newJewel.transform.parent = jewelLayer.transform;
		newJewel.transform.localPosition = jewelLayer.transform.localPosition;
		newJewel.transform.localScale = jewelLayer.transform.localScale;
		newJewel.transform.localRotation = Quaternion.identity;
		// The name carries the one-based file number. Only child order, not the name, is used to
		// select ornaments.
		newJewel.transform.name = "jewel" + index;
		newJewel.GetComponent<Image> ().SetNativeSize ();
		// DragScript makes the ornament movable. The Button has no visual transition and only
		// selects the ornament in the menu.
		newJewel.AddComponent<DragScript> ();
		Button clickButton = newJewel.AddComponent<Button> ();
		clickButton.transition = Selectable.Transition.None;
		// The ornament's index is found by reference at click time rather than captured now, so it
		// stays right after siblings are deleted. Clicking the already selected ornament does
		// nothing.
		clickButton.onClick.AddListener (() => {
			if (isHand) {
				return;
			}
			for (int i = 0; i < jewelLayer.transform.childCount; i++) {
				if (ReferenceEquals (jewelLayer.transform.GetChild (i).gameObject, clickButton.gameObject) && i != ornamentImageNumber) {
					m_instance.showOrnamentMenuLayer (i);
				}
			}
		});

		// Called with no index, so it selects the last child, which is the ornament just added.
		showOrnamentMenuLayer ();
	}

	public void onMetalsMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (metalsContent));
	}

	/// <summary>
	/// Same flow as onJewelsClicked, with the metal flag and Kits/metals sprites. Metal pieces go
	/// into the same ornament layer and share its menu.
	/// </summary>
	public void onMetalsClicked(int index){
		if (index > 7 && PlayerPrefs.GetInt("metal") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}
		string path = string.Empty;
		index = index + 1;
		if (index < 10) {
			path = "Kits/metals/00" + index;
		} else {
			path = "Kits/metals/0" + index;
		}

		GameObject curNail = fingre.transform.GetChild (0).gameObject;
		GameObject jewelLayer = curNail.transform.GetChild (4).gameObject;
		GameObject newJewel = Instantiate (Resources.Load ("jewel", typeof(GameObject)) as GameObject);

		newJewel.GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;

		newJewel.transform.parent = jewelLayer.transform;
		newJewel.transform.localPosition = jewelLayer.transform.localPosition;
		newJewel.transform.localScale = jewelLayer.transform.localScale;
		newJewel.transform.localRotation = Quaternion.identity;
		newJewel.transform.name = "jewel" + index;
		newJewel.GetComponent<Image> ().SetNativeSize ();
		newJewel.AddComponent<DragScript> ();
		Button clickButton = newJewel.AddComponent<Button> ();
		clickButton.transition = Selectable.Transition.None;
		clickButton.onClick.AddListener (() => {
			if (isHand) {
				return;
			}
			for (int i = 0; i < jewelLayer.transform.childCount; i++) {
				if (ReferenceEquals (jewelLayer.transform.GetChild (i).gameObject, clickButton.gameObject) && i != ornamentImageNumber) {
					m_instance.showOrnamentMenuLayer (i);
				}
			}
		});
		showOrnamentMenuLayer ();
	}

	public void onFimosMenuIconClicked(){
		if (isAnimating) {
			return;
		}
		paintMode = false;
		StartCoroutine(changeContentView (fimosContent));
	}

	/// <summary>
	/// Same flow as onJewelsClicked, with the fimo flag and Kits/fimos sprites placed in the shared
	/// ornament layer.
	/// </summary>
	public void onFimosClicked(int index){
		if (index > 7 && PlayerPrefs.GetInt("fimo") == 0) {
			GameObject buyDialogue = (GameObject)Instantiate (Resources.Load ("BuyDialogue"));
			buyDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
			return;
		}
		string path = string.Empty;
		index = index + 1;
		if (index < 10) {
			path = "Kits/fimos/00" + index;
		} else {
			path = "Kits/fimos/0" + index;
		}

		GameObject curNail = fingre.transform.GetChild (0).gameObject;
		GameObject jewelLayer = curNail.transform.GetChild (4).gameObject;
		GameObject newJewel = Instantiate (Resources.Load ("jewel", typeof(GameObject)) as GameObject);

		newJewel.GetComponent<Image> ().sprite = Resources.Load (path, typeof(Sprite)) as Sprite;

		newJewel.transform.parent = jewelLayer.transform;
		newJewel.transform.localPosition = jewelLayer.transform.localPosition;
		newJewel.transform.localScale = jewelLayer.transform.localScale;
		newJewel.transform.localRotation = Quaternion.identity;
		newJewel.transform.name = "jewel" + index;
		newJewel.GetComponent<Image> ().SetNativeSize ();
		newJewel.AddComponent<DragScript> ();
		Button clickButton = newJewel.AddComponent<Button> ();
		clickButton.transition = Selectable.Transition.None;
		clickButton.onClick.AddListener (() => {
			if (isHand) {
				return;
			}
			for (int i = 0; i < jewelLayer.transform.childCount; i++) {
				if (ReferenceEquals (jewelLayer.transform.GetChild (i).gameObject, clickButton.gameObject) && i != ornamentImageNumber) {
					m_instance.showOrnamentMenuLayer (i);
				}
			}
		});
		showOrnamentMenuLayer ();
	}

	private bool isAnimating = false;
	private bool isNailSuitAdded = false;

	/// <summary>
	/// Slides the background and list down to world position (0, -5, 0) over animationTime. It does
	/// this only when a panel is open and active, and leaves currentContent set so
	/// changeContentView can decide what to do next.
	/// </summary>
	private void hideCurrentContentView(){
		if (currentContent != null && currentContent.activeSelf) {
			isScrollViewShowing = false;
			isAnimating = true;
			iTween.MoveTo (scrollViewBG, iTween.Hash ("position", (Vector3.down * 5),
				"easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", animationTime));
			iTween.MoveTo (scrollView, iTween.Hash ("position", (Vector3.down * 5),
				"easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", animationTime));
		} else {
		}
	}

	/// <summary>
	/// Counts scene starts and returns to the hand view. It is reset only after an interstitial is
	/// actually shown.
	/// </summary>
	private int adCount = 0;

	/// <summary>
	/// Each call first slides any open panel out and waits 0.5 s, longer than the 0.25 s slide. It
	/// then closes the panel if content is the one already open. Otherwise it deactivates the old
	/// panel, activates content, removes purchased locks and slides the panel in. isAnimating is
	/// true for the whole run.
	/// </summary>
	IEnumerator changeContentView(GameObject content){
		paintMode = false;
		// Any panel change also drops the ornament selection and hides its menu.
		hideOrnamentMenuLayer ();
		isAnimating = true;
		hideCurrentContentView ();
		yield return new WaitForSeconds (0.5f);
		if (content != null) {
			scrollView.GetComponent<ScrollRect> ().content = content.GetComponent<RectTransform> ();
		}
		// Toggle case: the slide-out already happened in hideCurrentContentView, so only
		// deactivation and clearing remain.
		if (currentContent != null && ReferenceEquals (currentContent, content)) { //Same content already open -> close
			currentContent.SetActive(false);
			currentContent = null;
			isAnimating = false;
			yield break;
		}

		if (currentContent != null) { //something is open already!? -> close
			currentContent.SetActive(false);
			currentContent = null;
		}

		// Normally true, because a panel is deactivated whenever it stops being current.
		if (!content.activeSelf) {
			isScrollViewShowing = true;
			currentContent = content;
			content.SetActive (true);
			isAnimating = true;
			// Lock overlays are removed after SetActive(true) because FindGameObjectsWithTag only
			// returns active objects. Each panel checks its own flag and tag, so buying one kit
			// unlocks only that kit's icons.
			if (content == bgContent) {
				if (PlayerPrefs.GetInt("backgrounds") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("bgLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			} else if (content == ringsContent) {
				if (PlayerPrefs.GetInt("rings") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("ringLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			} else if (content == texturesContent) {
				if (PlayerPrefs.GetInt("texture") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("texLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			} else if (content == nailSuitContent) {
				if (PlayerPrefs.GetInt("texturesuite") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("suiteLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			} else if (content == stikersContent) {
				if (PlayerPrefs.GetInt("sticker") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("stickerLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			} else if (content == jewelsContent) {
				if (PlayerPrefs.GetInt("jewel") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("jewelLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			} else if (content == metalsContent) {
				if (PlayerPrefs.GetInt("metal") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("metalLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			} else if (content == fimosContent) {
				if (PlayerPrefs.GetInt("fimo") == 1) {
					GameObject[] locks = GameObject.FindGameObjectsWithTag ("fimoLock");
					foreach (GameObject loc in locks) {
						Destroy (loc);
					}
				}
			}
			// Slides the panel to the positions of the scrollViewInactive markers. The markers'
			// world positions are the targets, not the panels' own start points.
			iTween.MoveTo (scrollViewBG, iTween.Hash ("position", scrollViewInactiveBG.transform.position,
				"easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", animationTime));
			iTween.MoveTo (scrollView, iTween.Hash ("position", scrollViewInactive.transform.position,
				"easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", animationTime));
			yield return new WaitForSeconds (animationTime);
		} else {
			// Content was active but not current; it is treated as a close and slid out like
			// hideCurrentContentView.
			isScrollViewShowing = false;
			currentContent = null;
			content.SetActive (false);
			isAnimating = true;
			iTween.MoveTo (scrollViewBG, iTween.Hash ("position", (Vector3.down * 5),
				"easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", animationTime));
			iTween.MoveTo (scrollView, iTween.Hash ("position", (Vector3.down * 5),
				"easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", animationTime));
			yield return new WaitForSeconds (animationTime);
		}

		isAnimating = false;
	}

	/// <summary>
	/// Thin wrapper over iTween.MoveTo with no looping. Its Vector2 target leaves z at 0.
	/// </summary>
	private void moveToPosition(GameObject obj, Vector2 position, iTween.EaseType easeType, float time){
		iTween.MoveTo (obj, iTween.Hash ("position", position,
			"easeType", easeType, "loopType", iTween.LoopType.none, "time", time));
	}


	/// <summary>
	/// Opens a hand nail in the finger view. Buttons pass a one-based nail number, so button 1
	/// selects nails[0]. With a suit applied, a dialogue asks first; otherwise the nail's layers
	/// are copied to the finger immediately.
	/// </summary>
	public void onFingreNailButtonClicked(int index){
		if (SoundManager.Instance.tapHere) {
			SoundManager.Instance.tapHere = false;
			Destroy(GameObject.FindWithTag ("TapHere"));
		}
		// Stored before the dialogue opens, so a later onNailSuitCallback("Yes") from the dialogue
		// knows which nail to open.
		nailIndexClicked = index - 1;

		if (isNailSuitAdded) {
			GameObject fingerNailDialogue = (GameObject)Instantiate (Resources.Load ("FingerNailDialogue"));
			fingerNailDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
		} else {
			onNailSuitCallback ("Yes");
		}

		// menuResolver is raised right before SettingsScript.OnClick on the MenuBtns object. Both
		// view switches follow this same order.
		menuResolver = true;
		GameObject.FindWithTag ("MenuBtns").GetComponent<SettingsScript> ().OnClick ();
	}

	/// <summary>
	/// Copies the edited finger nail back onto the hand nail at nailIndexClicked and restores the
	/// hand view. Every fifth call, counting the scene start, shows an interstitial when the ads
	/// flag is 1.
	/// </summary>
	public void backToHandView(){
		adCount++;
		if (adCount >= 5) {
			if (PlayerPrefs.GetInt ("ads") == 1) {
				AdHandler.showAdmobInterstatial ();
				adCount = 0;
			}
		}
		isHand = true;
		bottomFingrePanel.SetActive (false);
		bottomHandPanel.SetActive (true);
		hand.SetActive (true);

		GameObject curNail = fingre.transform.GetChild (0).gameObject;
		Transform jewelLayer = curNail.transform.GetChild (4);
		// DestroyImmediate removes the ornament Buttons before cloning, so the hand copies carry
		// no selection buttons; onNailSuitCallback adds fresh ones when the nail is reopened.
		if (jewelLayer.childCount != 0) {
			for (int i = 0; i < jewelLayer.childCount; i++) {
				Button clickButton = jewelLayer.GetChild (i).gameObject.GetComponent<Button> ();
				DestroyImmediate (clickButton);
			}
		}

		// Requires nailIndexClicked to be set by onFingreNailButtonClicked; at -1 this indexing
		// fails.
		GameObject newNailFingre = nails[nailIndexClicked];
		Transform nailT = newNailFingre.transform;
		if (nailT.childCount != 0) {
			for (int i = 0; i < nailT.childCount; i++) {
				Destroy (nailT.GetChild (i).gameObject);
			}
		}

		// PaintImage is removed from each layer with DestroyImmediate before cloning, so the copy
		// keeps the painted image but not the painting component.
		for (int i = 0; i < curNail.transform.childCount; i++) {
			DestroyImmediate(curNail.transform.GetChild(i).gameObject.GetComponent<PaintImage> ());
			// The hand nail's old children are destroyed only at the end of the frame, so they
			// still exist while the new copies are added after them.
			GameObject child = Instantiate (curNail.transform.GetChild (i).gameObject, curNail.transform.GetChild (i).localPosition, curNail.transform.GetChild (i).localRotation) as GameObject;
			child.transform.parent = newNailFingre.transform;
			// Clones start with unit scale and zero rotation, while the position comes from the
			// source layer.
			child.transform.localScale = Vector3.one;
			child.transform.localPosition = curNail.transform.GetChild (i).localPosition;
			child.transform.name = curNail.transform.GetChild (i).name;
			child.transform.localRotation = Quaternion.identity;
		}

		fingre.SetActive (false);
		sideMenuOnFingre.SetActive (false);

		// Passing the open panel again makes changeContentView close it.
		if (currentContent != null) {
			StartCoroutine(changeContentView (currentContent));
		}
		// Clears any suit so every hand nail is shown, with isNailSuitAdded false and the suit
		// layer set to 000.
		onNailSuitClicked (0);
		for (int i = 0; i < nails.Count; i++) {
			nails [i].transform.GetComponent<Image> ().color = Color.white;
		}
		hideOrnamentMenuLayer ();
		menuResolver = true;
		GameObject.FindWithTag ("MenuBtns").GetComponent<SettingsScript> ().OnClick ();
	}

	/// <summary>
	/// Only shows the confirmation dialogue; onApplyToAllCallback does the work when the answer is
	/// Yes.
	/// </summary>
	public void applyToAll(){
		GameObject applyToAllDialogue = (GameObject)Instantiate (Resources.Load ("ApplyToAllDialogue"));
		applyToAllDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
	}

	/// <summary>
	/// Shows the ornament menu for the finger nail's ornament at indexVal. An out-of-range or
	/// default index falls back to the last ornament, and the menu is hidden when there are none.
	/// The menu preview takes the ornament's sprite, and the lock state is refreshed.
	/// </summary>
	private void showOrnamentMenuLayer(int indexVal = -1){
		ornamentMenuLayer.SetActive (true);
		// The menu's child 3 holds, as its first child, the preview image of the selected
		// ornament.
		GameObject selectedOrnamentImage = ornamentMenuLayer.transform.GetChild (3).GetChild (0).gameObject;
		Image selectedOrnamentImageImage = selectedOrnamentImage.GetComponent<Image> ();

		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);
		Debug.Log ("jewelTransform childCount = " + jewelLayer.childCount);
		if (indexVal >= 0 && indexVal < jewelLayer.childCount ) {
			ornamentImageNumber = indexVal;
			Image ornamentImage = jewelLayer.GetChild (indexVal).gameObject.GetComponent<Image> ();
			selectedOrnamentImageImage.sprite = ornamentImage.sprite;
			checkLockedState ();
		}
		else if (jewelLayer.childCount - 1 >= 0) {
			// For example, with three ornaments and indexVal -1, ornament 2 (the newest) is
			// selected.
			ornamentImageNumber = jewelLayer.childCount - 1;
			Image ornamentImage = jewelLayer.GetChild (jewelLayer.childCount - 1).gameObject.GetComponent<Image> ();
			selectedOrnamentImageImage.sprite = ornamentImage.sprite;
			checkLockedState ();
		} else {
			// No ornaments remain, so the selection is cleared by hiding the menu.
			Debug.Log ("hide");
			hideOrnamentMenuLayer ();
		}
	}

	/// <summary>
	/// Resetting ornamentImageNumber to -1 makes every ornament button handler a no-op until
	/// another ornament is selected.
	/// </summary>
	private void hideOrnamentMenuLayer(){
		ornamentImageNumber = -1;
		ornamentMenuLayer.SetActive (false);
	}

	/// <summary>
	/// Toggles the selected ornament's DragScript lock, then refreshes the menu icon and buttons to
	/// match.
	/// </summary>
	public void onOrnamentMenuLockButtonClicked(){
		if (ornamentImageNumber < 0) {
			return;
		}

		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);

		GameObject dragObject = jewelLayer.GetChild(ornamentImageNumber).gameObject;

		DragScript dragScript = dragObject.GetComponent<DragScript> ();
		dragScript.isLocked = !dragScript.isLocked;
		checkLockedState ();
	}

	/// <summary>
	/// Adds 20 degrees about z over 0.1 s; the right button uses -20.
	/// </summary>
	public void onOrnamentMenuRotateLeftButtonClicked(){
		if (ornamentImageNumber < 0) {
			return;
		}
		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);

		GameObject dragObject = jewelLayer.GetChild(ornamentImageNumber).gameObject;
		iTween.RotateAdd (dragObject, new Vector3(0, 0, 20), 0.1f);
	}

	public void onOrnamentMenuRotateRightButtonClicked(){
		if (ornamentImageNumber < 0) {
			return;
		}
		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);
		GameObject dragObject = jewelLayer.GetChild(ornamentImageNumber).gameObject;
		iTween.RotateAdd(dragObject, new Vector3(0, 0, -20), 0.1f);
	}

	/// <summary>
	/// Grows uniformly by 0.2, never past 3. For example, 2.6 becomes 2.8, but 2.9 stays 2.9
	/// because 3.1 would exceed the limit.
	/// </summary>
	public void onOrnamentMenuZoomInButtonClicked(){
		if (ornamentImageNumber < 0) {
			return;
		}
		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);
		GameObject dragObject = jewelLayer.GetChild(ornamentImageNumber).gameObject;

		float newScale = dragObject.transform.localScale.x;

		if (dragObject.transform.localScale.x + 0.2f <= 3) {
			newScale = dragObject.transform.localScale.x + 0.2f;
		} else {
			newScale = dragObject.transform.localScale.x;
		}

		// The two-argument Vector3 sets z scale to 0; only x and y carry the new size.
		dragObject.transform.localScale = new Vector3 (newScale, newScale);
	}

	/// <summary>
	/// Shrinks by 0.2, never below 0.4. For example, 0.7 becomes 0.5, but 0.5 stays 0.5 because 0.3
	/// is under the limit.
	/// </summary>
	public void onOrnamentMenuZoomOutButtonClicked(){
		if (ornamentImageNumber < 0) {
			return;
		}
		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);
		GameObject dragObject = jewelLayer.GetChild(ornamentImageNumber).gameObject;
		float newScale = dragObject.transform.localScale.x;

		if (dragObject.transform.localScale.x - 0.2f >= 0.4f) {
			newScale = dragObject.transform.localScale.x - 0.2f;
		} else {
			newScale = dragObject.transform.localScale.x;
		}

		dragObject.transform.localScale = new Vector3 (newScale, newScale);
	}

	/// <summary>
	/// Deletes the selected ornament and selects the last remaining one, or hides the menu when
	/// none remain.
	/// </summary>
	public void onOrnamentMenuDeleteButtonClicked(){
		if (ornamentImageNumber < 0) {
			return;
		}
		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);
		GameObject dragObject = jewelLayer.GetChild(ornamentImageNumber).gameObject;

		// DestroyImmediate drops childCount at once, so the following check and index see the
		// remaining ornaments.
		DestroyImmediate(dragObject);

		if (jewelLayer.childCount - 1 >= 0) {
			showOrnamentMenuLayer (jewelLayer.childCount - 1);
		} else {
			hideOrnamentMenuLayer ();
		}
	}

	/// <summary>
	/// Shows the locked or unlocked icon on menu child 0 for the selected ornament. While locked,
	/// buttons on children 1 and up are disabled; child 0, the lock toggle, stays usable.
	/// </summary>
	private void checkLockedState(){
		if (ornamentImageNumber < 0) {
			return;
		}
		Transform jewelLayer = fingre.transform.GetChild (0).GetChild (4);
		GameObject dragObject = jewelLayer.GetChild(ornamentImageNumber).gameObject;

		DragScript dragScript = dragObject.GetComponent<DragScript> ();

		if (dragScript.isLocked) {
			dragScript.isLocked = true;
			ornamentMenuLayer.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("ornamentMenuLayer/locked", typeof(Sprite)) as Sprite;
			for (int i = 1; i < ornamentMenuLayer.transform.childCount; i++) {
				ornamentMenuLayer.transform.GetChild (i).GetComponent<Button> ().interactable = false;
			}
		} else {
			dragScript.isLocked = false;
			ornamentMenuLayer.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("ornamentMenuLayer/unlocked", typeof(Sprite)) as Sprite;
			for (int i = 1; i < ornamentMenuLayer.transform.childCount; i++) {
				ornamentMenuLayer.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}
		}
	}

	public void homeButtonClicked(){
		NavigationManager.instance.ReplaceScene (GameScene.MAINMENU);
	}

	/// <summary>
	/// On Yes, copies the finger nail's layers onto every hand nail, using the same steps as
	/// backToHandView but for each nail. It then returns to the hand view, clears any suit and
	/// closes the open panel.
	/// </summary>
	public void onApplyToAllCallback(string clickedButton){
		if(clickedButton == "Yes")
		{
			isHand = true;
			bottomFingrePanel.SetActive (false);
			bottomHandPanel.SetActive (true);
			hand.SetActive (true);

			fingre.SetActive (false);
			sideMenuOnFingre.SetActive (false);

			GameObject curNail = fingre.transform.GetChild (0).gameObject;
			Transform jewelLayer = curNail.transform.GetChild (4);
			if (jewelLayer.childCount != 0) {
				for (int i = 0; i < jewelLayer.childCount; i++) {
					Button clickButton = jewelLayer.GetChild (i).gameObject.GetComponent<Button> ();
					DestroyImmediate (clickButton);
				}
			}
				
			if (currentContent != null) {
				StartCoroutine(changeContentView (currentContent));
			}

			// Old hand-nail children are destroyed with Destroy, so they remain until the frame
			// ends; the new copies are added after them.
			for (int j = 0; j < nails.Count; j++) {
				Transform nailT = nails[j].transform;
				if (nailT.childCount != 0) {
					for (int i = 0; i < nailT.childCount; i++) {
						Destroy (nailT.GetChild (i).gameObject);
					}
				}

				// The first pass removes PaintImage from the finger layers, so no copy on any nail
				// carries it.
				for (int i = 0; i < curNail.transform.childCount; i++) {
					DestroyImmediate(curNail.transform.GetChild(i).gameObject.GetComponent<PaintImage> ());
					GameObject child = Instantiate (curNail.transform.GetChild (i).gameObject, curNail.transform.GetChild (i).localPosition, curNail.transform.GetChild (i).localRotation) as GameObject;
					child.transform.parent = nailT;
					child.transform.localScale = Vector3.one;
					child.transform.localPosition = curNail.transform.GetChild (i).localPosition;
					child.transform.name = curNail.transform.GetChild (i).name;
					child.transform.localRotation = Quaternion.identity;
				}
			}
			onNailSuitClicked (0);
			for (int i = 0; i < nails.Count; i++) {
				nails[i].transform.GetComponent<Image> ().color = Color.white;
			}
			hideOrnamentMenuLayer ();

		}
		else
		{
			
		}
	}

	/// <summary>
	/// On Yes, shows the finger view for nails[nailIndexClicked]. It swaps the finger sprite to
	/// match currHand, replaces the finger nail's children with clones of the hand nail's children,
	/// and gives each cloned ornament a new selection Button.
	/// </summary>
	public void onNailSuitCallback(string clickedButton){
		if (clickedButton == "Yes") {
			fingre.GetComponent<Image> ().sprite = Resources.Load ("finger" + currHand, typeof(Sprite)) as Sprite;
			isHand = false;
			bottomFingrePanel.SetActive (true);
			bottomHandPanel.SetActive (false);
			hand.SetActive (false);
			fingre.SetActive (true);

			// The finger nail takes the hand nail's shape sprite, so the shape chosen in
			// onNailTypeClicked carries over.
			fingre.transform.GetChild (0).gameObject.GetComponent<Image> ().sprite = nails[nailIndexClicked].GetComponent<Image>().sprite;
			sideMenuOnFingre.SetActive (true);

			if (currentContent != null) {
				StartCoroutine(changeContentView (currentContent));
			}


			// Remove all child objs of the finger nail
			Transform curNail = fingre.transform.GetChild (0);
			// The children are snapshotted into a list before DestroyImmediate runs, because
			// removing them at once would shift the transform's child indices during iteration.
			List<Transform> childList = curNail.Cast<Transform>().ToList();
			foreach (var child in childList)
				DestroyImmediate(child.gameObject);


			//now iterate over all children (nails / paint layer / suitLayer / texture Layer / jewelUI Layer)

			GameObject newNail = nails[nailIndexClicked];
			// Because the old children are already gone, the clones become children 0, 1, 2 and so
			// on, in the order the layer indices rely on.
			for (int i = 0; i < newNail.transform.childCount; i++) {
				GameObject child = Instantiate (newNail.transform.GetChild (i).gameObject, newNail.transform.GetChild (i).localPosition, newNail.transform.GetChild (i).localRotation) as GameObject;
				child.transform.parent = fingre.transform.GetChild (0);
				child.transform.localScale = Vector3.one;
				child.transform.localPosition = newNail.transform.GetChild (i).localPosition;
				child.transform.name = newNail.transform.GetChild (i).name;
			}

			// The ornament layer is found by position 4 among the fresh clones, so the hand nail
			// must have at least five children.
			Transform newJewelLayer = curNail.GetChild (4);
			Debug.Log ("GamePlay.newJewelLayer::" + newJewelLayer.name);
			if (newJewelLayer.childCount != 0) {
				for (int i = 0; i < newJewelLayer.childCount; i++) {
					Debug.Log ("GamePlay.newJewelLayer::" + newJewelLayer.GetChild (i).name);
					GameObject ornamentImage = newJewelLayer.GetChild (i).gameObject;
					Button clickButton = ornamentImage.AddComponent<Button> ();
					clickButton.transition = Selectable.Transition.None;
					// Same click-time lookup as the ornament buttons made in onJewelsClicked.
					// Clicks are ignored in the hand view and when the ornament is already
					// selected.
					clickButton.onClick.AddListener (() => {
						Debug.Log ("GamePlay.isHand::1");
						if (isHand) {
							return;
						}
						Debug.Log ("GamePlay.isHand::2");
						for (int j = 0; j < newJewelLayer.childCount; j++) {
							if (ReferenceEquals (newJewelLayer.GetChild (j).gameObject, clickButton.gameObject) && j != ornamentImageNumber) {
								m_instance.showOrnamentMenuLayer (j);
							}
						}
					});
				}
			}
		} else {
			
		}
	}

	private void onNailSuitCancelCallback(){
	}

	/// <summary>
	/// Resets layers 0, 1, 2 and 4 of every hand nail to their base sprites and removes all
	/// ornaments from layer 4. Child 3 is left unchanged.
	/// </summary>
	public void clearNails(){
		foreach (GameObject nail in nails) {
			Transform nailT = nail.transform;
			nailT.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("nailTextures", typeof(Sprite)) as Sprite;
			nailT.GetChild (1).GetComponent<Image> ().sprite = Resources.Load ("Kits/textures/000", typeof(Sprite)) as Sprite;
			nailT.GetChild (2).GetComponent<Image> ().sprite = Resources.Load ("Kits/stickers/000", typeof(Sprite)) as Sprite;
			nailT.GetChild (4).GetComponent<Image> ().sprite = Resources.Load ("Kits/textures/000", typeof(Sprite)) as Sprite;
			// Destroy is deferred until the end of the frame, so childCount stays the same and the
			// loop reaches every ornament.
			for (int i = 0; i < nailT.GetChild (4).childCount; i++) {
				Destroy (nailT.GetChild (4).GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Only shows the confirmation dialogue; resetCallback does the reset when the answer is Yes.
	/// </summary>
	public void reset(){
		GameObject resetDialogue = (GameObject)Instantiate (Resources.Load ("ResetDialogue"));
		resetDialogue.transform.SetParent (GameObject.FindWithTag ("MainCanvas").transform, false);
	}

	/// <summary>
	/// On Yes, returns to the hand view and undoes every decoration. It clears any suit, resets
	/// each nail's layers and ornaments like clearNails, sets every ring to sprite 000 and closes
	/// the open panel. The hand and background sprites are left unchanged.
	/// </summary>
	public void resetCallback(string clickedButton){
		if(clickedButton == "Yes")
		{
			paintMode = false;
			Debug.Log("reset");
			isHand = true;
			bottomFingrePanel.SetActive (false);
			bottomHandPanel.SetActive (true);
			hand.SetActive (true);
			onNailSuitClicked (0);

			foreach (GameObject nail in nails) {
				Transform nailT = nail.transform;
				nailT.GetChild (0).GetComponent<Image> ().sprite = Resources.Load ("nailTextures", typeof(Sprite)) as Sprite;
				nailT.GetChild (1).GetComponent<Image> ().sprite = Resources.Load ("Kits/textures/000", typeof(Sprite)) as Sprite;
				nailT.GetChild (2).GetComponent<Image> ().sprite = Resources.Load ("Kits/stickers/000", typeof(Sprite)) as Sprite;
				nailT.GetChild (4).GetComponent<Image> ().sprite = Resources.Load ("Kits/textures/000", typeof(Sprite)) as Sprite;
				for (int i = 0; i < nailT.GetChild (4).childCount; i++) {
					Destroy (nailT.GetChild (4).GetChild(i).gameObject);
				}
			}

			// Ring slots are reset in place; ringIndexClicked keeps its last value.
			foreach (GameObject ring in rings) {
				Transform ringT = ring.transform;
				ringT.GetComponent<Image>().sprite = Resources.Load ("Kits/rings/000", typeof(Sprite)) as Sprite;
			}

			fingre.SetActive (false);
			sideMenuOnFingre.SetActive (false);


			if (currentContent != null) {
				StartCoroutine(changeContentView (currentContent));
			}
			for (int i = 0; i < nails.Count; i++) {
				nails [i].transform.GetComponent<Image> ().color = Color.white;
			}
			hideOrnamentMenuLayer ();
		}
		else
		{
			
		}
	}

	private void resetCancelCallback(){
		
	}

	/// <summary>
	/// Raised right before each SettingsScript.OnClick call in this class.
	/// </summary>
	public bool menuResolver = false;

	/// <summary>
	/// Leaves this scene for the store through NavigationManager, as homeButtonClicked does for the
	/// main menu.
	/// </summary>
	public void showStore(){
		NavigationManager.instance.ReplaceScene (GameScene.Store);
	}
}
