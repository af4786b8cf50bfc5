/// <summary>
/// The kit an item button belongs to; SetBtnImageScript picks the icon folder by it.
/// </summary>
public enum BtnType {
	METAL,
	FIMO,
	JEWEL,
	NAILLINER,
	NAILPOLISH,
	NAILS,
	NAILSUITE,
	RINGS,
	SKINS,
	STICKER,
	TEXTURE
}
