/*
 * Picks the icon for a kit button at start. The button's type selects a folder under Kits_icons
 * and its index selects a numbered file there. The loaded sprite is put on the Image, and the
 * Image is resized to fit it.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetBtnImageScript : MonoBehaviour {
	/// <summary>
	/// Zero-based; the file number is myNum + 1.
	/// </summary>
	public BtnType myType;
	public int myNum;
	// Use this for initialization
	void Start () {

		// Types without a case here keep their current sprite, though SetNativeSize below still
		// runs.
		switch (myType) {
		case BtnType.METAL:
			string metalpath = string.Empty;
			// Pads the number to three digits. myNum 4 gives "005", and myNum 9 gives 10 and so
			// "010". Values of 99 and over give four or more digits.
			if (myNum+1 < 10) {
				metalpath= "Kits_icons/metals/00"+(myNum+1);
			} else {
				metalpath= "Kits_icons/metals/0"+(myNum+1);
			}
			// Resources.Load looks inside a Resources folder and takes a path without a file
			// extension. If nothing of type Sprite is found, the as cast yields null.
			GetComponent<Image>().sprite= Resources.Load (metalpath, typeof(Sprite)) as Sprite;
			break;
		case BtnType.FIMO:
			string fimopath = string.Empty;
			if (myNum+1 < 10) {
				fimopath= "Kits_icons/fimos/00"+(myNum+1);
			} else {
				fimopath= "Kits_icons/fimos/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (fimopath, typeof(Sprite)) as Sprite;
			break;
		case BtnType.JEWEL:
			string jewelpath = string.Empty;
			if (myNum+1 < 10) {
				jewelpath= "Kits_icons/jewels/00"+(myNum+1);
			} else {
				jewelpath= "Kits_icons/jewels/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (jewelpath, typeof(Sprite)) as Sprite;
			break;
		// The folder does not follow the enum name here: NAILLINER reads from nailPolishsLines.
		case BtnType.NAILLINER:
			string nailLinerpath = string.Empty;
			if (myNum+1 < 10) {
				nailLinerpath= "Kits_icons/nailPolishsLines/00"+(myNum+1);
			} else {
				nailLinerpath= "Kits_icons/nailPolishsLines/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (nailLinerpath, typeof(Sprite)) as Sprite;
			break;
		case BtnType.NAILPOLISH:
			string nailpolishpath = string.Empty;
			if (myNum+1 < 10) {
				nailpolishpath= "Kits_icons/nailPolishs/00"+(myNum+1);
			} else {
				nailpolishpath= "Kits_icons/nailPolishs/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (nailpolishpath, typeof(Sprite)) as Sprite;
			break;
		case BtnType.NAILS:
			string nailpath = string.Empty;
			if (myNum+1 < 10) {
				nailpath= "Kits_icons/nails/00"+(myNum+1);
			} else {
				nailpath= "Kits_icons/nails/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (nailpath, typeof(Sprite)) as Sprite;
			break;
		// NAILSUITE reads from NailSuit, the only folder name here that starts with a capital
		// letter.
		case BtnType.NAILSUITE:
			string nailsuitepath = string.Empty;
			if (myNum+1 < 10) {
				nailsuitepath= "Kits_icons/NailSuit/00"+(myNum+1);
			} else {
				nailsuitepath= "Kits_icons/NailSuit/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (nailsuitepath, typeof(Sprite)) as Sprite;
			break;
		case BtnType.RINGS:
			string ringspath = string.Empty;
			if (myNum+1 < 10) {
				ringspath= "Kits_icons/rings/00"+(myNum+1);
			} else {
				ringspath= "Kits_icons/rings/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (ringspath, typeof(Sprite)) as Sprite;
			break;
		// SKINS likewise reads from a differently named folder, skinTones.
		case BtnType.SKINS:
			string skinspath = string.Empty;
			if (myNum+1 < 10) {
				skinspath= "Kits_icons/skinTones/00"+(myNum+1);
			} else {
				skinspath= "Kits_icons/skinTones/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (skinspath, typeof(Sprite)) as Sprite;
			break;
		case BtnType.STICKER:
			string stickerspath = string.Empty;
			if (myNum+1 < 10) {
				stickerspath= "Kits_icons/stickers/00"+(myNum+1);
			} else {
				stickerspath= "Kits_icons/stickers/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (stickerspath, typeof(Sprite)) as Sprite;
			break;
		case BtnType.TEXTURE:
			string texturepath = string.Empty;
			if (myNum+1 < 10) {
				texturepath= "Kits_icons/textures/00"+(myNum+1);
			} else {
				texturepath= "Kits_icons/textures/0"+(myNum+1);
			}
			GetComponent<Image>().sprite= Resources.Load (texturepath, typeof(Sprite)) as Sprite;
			break;
		}
		// Sets the Image's size to the sprite's own pixel size, so icons of different sizes keep
		// their proportions.
		GetComponent<Image>().SetNativeSize ();

	}

}
