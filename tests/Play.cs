using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the game as the program does (scene, frames) and drives it with the same typed commands.
// The engine is one per process, so each test begins with what a fresh run of the program has.
public sealed class Play : IDisposable {
	public static readonly string DataPath = Path.Combine (Path.GetTempPath (), "nailart-tests");
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();
	readonly Game game;

	public Play () {
		Environment.SetEnvironmentVariable ("NAILART_DATA", DataPath);
		Console.SetOut (output);
		GamePlay.isHand = true;
		GamePlay.ornamentImageNumber = -1;
		game = new Game ();
	}

	public void Dispose () => Console.SetOut (console);

	public string Output => output.ToString ();

	public Play Do (params string[] lines) {
		foreach (string line in lines) game.Execute (line);
		return this;
	}

	// Plays from the menu into the hand view and closes the welcome dialogue.
	public Play Hand () => Do ("call MainMenu.onPlayBtnClick", "call DialogueBoxScript.OnCloseClick");

	public GameObject this[string name] => game.Find (name);

	public string Sprite (string name) => this[name].GetComponent<Image> ().overrideSprite?.name;

	public string LayerSprite (string nail, int layer) => this[nail].transform.GetChild (layer).GetComponent<Image> ().sprite?.name;

	public Vector3 ScreenPosition (string name) => Game.ScreenPoint (this[name].transform.position);

	public static void Near (Vector3 expected, Vector3 actual, float within = 0.5f) =>
		Assert.True ((expected - actual).x * (expected - actual).x + (expected - actual).y * (expected - actual).y <= within * within, $"expected {expected}, was {actual}");

	public int Count (string text) => Output.Split ('\n').Count (line => line.Contains (text));
}
