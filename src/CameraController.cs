using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the selfie panel's camera view: showSelfiePanel starts the front camera and shows it on
/// this object's RawImage.
/// </summary>
public class CameraController : MonoBehaviour {
	WebCamTexture frontCamera;

	public void showSelfiePanel () {
		foreach (WebCamDevice device in WebCamTexture.devices) {
			if (device.isFrontFacing) {
				frontCamera = new WebCamTexture (device.name);
			}
		}
		GetComponent<RawImage> ().texture = frontCamera;
		frontCamera.Play ();
	}
}
