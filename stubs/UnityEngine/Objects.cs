// Stand-in for Unity (UnityEngine): game objects, their components and the scripts' base classes. Objects live in
// GameObject.scene; Destroy takes effect at the end of the frame, and Instantiate copies a prefab into the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static readonly List<(GameObject target, float due)> doomed = new List<(GameObject, float)>();

		/// <summary>
		/// Destroying a component here, such as Destroy(this), throws an InvalidCastException
		/// because the argument is cast to GameObject. Unity instead removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => doomed.Add(((GameObject)obj, Time.time + t));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Keeps the target's root object when a level is loaded.</summary>
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.kept = true;

		internal static void DestroyDue() {
			foreach (var d in doomed.ToArray())
				if (d.due <= Time.time) { doomed.Remove(d); DestroyNow(d.target); }
		}

		/// <summary>Takes the object and its children out of the scene, calling OnDestroy.</summary>
		internal static void DestroyNow(GameObject g) {
			if (!g.inScene) return;
			foreach (Transform child in g.transform) DestroyNow(child.gameObject);
			foreach (var script in g.components.OfType<MonoBehaviour>()) script.Call("OnDestroy");
			g.inScene = false;
			GameObject.scene.Remove(g);
			g.transform.parent = null;
		}
	}

	public class GameObject : Object {
		/// <summary>Every object of the loaded scene, in the order made; for the engine and the host.</summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true, kept;
		public string name;
		public string tag = "Untagged";
		/// <summary>The object's own flag, as in Unity 3: a parent's flag does not reach its children.</summary>
		public bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => scene.Find(g => g.active && g.tag == tag);

		/// <summary>For the host: takes this object and its children out of the scene, to be a prefab for Instantiate.</summary>
		public GameObject AsPrefab() {
			inScene = false;
			scene.Remove(this);
			foreach (Transform child in transform) child.gameObject.AsPrefab();
			return this;
		}

		internal GameObject Copy(Transform parent) {
			var g = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (var c in components.Skip(1)) g.components.Add(c.Copy(g));
			foreach (Transform child in transform) child.gameObject.Copy(g.transform);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Collider collider => gameObject.collider;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Copy(GameObject owner) {
			// The clone is shallow, so fields that point at objects inside the prefab still point
			// at the prefab's own objects. Unity instead redirects such references to the matching
			// parts of the copy.
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is Behaviour b) b.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
		internal bool running => gameObject.inScene && gameObject.active && enabled;
	}

	public class MonoBehaviour : Behaviour {
		static readonly List<(MonoBehaviour target, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((this, methodName, Time.time + time, repeatRate));

		/// <summary>Runs the routine to its first yield now, and on from there once a frame, from the next frame.</summary>
		public void StartCoroutine(IEnumerator routine) {
			// Whatever the routine yields is ignored, so each yield waits exactly one frame. Unity
			// honours the value, for example waiting the given seconds for WaitForSeconds.
			if (routine.MoveNext()) routines.Add((this, routine, Time.frameCount));
		}

		public static void print(object message) => Console.Error.WriteLine(message);

		/// <summary>Calls the script's method of that name, if it has one; an exception is logged, as Unity does.</summary>
		internal void Call(string name, params object[] args) {
			if (!methods.TryGetValue((GetType(), name), out var method))
				methods[(GetType(), name)] = method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { method?.Invoke(this, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		internal static void RunCoroutines() {
			foreach (var r in routines.ToArray())
				if (r.frame != Time.frameCount && (!r.owner.gameObject.inScene || !r.routine.MoveNext())) routines.Remove(r);
		}

		internal static void RunInvokes() {
			foreach (var i in invokes.ToArray()) {
				if (!i.target.gameObject.inScene) invokes.Remove(i);
				else if (i.due <= Time.time) {
					invokes.Remove(i);
					if (i.repeat > 0) invokes.Add((i.target, i.method, i.due + i.repeat, i.repeat));
					i.target.Call(i.method);
				}
			}
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				var (p, r) = (position, rotation);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				(position, rotation) = (p, r);
			}
		}
		public Transform root => parent == null ? this : parent.root;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value.normalized : Quaternion.Inverse(parent.rotation) * value.normalized;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? translation : rotation * translation;
		/// <summary>Turns by euler angles in the object's own space.</summary>
		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			if (relativeTo == Space.World) rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			else localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public enum Space { World, Self }
}
