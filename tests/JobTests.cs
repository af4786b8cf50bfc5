/*
 * Drives the game end to end and checks what it leaves behind. Each fact creates a Play in a using
 * declaration, so it is disposed when the test ends. It feeds Play command strings through Do:
 * call a handler, wait seconds, press a key, answer a dialog, touch, release, click or drag. It
 * then inspects objects found by name through Play's indexer, which must give null once an object
 * is destroyed, along with sprite names, screen positions, PlayerPrefs and captured output. Pixel
 * and Polish are helpers for the painting tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of ../shared/JOBS.md, in its order, through the start.
public class JobTests {
	/// <summary>
	/// Reads from the texture of the big nail's first child image, the layer the polish tests paint
	/// on; those tests expect a touch at 540, 960 to land on texture pixel (64, 64).
	/// </summary>
	static Color Pixel (Play play, int x, int y) => play["bigNail"].transform.GetChild (0).GetComponent<Image> ().sprite.texture.GetPixel (x, y);

	/// <summary>
	/// Keeps the RGB of a palette entry but swaps in the given alpha, because a painted pixel is
	/// expected to take its alpha from the nail sprite beneath it rather than from the palette.
	/// </summary>
	static Color Polish (int index, float alpha = 1) {
		Color c = Colors.instance.colorList[index];
		return new Color (c.r, c.g, c.b, alpha);
	}

	/// <summary>
	/// Checks the opening timeline. At 0.1 s all eight packs are unlocked and ads are off. At 0.5 s
	/// the title has moved but the play button has not. By 1.4 s the title is at its inactive
	/// marker, and by 1.9 s the button is at its own. After another 0.4 s the button has grown by
	/// at least 0.01 while staying within 1 to 1.1.
	/// </summary>
	[Fact]
	public void Launch_SlidesInTheTitleThenThePlayButtonThenPulses () {
		using var play = new Play ();
		Vector3 titleStart = play.ScreenPosition ("title"), buttonStart = play.ScreenPosition ("playButton");
		play.Do ("wait 0.1");
		Assert.All (new[] { "metal", "fimo", "jewel", "texture", "sticker", "texturesuite", "rings", "backgrounds" }, pack => Assert.Equal (1, PlayerPrefs.GetInt (pack)));
		// The default of 1 makes a missing ads key fail the check instead of passing as 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("ads", 1));
		Assert.DoesNotContain ("banner", play.Output);
		play.Do ("wait 0.4");
		Assert.NotEqual (titleStart.y, play.ScreenPosition ("title").y);
		Play.Near (buttonStart, play.ScreenPosition ("playButton"));
		play.Do ("wait 0.9");
		Play.Near (play.ScreenPosition ("titleInactive"), play.ScreenPosition ("title"));
		play.Do ("wait 0.5");
		Play.Near (play.ScreenPosition ("playButtonInactive"), play.ScreenPosition ("playButton"));
		float pulse = play["playButton"].transform.localScale.x;
		play.Do ("wait 0.4");
		Assert.InRange (pulse, 1f, 1.1f);
		Assert.InRange (play["playButton"].transform.localScale.x, pulse + 0.01f, 1.1f);
	}

	/// <summary>
	/// Pressing play must create the gameplay scene and destroy the menu, not merely hide it.
	/// </summary>
	[Fact]
	public void Play_ReplacesTheMenuWithTheGameplayScene () {
		using var play = new Play ();
		play.Do ("call MainMenu.onPlayBtnClick");
		Assert.NotNull (play["gamePlay"]);
		Assert.Null (play["mainMenu"]);
	}

	/// <summary>
	/// Escape in gameplay raises the back-to-menu alert, and both No and cancel keep gameplay. Yes
	/// returns to the menu. Escape from the store goes back to the menu without quitting, and only
	/// a further escape on the menu sets the quit flag.
	/// </summary>
	[Fact]
	public void BackKey_QuitsOnTheMenu_AsksInGameplay_LeavesTheStore () {
		using var play = new Play ();
		play.Hand ().Do ("key escape");
		Assert.Contains ("Alert: Back to Main Menu", play.Output);
		play.Do ("answer No", "key escape", "answer cancel");
		Assert.NotNull (play["gamePlay"]);
		play.Do ("key escape", "answer Yes");
		Assert.NotNull (play["mainMenu"]);
		Assert.Null (play["gamePlay"]);
		play.Do ("call MainMenu.onPlayBtnClick", "call GamePlay.showStore", "key escape");
		Assert.NotNull (play["mainMenu"]);
		Assert.Null (play["Store"]);
		Assert.False (Engine.quit);
		play.Do ("key escape");
		Assert.True (Engine.quit);
	}

	/// <summary>
	/// Setting the backgrounds pack to 0 makes background 9 a purchase. Confirming the buy dialog
	/// must then open the store in place of gameplay.
	/// </summary>
	[Fact]
	public void HomeAndStore_ReturnToTheMenuOrOpenTheStore () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.homeButtonClicked");
		Assert.NotNull (play["mainMenu"]);
		play.Do ("call MainMenu.onPlayBtnClick", "call SettingsScript.HomeBtnCallBack");
		Assert.NotNull (play["mainMenu"]);
		play.Do ("call MainMenu.onPlayBtnClick", "call GamePlay.showStore");
		Assert.NotNull (play["Store"]);
		play.Do ("key escape", "call MainMenu.onPlayBtnClick");
		// Changed directly, so no UI path is needed to lock the pack before the buy dialog is
		// reached.
		PlayerPrefs.SetInt ("backgrounds", 0);
		play.Do ("call GamePlay.onButtonClick 9", "call DialogueBoxScript.OnBuyOkClick");
		Assert.NotNull (play["Store"]);
		Assert.Null (play["gamePlay"]);
	}

	/// <summary>
	/// The welcome dialog sits under the Canvas and shows only on the first entry. The tap hint
	/// under the hand survives leaving and re-entering until a nail is tapped, and it stays gone
	/// afterwards.
	/// </summary>
	[Fact]
	public void FirstEntry_WelcomesOnce_AndTheHintStaysUntilANailIsTapped () {
		using var play = new Play ();
		play.Do ("call MainMenu.onPlayBtnClick");
		Assert.Equal ("Canvas", play["WelcomeDialogue(Clone)"].transform.parent.name);
		Assert.Equal ("hand", play["TapHere(Clone)"].transform.parent.name);
		play.Do ("call DialogueBoxScript.OnCloseClick");
		Assert.Null (play["WelcomeDialogue(Clone)"]);
		play.Do ("call GamePlay.homeButtonClicked", "call MainMenu.onPlayBtnClick");
		Assert.Null (play["WelcomeDialogue(Clone)"]);
		Assert.NotNull (play["TapHere(Clone)"]);
		play.Do ("call GamePlay.onFingreNailButtonClicked 1");
		Assert.Null (play["TapHere(Clone)"]);
		play.Do ("call GamePlay.homeButtonClicked", "call MainMenu.onPlayBtnClick");
		Assert.Null (play["TapHere(Clone)"]);
	}

	/// <summary>
	/// The scroll view's starting position is taken as its hidden spot, and its inactive marker as
	/// the shown spot. Each pair gives a handler and the content object it must activate and attach
	/// to the ScrollRect. A second press of the same icon must deactivate that content and slide
	/// the panel back.
	/// </summary>
	[Fact]
	public void KitPanel_EachIconSlidesItsKitIn_AndTheSameIconClosesIt () {
		using var play = new Play ();
		play.Hand ();
		Vector3 hidden = play.ScreenPosition ("scrollView"), shown = play.ScreenPosition ("scrollViewInactive");
		string[] kits = { "onBackgroundIconClicked bgContent", "onHandIconClicked handContent", "onNailTypeMenuIconClicked nailTypesContent",
			"onRingsMenuIconClicked ringsContent", "onNailSuitMenuIconClicked nailSuitContent", "onNailPolishMenuIconClicked nailPolishContent",
			"onNailPolishLinesMenuIconClicked nailPolishLinesContent", "onTexturesMenuIconClicked texturesContent",
			"onStickersMenuIconClicked stikersContent", "onJewelsMenuIconClicked jewelsContent", "onMetalsMenuIconClicked metalsContent",
			"onFimosMenuIconClicked fimosContent" };
		foreach (string[] kit in kits.Select (k => k.Split (' '))) {
			play.Do ("call GamePlay." + kit[0], "wait 1");
			Assert.True (play[kit[1]].activeSelf, kit[1]);
			Assert.Same (play[kit[1]].transform, play["scrollView"].GetComponent<ScrollRect> ().content);
			Play.Near (shown, play.ScreenPosition ("scrollView"));
			play.Do ("call GamePlay." + kit[0], "wait 1");
			Assert.False (play[kit[1]].activeSelf, kit[1]);
			Play.Near (hidden, play.ScreenPosition ("scrollView"));
		}
	}

	/// <summary>
	/// The background index maps straight to the sprite number: 3 gives bg3.
	/// </summary>
	[Fact]
	public void Background_ShowsTheChosenOne () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onButtonClick 3");
		Assert.Equal ("Kits/Backgrounds/bg3", play.Sprite ("background"));
	}

	/// <summary>
	/// The chosen hand number is carried into the finger view, so hand 4 later shows finger4.
	/// </summary>
	[Fact]
	public void Hand_ShowsTheChosenOne_AndTheFingerViewFollows () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onHandButtonClick 4");
		Assert.Equal ("hand/hand4", play.Sprite ("hand"));
		play.Do ("call GamePlay.onFingreNailButtonClicked 1");
		Assert.Equal ("finger4", play.Sprite ("fingre"));
	}

	/// <summary>
	/// Nail shape indices are zero-based while sprite names are one-based with three digits: index
	/// 9 gives 9 + 1 = 10, so "010" on each of the five nails.
	/// </summary>
	[Fact]
	public void NailShape_GoesOnAllFiveNails () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onNailTypeClicked 9");
		for (int i = 1; i <= 5; i++) Assert.Equal ("Kits/nails/010", play.Sprite ("nail" + i));
	}

	/// <summary>
	/// Rings use the index unchanged, and finger index 2 is ring3. Before any ring is chosen a
	/// tapped finger gets ring 000; after choosing 5 it gets 005.
	/// </summary>
	[Fact]
	public void Rings_GoOnTheTappedFinger_OnceARingIsChosen () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onRingFingreButtonClicked 2");
		Assert.Equal ("Kits/rings/000", play.Sprite ("ring3"));
		play.Do ("call GamePlay.onRingsClicked 5", "call GamePlay.onRingFingreButtonClicked 2");
		Assert.Equal ("Kits/rings/005", play.Sprite ("ring3"));
	}

	/// <summary>
	/// A suit other than 0 shows its sprite, resets the nail's texture layer to 000 and makes the
	/// nail image clear. Suit 0 shows 000 and restores white.
	/// </summary>
	[Fact]
	public void NailSuit_HidesAndClearsTheNails_AndSuit0TakesItOff () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onTexturesClicked 2", "call GamePlay.backToHandView");
		Assert.Equal ("Kits/textures/002", play.LayerSprite ("nail1", 1));
		play.Do ("call GamePlay.onNailSuitClicked 3");
		Assert.Equal ("Kits/NailSuit/003", play.Sprite ("nailSuitLayer"));
		Assert.Equal ("Kits/textures/000", play.LayerSprite ("nail1", 1));
		Assert.Equal (Color.clear, play["nail1"].GetComponent<Image> ().color);
		play.Do ("call GamePlay.onNailSuitClicked 0");
		Assert.Equal ("Kits/NailSuit/000", play.Sprite ("nailSuitLayer"));
		Assert.Equal (Color.white, play["nail1"].GetComponent<Image> ().color);
	}

	/// <summary>
	/// Nail type 4 gives nails/005 on the big nail, and the sticker chosen on that nail reappears
	/// on layer 2 when it is reopened. With a suit on, tapping a nail first raises a dialog: close
	/// returns to the hand view, and yes opens the finger view.
	/// </summary>
	[Fact]
	public void OpenNail_CopiesItsLayersOntoTheBigNail_AndAsksFirstWhenASuitIsOn () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onNailTypeClicked 4", "call GamePlay.onFingreNailButtonClicked 2", "call GamePlay.onStickersClicked 3",
			"call GamePlay.backToHandView", "call GamePlay.onFingreNailButtonClicked 2");
		Assert.True (play["fingre"].activeSelf);
		Assert.False (play["hand"].activeSelf);
		Assert.Equal ("Kits/nails/005", play.Sprite ("bigNail"));
		Assert.Equal ("Kits/stickers/003", play.LayerSprite ("bigNail", 2));
		Assert.Null (play["TapHere(Clone)"]);
		play.Do ("call GamePlay.backToHandView", "call GamePlay.onNailSuitClicked 1", "call GamePlay.onFingreNailButtonClicked 3");
		Assert.NotNull (play["FingerNailDialogue(Clone)"]);
		play.Do ("call DialogueBoxScript.OnCloseClick");
		Assert.Null (play["FingerNailDialogue(Clone)"]);
		Assert.False (play["fingre"].activeSelf);
		Assert.True (play["hand"].activeSelf);
		play.Do ("call GamePlay.onFingreNailButtonClicked 3", "call DialogueBoxScript.OnFingerNailYes");
		Assert.True (play["fingre"].activeSelf);
	}

	/// <summary>
	/// Before painting, pixel (70, 64) of the big nail's own texture is given alpha 0.5. After a
	/// touch, (64, 64) must hold palette colour 4 at full alpha and (70, 64) the same colour at
	/// 0.5. The layer's sprite object must stay the same one, so painting writes into the existing
	/// texture.
	/// </summary>
	[Fact]
	public void Polish_PaintsThePaletteColourWhereTouched_WithTheNailsAlpha () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onNailPolishColorClicked 4");
		play["bigNail"].GetComponent<Image> ().sprite.texture.SetPixel (70, 64, new Color (1, 1, 1, 0.5f));
		// The wait lets the polish layer be set up, so its blank starting pixel can be checked as
		// white.
		play.Do ("wait 0.1");
		Assert.Equal (Color.white, Pixel (play, 64, 64));
		Image layer = play["bigNail"].transform.GetChild (0).GetComponent<Image> ();
		Sprite sprite = layer.sprite;
		play.Do ("touch 540 960", "wait 0.1", "release");
		Assert.Same (sprite, layer.sprite);
		Assert.Equal (Polish (4), Pixel (play, 64, 64));
		Assert.Equal (Polish (4, 0.5f), Pixel (play, 70, 64));
	}

	/// <summary>
	/// From the centre pixel (64, 64), the pixel 25 above is painted and the one 26 above is
	/// untouched, which pins the radius at exactly 25.
	/// </summary>
	[Fact]
	public void PolishLines_PaintADiscOfRadius25 () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onNailPolishLinesColorClicked 6", "touch 540 960", "release");
		Assert.Equal (Polish (6), Pixel (play, 64, 64 + 25));
		Assert.Equal (Color.white, Pixel (play, 64, 64 + 26));
	}

	/// <summary>
	/// Textures keep their index unchanged: 3 gives textures/003 on child 1 of the big nail.
	/// </summary>
	[Fact]
	public void Texture_GoesOnTheNailsLayer1 () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onTexturesClicked 3");
		Assert.Equal ("Kits/textures/003", play.LayerSprite ("bigNail", 1));
	}

	/// <summary>
	/// Stickers likewise keep the index: 2 gives stickers/002 on child 2.
	/// </summary>
	[Fact]
	public void Sticker_GoesOnTheNailsLayer2 () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onStickersClicked 2");
		Assert.Equal ("Kits/stickers/002", play.LayerSprite ("bigNail", 2));
	}

	/// <summary>
	/// Jewels, metals and fimos share child 4 of the big nail in the order they were added. Their
	/// indices are shifted by one, so 0, 1 and 2 give 001, 002 and 003. The last one added becomes
	/// selected, and clicking another selects it.
	/// </summary>
	[Fact]
	public void Ornaments_AreAddedSelectedAndDraggedWithinTheirBounds () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onJewelsClicked 0", "call GamePlay.onMetalsClicked 1", "call GamePlay.onFimosClicked 2");
		Transform layer = play["bigNail"].transform.GetChild (4);
		Assert.Equal (new[] { "Kits/jewels/001", "Kits/metals/002", "Kits/fimos/003" }, layer.Cast<Transform> ().Select (t => t.GetComponent<Image> ().sprite.name));
		Assert.Equal ("Kits/fimos/003", play.Sprite ("selectedOrnamentImage"));
		play.Do ("click jewel1");
		Assert.Equal ("Kits/jewels/001", play.Sprite ("selectedOrnamentImage"));
		play.Do ("drag jewel1 600 1200");
		Play.Near (new Vector3 (600, 1200), play.ScreenPosition ("jewel1"));
		// The target lies outside the allowed area, so x is raised to 0.35 of the screen width and
		// y lowered to 0.85 of its height.
		play.Do ("drag jewel1 100 1900");
		Play.Near (new Vector3 (0.35f * Screen.width, 0.85f * Screen.height), play.ScreenPosition ("jewel1"));
	}

	/// <summary>
	/// Adding jewels 0 and 1 leaves jewel2 selected. Locking sets the locked sprite, disables zoom
	/// and ignores drags. Each rotate press turns 20 degrees (left +20, then two rights give -20).
	/// Zoom steps by 0.2 from 1: one in gives 1.2, then two outs give 0.8. Deleting the selected
	/// ornament selects the remaining one, and deleting the last hides the menu.
	/// </summary>
	[Fact]
	public void OrnamentMenu_LocksRotatesZoomsAndDeletes () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onJewelsClicked 0", "call GamePlay.onJewelsClicked 1",
			"call GamePlay.onOrnamentMenuLockButtonClicked");
		Assert.Equal ("ornamentMenuLayer/locked", play.Sprite ("lockButton"));
		Assert.False (play["zoomInButton"].GetComponent<Button> ().interactable);
		Vector3 at = play.ScreenPosition ("jewel2");
		play.Do ("drag jewel2 600 1200");
		Play.Near (at, play.ScreenPosition ("jewel2"));
		play.Do ("call GamePlay.onOrnamentMenuLockButtonClicked");
		Assert.Equal ("ornamentMenuLayer/unlocked", play.Sprite ("lockButton"));
		Assert.True (play["zoomInButton"].GetComponent<Button> ().interactable);
		play.Do ("call GamePlay.onOrnamentMenuRotateLeftButtonClicked", "wait 0.2");
		Assert.Equal (20, RuleTests.Angle (play["jewel2"]), 1);
		play.Do ("call GamePlay.onOrnamentMenuRotateRightButtonClicked", "wait 0.2", "call GamePlay.onOrnamentMenuRotateRightButtonClicked", "wait 0.2");
		Assert.Equal (-20, RuleTests.Angle (play["jewel2"]), 1);
		play.Do ("call GamePlay.onOrnamentMenuZoomInButtonClicked");
		Assert.Equal (1.2f, play["jewel2"].transform.localScale.x, 3);
		play.Do ("call GamePlay.onOrnamentMenuZoomOutButtonClicked", "call GamePlay.onOrnamentMenuZoomOutButtonClicked");
		Assert.Equal (0.8f, play["jewel2"].transform.localScale.x, 3);
		play.Do ("click jewel1", "call GamePlay.onOrnamentMenuDeleteButtonClicked");
		Assert.Null (play["jewel1"]);
		Assert.Equal ("Kits/jewels/002", play.Sprite ("selectedOrnamentImage"));
		play.Do ("call GamePlay.onOrnamentMenuDeleteButtonClicked");
		Assert.Null (play["jewel2"]);
		Assert.False (play["ornamentMenuLayer"].activeSelf);
	}

	/// <summary>
	/// Leaving the finger view copies the big nail back onto nail2 with all five child layers. This
	/// includes the texture and the ornament, which must arrive without a Button. It also closes
	/// the open kit panel and leaves the suit at 000.
	/// </summary>
	[Fact]
	public void BackToHand_CopiesTheNailBack_AndClosesTheFingerViewAndPanel () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 2", "call GamePlay.onTexturesClicked 3", "call GamePlay.onJewelsClicked 0",
			"call GamePlay.onTexturesMenuIconClicked", "wait 1", "call GamePlay.backToHandView", "wait 1");
		Assert.False (play["fingre"].activeSelf);
		Assert.True (play["hand"].activeSelf);
		Assert.False (play["texturesContent"].activeSelf);
		Assert.Equal (5, play["nail2"].transform.childCount);
		Assert.Equal ("Kits/textures/003", play.LayerSprite ("nail2", 1));
		Transform ornament = play["nail2"].transform.GetChild (4).GetChild (0);
		Assert.Equal ("Kits/jewels/001", ornament.GetComponent<Image> ().sprite.name);
		Assert.Null (ornament.GetComponent<Button> ());
		Assert.Equal ("Kits/NailSuit/000", play.Sprite ("nailSuitLayer"));
	}

	/// <summary>
	/// Closing the dialog changes nothing: the finger view stays and nail3 keeps sticker 000. Only
	/// OK copies sticker 004 onto all five nails and returns to the hand view.
	/// </summary>
	[Fact]
	public void ApplyToAll_CopiesTheNailOntoAllFive_OnlyOnOk () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onStickersClicked 4", "call GamePlay.applyToAll");
		Assert.NotNull (play["ApplyToAllDialogue(Clone)"]);
		play.Do ("call DialogueBoxScript.OnCloseClick");
		Assert.Null (play["ApplyToAllDialogue(Clone)"]);
		Assert.True (play["fingre"].activeSelf);
		Assert.Equal ("Kits/stickers/000", play.LayerSprite ("nail3", 2));
		play.Do ("call GamePlay.applyToAll", "call DialogueBoxScript.OnApplyOkClick");
		for (int i = 1; i <= 5; i++) Assert.Equal ("Kits/stickers/004", play.LayerSprite ("nail" + i, 2));
		Assert.False (play["fingre"].activeSelf);
		Assert.True (play["hand"].activeSelf);
	}

	/// <summary>
	/// Ring 3 goes on finger index 0, which is ring1. Closing the dialog keeps everything. Yes
	/// resets rings and textures to 000 and empties the ornament layer. A second reset also removes
	/// a suit and turns the nail white again.
	/// </summary>
	[Fact]
	public void Reset_ClearsNailsRingsAndSuit_OnlyOnYes () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onRingsClicked 3", "call GamePlay.onRingFingreButtonClicked 0", "call GamePlay.onFingreNailButtonClicked 1",
			"call GamePlay.onTexturesClicked 2", "call GamePlay.onJewelsClicked 0", "call GamePlay.backToHandView", "call GamePlay.reset");
		Assert.NotNull (play["ResetDialogue(Clone)"]);
		play.Do ("call DialogueBoxScript.OnCloseClick");
		Assert.Equal ("Kits/rings/003", play.Sprite ("ring1"));
		Assert.Equal ("Kits/textures/002", play.LayerSprite ("nail1", 1));
		play.Do ("call GamePlay.reset", "call DialogueBoxScript.OnResetYesClick");
		Assert.Equal ("Kits/rings/000", play.Sprite ("ring1"));
		Assert.Equal ("Kits/textures/000", play.LayerSprite ("nail1", 1));
		Assert.Equal (0, play["nail1"].transform.GetChild (4).childCount);
		play.Do ("call GamePlay.onNailSuitClicked 4", "call GamePlay.reset", "call DialogueBoxScript.OnResetYesClick");
		Assert.Equal ("Kits/NailSuit/000", play.Sprite ("nailSuitLayer"));
		Assert.Equal (Color.white, play["nail1"].GetComponent<Image> ().color);
	}

	/// <summary>
	/// OnClick fans the five buttons out to their Pos markers at scale 1 within 0.5 s. A second
	/// click folds them onto the menu button at scale 0 within 1 s. Entering or leaving the finger
	/// view folds an open menu as well. Hand shot and selfie are hidden only while the finger view
	/// is shown.
	/// </summary>
	[Fact]
	public void SettingsMenu_FansOutAndFolds_HidingTwoButtonsInTheFingerView () {
		using var play = new Play ();
		string[] buttons = { "homeButton", "soundButton", "handShotButton", "selfieButton", "moreGamesButton" };
		play.Hand ().Do ("call SettingsScript.OnClick", "wait 0.5");
		foreach (string button in buttons) {
			Play.Near (play.ScreenPosition (button + "Pos"), play.ScreenPosition (button));
			Assert.Equal (1, play[button].transform.localScale.x);
		}
		play.Do ("call SettingsScript.OnClick", "wait 1");
		foreach (string button in buttons) {
			Play.Near (play.ScreenPosition ("menuButton"), play.ScreenPosition (button));
			Assert.Equal (0, play[button].transform.localScale.x);
		}
		play.Do ("call SettingsScript.OnClick", "wait 0.5", "call GamePlay.onFingreNailButtonClicked 1", "wait 1");
		Play.Near (play.ScreenPosition ("menuButton"), play.ScreenPosition ("homeButton"));
		Assert.False (play["handShotButton"].activeSelf);
		Assert.False (play["selfieButton"].activeSelf);
		play.Do ("call SettingsScript.OnClick", "wait 0.5", "call GamePlay.backToHandView", "wait 1");
		Play.Near (play.ScreenPosition ("menuButton"), play.ScreenPosition ("homeButton"));
		Assert.True (play["handShotButton"].activeSelf);
	}

	/// <summary>
	/// Muting sets the volume to 0 and swaps the sprite. On re-entry the icon is sound_off, so the
	/// starting icon is chosen from the current volume rather than a fixed default. Unmuting
	/// restores a volume of 1.
	/// </summary>
	[Fact]
	public void Sound_MutesAndUnmutes_AndTheIconFollowsTheVolume () {
		using var play = new Play ();
		play.Hand ();
		Assert.Equal ("sound_on", play.Sprite ("soundButton"));
		play.Do ("call SettingsScript.SoundOnBtnCallBack");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("GamePlay/MenuBtns/SOUNDoffBtn", play.Sprite ("soundButton"));
		play.Do ("call GamePlay.homeButtonClicked", "call MainMenu.onPlayBtnClick");
		Assert.Equal ("sound_off", play.Sprite ("soundButton"));
		play.Do ("call SettingsScript.SoundOnBtnCallBack");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("GamePlay/MenuBtns/SOUNDONBtn", play.Sprite ("soundButton"));
	}

	/// <summary>
	/// The data folder is deleted first so that Assert.Single can count exactly the new screenshot.
	/// While the shot runs, the settings menu is transparent, the panels are off and the flash is
	/// on. After 0.5 s the file exists, the gallery message names it, and the UI is restored.
	/// </summary>
	[Fact]
	public void HandShot_HidesTheUi_SavesAScreenshot_AndShowsTheUiAgain () {
		if (Directory.Exists (Play.DataPath)) Directory.Delete (Play.DataPath, true);
		using var play = new Play ();
		string[] panels = { "scrollView", "scrollViewBG", "bottomBar" };
		play.Hand ().Do ("call SettingsScript.onHandShot");
		Assert.Equal (0, play["settingsMenu"].GetComponent<CanvasGroup> ().alpha);
		Assert.All (panels, panel => Assert.False (play[panel].activeSelf));
		Assert.True (play["flash"].activeSelf);
		play.Do ("wait 0.5");
		string shot = Assert.Single (Directory.GetFiles (Play.DataPath, "ScreenShot_*.png"));
		Assert.Contains ("Gallery: added " + Path.GetFileName (shot), play.Output);
		Assert.Equal (1, play["settingsMenu"].GetComponent<CanvasGroup> ().alpha);
		Assert.All (panels, panel => Assert.True (play[panel].activeSelf));
		Assert.False (play["flash"].activeSelf);
	}

	/// <summary>
	/// The selfie panel's RawImage must hold a WebCamTexture that is already playing.
	/// </summary>
	[Fact]
	public void Selfie_OpensThePanelWithTheFrontCameraOnIt () {
		using var play = new Play ();
		play.Hand ().Do ("call SettingsScript.onSelfieClick");
		Assert.True (play["selfiePanel"].activeSelf);
		var camera = Assert.IsType<WebCamTexture> (play["selfieCamera"].GetComponent<RawImage> ().texture);
		Assert.True (camera.isPlaying);
	}

	/// <summary>
	/// Only the logged OpenURL line is checked; no page is opened.
	/// </summary>
	[Fact]
	public void MoreGames_OpensTheAddress () {
		using var play = new Play ();
		play.Hand ().Do ("call SettingsScript.moreGames");
		Assert.Contains ("OpenURL: http://moregames.example/", play.Output);
	}

	/// <summary>
	/// In every kit listed, the first icon is 001 and the tenth is 010, and the tenth is 128 wide.
	/// The icons are therefore numbered from 1 in child order.
	/// </summary>
	[Fact]
	public void KitIcons_ShowTheIconOfTheirKitAndNumber_AtItsSize () {
		using var play = new Play ();
		play.Hand ();
		string[] kits = { "onHandIconClicked handContent skinTones", "onNailTypeMenuIconClicked nailTypesContent nails",
			"onRingsMenuIconClicked ringsContent rings", "onNailSuitMenuIconClicked nailSuitContent NailSuit",
			"onNailPolishMenuIconClicked nailPolishContent nailPolishs", "onNailPolishLinesMenuIconClicked nailPolishLinesContent nailPolishsLines",
			"onTexturesMenuIconClicked texturesContent textures", "onStickersMenuIconClicked stikersContent stickers",
			"onJewelsMenuIconClicked jewelsContent jewels", "onMetalsMenuIconClicked metalsContent metals", "onFimosMenuIconClicked fimosContent fimos" };
		foreach (string[] kit in kits.Select (k => k.Split (' '))) {
			play.Do ("call GamePlay." + kit[0], "wait 1");
			Transform content = play[kit[1]].transform;
			Assert.Equal ("Kits_icons/" + kit[2] + "/001", content.GetChild (0).GetComponent<Image> ().sprite.name);
			Assert.Equal ("Kits_icons/" + kit[2] + "/010", content.GetChild (9).GetComponent<Image> ().sprite.name);
			Assert.Equal (128, ((RectTransform)content.GetChild (9)).sizeDelta.x);
		}
	}

	/// <summary>
	/// The Paint object has no sprite until a touch creates one, and release keeps that same
	/// sprite. The shape's one opaque pixel at (1, 2) becomes opaque red, while (2, 1), left unset,
	/// becomes red with alpha 0. The swapped coordinates catch x and y being transposed.
	/// </summary>
	[Fact]
	public void Paint_FillsItsSpriteWithRedInTheShapeOfTheOtherSprite () {
		using var play = new Play ();
		var shape = new Texture2D (4, 4);
		shape.SetPixel (1, 2, new Color (0, 0, 0, 1));
		SpriteRenderer source = new GameObject ("shape").AddComponent<SpriteRenderer> ();
		source.sprite = Sprite.Create (shape, new Rect (0, 0, 4, 4), new Vector2 (0.5f, 0.5f));
		var painted = new GameObject ("painted");
		painted.AddComponent<SpriteRenderer> ();
		painted.AddComponent<Paint> ().spriteRendererComponent1 = source;
		play.Do ("wait 0.1");
		Assert.Null (painted.GetComponent<SpriteRenderer> ().sprite);
		play.Do ("touch 10 10");
		Sprite sprite = painted.GetComponent<SpriteRenderer> ().sprite;
		play.Do ("wait 0.1", "release");
		Assert.Same (sprite, painted.GetComponent<SpriteRenderer> ().sprite);
		Texture2D texture = sprite.texture;
		Assert.Equal (new Color (1, 0, 0, 1), texture.GetPixel (1, 2));
		Assert.Equal (new Color (1, 0, 0, 0), texture.GetPixel (2, 1));
	}
}
