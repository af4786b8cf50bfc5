/*
 * Rules of the hand view, each tested from a fresh Play session: kit items gated by PlayerPrefs
 * pack flags, kit panel switching and lock markers, ornament zoom limits and menu guards,
 * interstitial ad timing, and the shape and rounding of a polish touch. Each test enters the hand
 * view through Hand, issues typed commands, then checks scene objects found by name. Angle and
 * Painted read a transform rotation and texture pixels directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on, through the start.
public class RuleTests {
	/// <summary>
	/// For a rotation about z only, z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w) is θ in
	/// radians; dividing by Deg2Rad gives degrees, e.g. z = w ≈ 0.7071 gives 2·π/4 → 90.
	/// </summary>
	public static float Angle (GameObject o) => 2 * MathF.Atan2 (o.transform.localRotation.z, o.transform.localRotation.w) / Mathf.Deg2Rad;

	/// <summary>
	/// Reads the texture behind bigNail's first child and treats a pixel as painted when its green
	/// channel is under 0.5.
	/// </summary>
	static bool Painted (Play play, int x, int y) => play["bigNail"].transform.GetChild (0).GetComponent<Image> ().sprite.texture.GetPixel (x, y).g < 0.5f;

	[Fact]
	public void LockedItems_OpenTheBuyDialogueOnlyWhileTheirPackIs0 () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1");
		(string handler, int lastFree, string pack)[] kits = { ("onButtonClick", 8, "backgrounds"), ("onRingsClicked", 7, "rings"),
			("onNailSuitClicked", 7, "texturesuite"), ("onTexturesClicked", 7, "texture"), ("onStickersClicked", 4, "sticker"),
			("onJewelsClicked", 7, "jewel"), ("onMetalsClicked", 7, "metal"), ("onFimosClicked", 7, "fimo") };
		// Each tuple holds the handler, the highest index usable while the pack flag is 0, and
		// that pack's PlayerPrefs key; for backgrounds, index 8 opens no dialogue and 9 does until
		// the flag is 1.
		foreach (var kit in kits) {
			PlayerPrefs.SetInt (kit.pack, 0);
			play.Do ($"call GamePlay.{kit.handler} {kit.lastFree}");
			Assert.Null (play["BuyDialogue(Clone)"]);
			play.Do ($"call GamePlay.{kit.handler} {kit.lastFree + 1}");
			Assert.NotNull (play["BuyDialogue(Clone)"]);
			// The dialogue is closed so the next Null check does not find this clone.
			play.Do ("call DialogueBoxScript.OnCloseClick");
			PlayerPrefs.SetInt (kit.pack, 1);
			play.Do ($"call GamePlay.{kit.handler} {kit.lastFree + 1}");
			Assert.Null (play["BuyDialogue(Clone)"]);
		}
		// The unlocked backgrounds call with index 9 is what set this sprite.
		Assert.Equal ("Kits/Backgrounds/bg9", play.Sprite ("background"));
	}

	[Fact]
	public void KitPanel_SwapsKits_IgnoresTapsWhileSliding_AndUnlocksOnlyBoughtPacks () {
		using var play = new Play ();
		// The hand icon is tapped while the rings panel is still sliding; after the wait, rings
		// still show and the hand panel does not, so that tap was ignored.
		play.Hand ().Do ("call GamePlay.onRingsMenuIconClicked", "call GamePlay.onHandIconClicked", "wait 1");
		Assert.True (play["ringsContent"].activeSelf);
		Assert.False (play["handContent"].activeSelf);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("ringLock"));
		PlayerPrefs.SetInt ("texture", 0);
		play.Do ("call GamePlay.onTexturesMenuIconClicked", "wait 1");
		Assert.False (play["ringsContent"].activeSelf);
		Assert.True (play["texturesContent"].activeSelf);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("texLock").Length);
	}

	[Fact]
	public void OrnamentZoom_StaysBetween04And3 () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onJewelsClicked 0");
		// Twelve steps would pass 3 without the cap.
		for (int i = 0; i < 12; i++) play.Do ("call GamePlay.onOrnamentMenuZoomInButtonClicked");
		Assert.InRange (play["jewel1"].transform.localScale.x, 2.8f, 3f);
		// Fifteen steps would pass 0.4 without the floor.
		for (int i = 0; i < 15; i++) play.Do ("call GamePlay.onOrnamentMenuZoomOutButtonClicked");
		Assert.InRange (play["jewel1"].transform.localScale.x, 0.4f, 0.6f);
	}

	[Fact]
	public void OrnamentMenu_DoesNothingWithNoOrnamentSelected () {
		using var play = new Play ();
		// Opening the stickers menu leaves the placed jewel unselected.
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onJewelsClicked 0", "call GamePlay.onStickersMenuIconClicked", "wait 1");
		Assert.False (play["ornamentMenuLayer"].activeSelf);
		// Each button must do nothing; the wait gives any delayed action time to run.
		play.Do ("call GamePlay.onOrnamentMenuLockButtonClicked", "call GamePlay.onOrnamentMenuRotateLeftButtonClicked",
			"call GamePlay.onOrnamentMenuZoomInButtonClicked", "call GamePlay.onOrnamentMenuDeleteButtonClicked", "wait 0.2");
		Assert.NotNull (play["jewel1"]);
		Assert.False (play["jewel1"].GetComponent<DragScript> ().isLocked);
		Assert.Equal (0, Angle (play["jewel1"]), 3);
		Assert.Equal (1, play["jewel1"].transform.localScale.x);
		Assert.DoesNotContain ("Exception", play.Output);
	}

	[Fact]
	public void BackToHand_ShowsAnInterstitialOnEveryFifthReturn_OnlyWhileAdsAre1 () {
		using var play = new Play ();
		play.Hand ();
		// The counter also counts returns made while ads are off: the fifth return overall shows
		// the first ad, and the tenth shows the second.
		for (int i = 0; i < 4; i++) play.Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.backToHandView");
		Assert.Equal (0, play.Count ("Ad: interstitial"));
		PlayerPrefs.SetInt ("ads", 1);
		play.Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.backToHandView");
		Assert.Equal (1, play.Count ("Ad: interstitial"));
		for (int i = 0; i < 4; i++) play.Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.backToHandView");
		Assert.Equal (1, play.Count ("Ad: interstitial"));
		play.Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.backToHandView");
		Assert.Equal (2, play.Count ("Ad: interstitial"));
	}

	[Fact]
	public void PolishDisc_ReachesItsRadiusOnEverySide () {
		using var play = new Play ();
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onNailPolishColorClicked 0", "touch 540 960", "release");
		// Pixels 48 away from 64 are painted and 49 away are not, so the radius 48 is inclusive.
		Assert.All (new[] { (112, 64), (16, 64), (64, 112), (64, 16) }, p => Assert.True (Painted (play, p.Item1, p.Item2), p.ToString ()));
		Assert.All (new[] { (113, 64), (15, 64), (64, 113), (64, 15) }, p => Assert.False (Painted (play, p.Item1, p.Item2), p.ToString ()));
	}

	[Fact]
	public void PolishTouch_LeftOfAndBelowTheCentre_LandsOnTheColumnAndRowBelow () {
		using var play = new Play ();
		// Half a pixel left of and below the centre moves it to 63, so 63 − 48 is still painted
		// but 63 + 49 = 112 is not.
		play.Hand ().Do ("call GamePlay.onFingreNailButtonClicked 1", "call GamePlay.onNailPolishColorClicked 0", "touch 539.5 959.5", "release");
		Assert.True (Painted (play, 63 - 48, 63));
		Assert.True (Painted (play, 63, 63 - 48));
		Assert.False (Painted (play, 63 + 49, 63));
		Assert.False (Painted (play, 63, 63 + 49));
	}
}
