// Stand-ins for the device plug-ins that src/ calls: the native alert dialog (NativeAlert), the ad
// service (AdHandler) and the photo gallery (RefreshGallery). They print what the device would show;
// the start program passes the player's answer to an alert on through NativeAlertListener.
using System;

namespace NativeAlert {
	public static class AndroidNativeAlert {
		// The buttons of the alert that is open, or null.
		public static string[] buttons;

		public static void ShowAlert (string title, string message, string yes, string no) {
			buttons = new[] { yes, no };
			Console.WriteLine ("Alert: " + title + ": " + message + " [" + yes + "] [" + no + "]");
		}
	}

	public static class NativeAlertListener {
		public static Action<string> onFinish;
		public static Action onCancel;
	}
}

public static class AdHandler {
	public static void showAdmobBanner () => Console.WriteLine ("Ad: banner would show");

	public static void showAdmobInterstatial () => Console.WriteLine ("Ad: interstitial would show");
}

public static class RefreshGallery {
	public static void refreshGallery (string path, string name) => Console.WriteLine ("Gallery: added " + name + " (" + path + ")");
}
