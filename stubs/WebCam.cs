// Stand-in for the device camera (UnityEngine.WebCamTexture) and the UI image that shows it
// (UnityEngine.UI.RawImage): one front camera that starts and says so; no frames.
using System;

namespace UnityEngine {
	public struct WebCamDevice {
		public string name;
		public bool isFrontFacing;
	}

	public class WebCamTexture : Texture {
		public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "front camera", isFrontFacing = true } };
		public string deviceName { get; }
		public bool isPlaying { get; private set; }

		public WebCamTexture (string deviceName) { this.deviceName = deviceName; }

		public void Play () {
			isPlaying = true;
			Console.WriteLine ("Camera: " + deviceName + " started");
		}
	}
}

namespace UnityEngine.UI {
	public class RawImage : Component {
		public Texture texture;
	}
}
