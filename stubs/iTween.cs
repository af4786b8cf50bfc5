// Stand-in for the iTween tweening library: MoveTo, ScaleTo and RotateAdd really move, scale and
// rotate the object over the given time on the frame loop, eased. A new tween of the same kind on an
// object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Pairs are read as key then value, and a trailing unpaired argument is dropped silently, whereas
/// iTween's own Hash logs an error for an odd count and returns null.
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBounce, easeInOutQuad }
	public enum LoopType { none, pingPong }

	string kind;
	Vector3 from, to;
	float time, elapsed, done;
	EaseType easeType;
	LoopType loopType;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) => Launch (target, "move", target.transform.position, (Vector3)args["position"], args);

	public static void MoveTo (GameObject target, Vector3 position, float time) => MoveTo (target, Hash ("position", position, "time", time));

	public static void ScaleTo (GameObject target, Hashtable args) => Launch (target, "scale", target.transform.localScale, (Vector3)args["scale"], args);

	public static void ScaleTo (GameObject target, Vector3 scale, float time) => ScaleTo (target, Hash ("scale", scale, "time", time));

	public static void RotateAdd (GameObject target, Vector3 amount, float time) => Launch (target, "rotate", Vector3.zero, amount, Hash ("time", time));

	static void Launch (GameObject target, string kind, Vector3 from, Vector3 to, Hashtable args) {
		foreach (iTween running in target.GetComponents<iTween> ()) {
			if (running.kind == kind) {
				running.enabled = false;
				Destroy (running);
			}
		}
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = args["time"] == null ? 1 : Convert.ToSingle (args["time"]);
		// Without an easeType this stub eases linearly, unlike iTween, whose default ease is
		// easeOutExpo.
		tween.easeType = args["easeType"] is EaseType ease ? ease : EaseType.linear;
		tween.loopType = args["loopType"] is LoopType loop ? loop : LoopType.none;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp (elapsed / time, 0, 1);
		if (loopType == LoopType.pingPong) {
			float phase = elapsed / time % 2;
			t = phase <= 1 ? phase : 2 - phase;
		}
		float e = Ease (t);
		if (kind == "move") transform.position = from + (to - from) * e;
		else if (kind == "scale") transform.localScale = from + (to - from) * e;
		else transform.localRotation = transform.localRotation * Quaternion.Euler (to * (e - done));
		done = e;
		if (loopType == LoopType.none && elapsed >= time) Destroy (this);
	}

	float Ease (float t) {
		switch (easeType) {
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
		case EaseType.easeOutBounce:
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d) return n * t * t;
			if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
			if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
			return n * (t -= 2.625f / d) * t + 0.984375f;
		default:
			return t;
		}
	}
}
