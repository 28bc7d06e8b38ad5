// Stand-in for Unity (UnityEngine): the frame loop, levels, time, input, saved settings, physics and the camera.
// No renderer, speaker or device: sound and animation calls do nothing, and the host feeds the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		/// <summary>The host's builder of each level, by name.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loadedLevelName;
		static string pending;

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name) => pending = name;

		/// <summary>Destroys every object, calling OnDestroy.</summary>
		public static void Quit() {
			pending = null;
			foreach (var g in GameObject.scene.ToArray()) Object.DestroyNow(g);
		}

		/// <summary>For the host: runs one frame of deltaTime seconds.</summary>
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			var scripts = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts)
				if (s.running && !s.started) { s.started = true; s.Call("Start"); }
			foreach (var s in scripts)
				if (s.running && s.started) s.Call("Update");
			MonoBehaviour.RunCoroutines();
			foreach (var s in scripts)
				if (s.running && s.started) s.Call("LateUpdate");
			MonoBehaviour.RunInvokes();
			Physics.Triggers();
			Object.DestroyDue();
			if (pending == null) return;
			loadedLevelName = pending;
			pending = null;
			foreach (var g in GameObject.scene.ToArray())
				if (!g.transform.root.gameObject.kept) Object.DestroyNow(g);
			scenes[loadedLevelName]();
		}
	}

	public static class Time {
		public static float time, deltaTime;
		public static int frameCount;
	}

	/// <summary>Set by the host for one frame at a time.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButtonUp;
		public static string keyDown;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
		public static bool GetKeyDown(string name) => keyDown == name;
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	/// <summary>Kept in PlayerPrefs.txt in the working folder, one key=value a line, so it lasts from run to run.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;
		static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) ? value : 0;

		public static void SetInt(string key, int value) {
			Prefs[key] = value;
			File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll() {
			Prefs.Clear();
			File.Delete(file);
		}
	}

	/// <summary>An axis-aligned box of the given size around its object's position.</summary>
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other) {
			var d = transform.position - other.transform.position;
			for (int i = 0; i < 3; i++)
				if (Math.Abs(d[i]) * 2 > size[i] + other.size[i]) return false;
			return true;
		}

		/// <summary>How far along the ray it enters the box, or infinity where it misses.</summary>
		internal float Enter(Ray ray) {
			float near = 0, far = float.PositiveInfinity;
			var centre = transform.position;
			for (int i = 0; i < 3; i++) {
				float low = centre[i] - size[i] / 2, high = centre[i] + size[i] / 2, o = ray.origin[i], d = ray.direction[i];
				if (d == 0) {
					if (o < low || o > high) return float.PositiveInfinity;
					continue;
				}
				float t1 = (low - o) / d, t2 = (high - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<Collider> Active() => GameObject.scene.Where(g => g.active).Select(g => g.collider).Where(c => c != null).ToList();

		/// <summary>The nearest active collider that the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			foreach (var c in Active()) {
				var t = c.Enter(ray);
				if (t <= distance) { distance = t; hitInfo.collider = c; }
			}
			return hitInfo.collider != null;
		}

		/// <summary>Sends OnTriggerEnter to the scripts of both objects when two active colliders begin to overlap.</summary>
		internal static void Triggers() {
			var all = Active();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					if (!all[i].Overlaps(all[j])) continue;
					now.Add((all[i], all[j]));
					if (touching.Contains((all[i], all[j]))) continue;
					foreach (var s in all[i].gameObject.components.OfType<MonoBehaviour>()) s.Call("OnTriggerEnter", all[j]);
					foreach (var s in all[j].gameObject.components.OfType<MonoBehaviour>()) s.Call("OnTriggerEnter", all[i]);
				}
			touching = now;
		}
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>A screen point, one pixel a unit along x and y from the camera, looking straight along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public void Play() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class Animation : Behaviour {
		public void Play() { }
		public void Stop() { }
	}
}
