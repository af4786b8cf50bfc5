using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The nail polish palette. PaintImage reads it by the colour index of the polish or polish-line
/// button, so it holds one colour for each button of those kits.
/// </summary>
public class Colors : MonoBehaviour {
	public static Colors instance;

	public List<Color> colorList = new List<Color> {
		new Color (0.85f, 0.05f, 0.10f),
		new Color (1f, 0.45f, 0.70f),
		new Color (1f, 0.55f, 0.10f),
		new Color (1f, 0.90f, 0.20f),
		new Color (0.20f, 0.75f, 0.30f),
		new Color (0.20f, 0.80f, 0.85f),
		new Color (0.15f, 0.35f, 0.90f),
		new Color (0.55f, 0.25f, 0.80f),
		new Color (0.05f, 0.05f, 0.05f),
		new Color (1f, 1f, 1f)
	};

	void Awake () {
		instance = this;
	}
}
