using UnityEngine;

/// <summary>
/// Run-long singleton. It remembers which first-entry hints are still due: the welcome dialogue and
/// the "tap here" hint, both shown until GamePlay turns them off.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;

	public bool welcomeDialogue = true;
	public bool tapHere = true;

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}
}
