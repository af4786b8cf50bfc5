// Stand-in for the Unity engine (UnityEngine): the object model, the frame loop, input, resources and
// prefs that the scripts in src/ use. Nothing is rendered. Engine.Frame runs one frame for the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		// Set at the end of the frame that destroyed the object; from then on it compares equal to null.
		[NonSerialized] internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull (Object o) => ReferenceEquals (o, null) || o.destroyed;
		public static bool operator == (Object a, Object b) => ReferenceEquals (a, b) || (IsNull (a) && IsNull (b));
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !IsNull (o);
		public override bool Equals (object o) => o is Object other ? this == other : base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();

		// Copies a GameObject with its children and components; references into the copied tree
		// point at the copy.
		public static T Instantiate<T> (T original) where T : Object {
			var map = new Dictionary<Object, Object> ();
			// Only a GameObject can be copied here, and a component handed in fails the cast.
			// Unity instead copies the component's whole object and returns the copy's component.
			GameObject copy = Engine.Copy ((GameObject)(Object)original, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component c)
					Engine.CopyFields (c, (Component)pair.Value, map);
			}
			copy.name = original.name + "(Clone)";
			Engine.AwakeTree (copy);
			return (T)(Object)copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			if (obj) Engine.doomed.Add (obj);
		}

		public static void DestroyImmediate (Object obj) {
			if (obj) Engine.DestroyNow (obj);
		}

		/// <summary>
		/// Does nothing in this stub. In Unity it keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
		}

		public static T FindObjectOfType<T> () where T : Object =>
			Engine.Live ().Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<T> ()).FirstOrDefault ();
	}

	public class GameObject : Object {
		[NonSerialized] internal readonly List<Component> components = new List<Component> ();
		// A prefab root and everything under it is not live: no Awake/Start/Update, not found.
		[NonSerialized] internal bool prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject (string name = "New Game Object") {
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives objects outside a UI a
			// plain Transform.
			transform = new RectTransform ();
			transform.go = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool live => !destroyed && !transform.root.gameObject.prefab;

		/// <summary>
		/// Activating only runs Awake on components not yet awoken. Unlike Unity, OnEnable and
		/// OnDisable are never called.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
			if (value) Engine.AwakeTree (this);
		}

		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.Where (c => !c.destroyed).OfType<T> ().ToArray ();

		public T GetComponentInChildren<T> () {
			T found = activeInHierarchy ? GetComponent<T> () : default;
			foreach (Transform child in transform) {
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T> ();
			}
			return found;
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { go = this };
			components.Add (component);
			Engine.AwakeTree (this);
			return component;
		}

		/// <summary>
		/// A tag that no active object carries gives null in this stub, unlike Unity, which throws
		/// for a tag not defined in the project.
		/// </summary>
		public static GameObject FindWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();

		public static GameObject[] FindGameObjectsWithTag (string tag) =>
			Engine.Live ().Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T> () => go.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		[NonSerialized] internal bool awoken, started;
		public bool enabled = true;

		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine handle that can be used to
		/// stop it.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);

		public void StartCoroutine (string methodName) =>
			StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, Engine.AnyInstance).Invoke (this, null));
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent (value, true); }
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public IEnumerator GetEnumerator () => children.GetEnumerator ();

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
				localScale = Vector3.Divide (worldScale, newParent == null ? Vector3.one : newParent.lossyScale);
			}
		}

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale);

		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value;
		}

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value);
		}

		public Vector3 TransformPoint (Vector3 point) {
			Vector3 inParent = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parentTransform == null ? inParent : parentTransform.TransformPoint (inParent);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint (point);
			return Vector3.Divide (Quaternion.Inverse (localRotation) * (inParent - localPosition), localScale);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction {
	}

	// The engine's part: the live objects, the frame loop, coroutines and end-of-frame destroys.
	public static class Engine {
		public const float step = 0.02f;
		public static bool quit;
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> doomed = new List<Object> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static int frame;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public bool endOfFrame;
			public int frame;
		}

		// Marks a tree as a prefab (not live); with a path, Resources.Load hands it out by that name.
		public static GameObject Prefab (GameObject root, string resourcePath = null) {
			root.prefab = true;
			if (resourcePath != null) prefabs[resourcePath] = root;
			return root;
		}

		public static IEnumerable<GameObject> Live () => objects.Where (o => o.live).ToList ();

		// Forgets the whole scene and every engine-held value, as a new run of the program has them.
		public static void Reset () {
			foreach (GameObject o in objects.ToList ()) Mark (o);
			objects.Clear (); doomed.Clear (); prefabs.Clear (); routines.Clear ();
			Resources.sprites.Clear ();
			PlayerPrefs.values.Clear ();
			AudioListener.volume = 1;
			Input.mousePosition = Vector3.zero; Input.mouseHeld = false; Input.keyDown = null;
			NativeAlert.AndroidNativeAlert.buttons = null;
			NativeAlert.NativeAlertListener.onFinish = null;
			NativeAlert.NativeAlertListener.onCancel = null;
			Time.time = 0; frame = 0; quit = false;
		}

		public static void Frame () {
			foreach (GameObject o in Live ().Where (o => o.transform.parent == null)) AwakeTree (o);
			// What a Start makes gets its Start in the same frame.
			for (var due = Unstarted (); due.Count > 0; due = Unstarted ()) {
				foreach (MonoBehaviour b in due) {
					if (!Runs (b)) continue;
					b.started = true;
					Call (b, "Start");
				}
			}
			// Only Awake, Start and Update are ever called by this loop. Unity also calls methods
			// such as FixedUpdate and LateUpdate each frame.
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started && Runs (b)) Call (b, "Update");
			}
			Resume (false);
			Resume (true);
			foreach (Object o in doomed.ToList ()) DestroyNow (o);
			doomed.Clear ();
			frame++;
			Time.time = frame * step;
		}

		static List<MonoBehaviour> Behaviours () =>
			Live ().Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();

		static List<MonoBehaviour> Unstarted () => Behaviours ().Where (b => !b.started && b.enabled).ToList ();

		static bool Runs (MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy;

		static void Call (MonoBehaviour b, string method) {
			MethodInfo m = b.GetType ().GetMethod (method, AnyInstance, null, Type.EmptyTypes, null);
			try {
				m?.Invoke (b, null);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		internal static void Report (Exception e) => Console.WriteLine (e.GetType ().Name + ": " + e.Message);

		internal static void AwakeTree (GameObject o) {
			if (!o.live || !o.activeInHierarchy) return;
			foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour> ()) {
				if (b.awoken) continue;
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (Transform child in o.transform.children.ToList ()) AwakeTree (child.gameObject);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) {
			var routine = new Routine { owner = owner, steps = steps };
			if (Advance (routine)) routines.Add (routine);
		}

		// Runs a coroutine to its next yield; false when it has ended.
		static bool Advance (Routine r) {
			try {
				if (!r.steps.MoveNext ()) return false;
			} catch (Exception e) {
				Report (e);
				return false;
			}
			r.frame = frame;
			r.endOfFrame = r.steps.Current is WaitForEndOfFrame;
			r.until = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			return true;
		}

		static void Resume (bool endOfFrame) {
			foreach (Routine r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame) && Time.time >= r.until - 1e-4f) {
					if (!Advance (r)) routines.Remove (r);
				}
			}
		}

		/// <summary>
		/// No OnDestroy is called on what is destroyed, unlike Unity.
		/// </summary>
		internal static void DestroyNow (Object obj) {
			if (obj is Component c) {
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			} else if (obj is GameObject o && !o.destroyed) {
				o.transform.parent?.children.Remove (o.transform);
				Mark (o);
			}
		}

		static void Mark (GameObject o) {
			o.destroyed = true;
			objects.Remove (o);
			foreach (Component c in o.components) c.destroyed = true;
			foreach (Transform child in o.transform.children) Mark (child.gameObject);
		}

		internal static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject (original.name) { tag = original.tag };
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip (1).Where (c => !c.destroyed)) {
				var component = (Component)Activator.CreateInstance (c.GetType (), true);
				component.go = copy;
				copy.components.Add (component);
				map[c] = component;
			}
			copy.transform.SetParent (parent, false);
			foreach (Transform child in original.transform.children) Copy (child.gameObject, copy.transform, map);
			return copy;
		}

		// Copies the serialized state: values, and references (lists and arrays too) remapped into the copy.
		internal static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType (); t != typeof (Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (AnyInstance | BindingFlags.DeclaredOnly)) {
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					object value = f.GetValue (from);
					if (value == null) continue;
					if (value is Object o) {
						f.SetValue (to, map.TryGetValue (o, out Object mapped) ? mapped : o);
					} else if (value is IList list && typeof (Object).IsAssignableFrom (f.FieldType.IsArray ? f.FieldType.GetElementType () : f.FieldType.GetGenericArguments ().FirstOrDefault ())) {
						IList copy = f.FieldType.IsArray ? Array.CreateInstance (f.FieldType.GetElementType (), list.Count) : (IList)Activator.CreateInstance (f.FieldType);
						for (int i = 0; i < list.Count; i++) {
							object item = list[i] is Object e && map.TryGetValue (e, out Object m) ? m : list[i];
							if (copy.IsFixedSize) copy[i] = item; else copy.Add (item);
						}
						f.SetValue (to, copy);
					} else if (f.FieldType.IsValueType || value is string) {
						f.SetValue (to, value);
					}
				}
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at the engine step, where Unity gives the measured length of the last frame.
		/// </summary>
		public static float deltaTime => Engine.step;
	}

	public enum KeyCode {
		Escape
	}

	// Set by the start program from the user's typed input.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static KeyCode? keyDown;
		/// <summary>
		/// Only the left button (0) can ever be held here, while Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton (int button) => button == 0 && mouseHeld;
		public static bool GetKeyDown (KeyCode key) => keyDown == key;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at a portrait 1080 by 1920, where Unity reports the device's real screen size.
		/// </summary>
		public const int width = 1080, height = 1920;
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> ();

		public Vector3 ScreenToWorldPoint (Vector3 position) =>
			ViewportToWorldPoint (new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z));

		/// <summary>
		/// Always maps as an orthographic camera. Unity projects through the view frustum when the
		/// camera is not orthographic.
		/// </summary>
		public Vector3 ViewportToWorldPoint (Vector3 position) {
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			return transform.position + transform.rotation * new Vector3 ((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
		}
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Holds only ints, kept in memory until Reset or the end of the run. Unity also stores
		/// floats and strings and saves them to disk.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out int v) ? v : defaultValue;
		public static void SetInt (string key, int value) => values[key] = value;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Application {
		// NAILART_DATA points it elsewhere (the tests use a folder of their own).
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable ("NAILART_DATA") ?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "NailArt");
				Directory.CreateDirectory (path);
				return path;
			}
		}

		public static void Quit () => Engine.quit = true;

		/// <summary>
		/// Prints the address rather than opening it as Unity does.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL: " + url);

		// The renderer's stand-in: a blank picture of the screen's size.
		public static void CaptureScreenshot (string filename) {
			using var file = File.Create (Path.Combine (persistentDataPath, filename));
			new StbImageWriteSharp.ImageWriter ().WritePng (new byte[Screen.width * Screen.height * 4], Screen.width, Screen.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
		}
	}

	public static class Resources {
		internal static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite> ();
		static readonly string root = Path.Combine (AppContext.BaseDirectory, "Resources");

		public static Object Load (string path) => Load (path, typeof (Object));

		public static Object Load (string path, Type type) {
			if (type != typeof (Sprite) && Engine.prefabs.TryGetValue (path, out GameObject prefab)) return prefab;
			if (type == typeof (GameObject)) return null;
			if (sprites.TryGetValue (path, out Sprite sprite)) return sprite;
			string file = Path.Combine (root, path + ".png");
			if (!File.Exists (file)) return null;
			var image = StbImageSharp.ImageResult.FromMemory (File.ReadAllBytes (file), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			var texture = new Texture2D (image.Width, image.Height);
			// PNG rows run top down; texture rows run bottom up.
			for (int y = 0; y < image.Height; y++) {
				for (int x = 0; x < image.Width; x++) {
					int i = ((image.Height - 1 - y) * image.Width + x) * 4;
					texture.SetPixel (x, y, new Color (image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
				}
			}
			sprite = Sprite.Create (texture, new Rect (0, 0, image.Width, image.Height), new Vector2 (0.5f, 0.5f));
			// The name is the whole resource path here. Unity names a loaded sprite after its
			// asset, without the folders.
			sprite.name = path;
			return sprites[path] = sprite;
		}
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		readonly Color[] pixels;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel (int x, int y) => pixels[Mathf.Clamp (y, 0, height - 1) * width + Mathf.Clamp (x, 0, width - 1)];

		public void SetPixel (int x, int y, Color color) {
			if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
		}

		/// <summary>
		/// Empty here, because pixels are read straight from the array. Unity's Apply uploads the
		/// changes to the GPU.
		/// </summary>
		public void Apply () {
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot argument is ignored here, while Unity keeps it as the sprite's pivot.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = "" };
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}
}
