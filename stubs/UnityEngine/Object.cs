// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = isNull(a), bn = isNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && isNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.instantiate(original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (isNull(obj)) return;
			if (t > 0f) Host.destroyLater(obj, t);
			else Host.destroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Here the root of a child object's hierarchy is kept; Unity keeps only root objects
			// or their components, and for a child it warns and keeps nothing.
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Host.sceneObjects()) {
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true;
		internal bool prefab;
		internal bool kept;
		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = (Transform)attach(new Transform());
			Host.created(this);
		}

		internal Component attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Host side: adds a component; it Awakes at once unless a scene is being wired.
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = attach((Component)Activator.CreateInstance(type));
			if (c is MonoBehaviour b) Host.added(b);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			self = value;
			if (value) Host.awakeDue(this);
			else Host.deactivated(this);
		}

		public void SetActiveRecursively(bool value) {
			setAll(value);
			if (value) Host.awakeDue(this);
			else Host.deactivated(this);
		}

		void setAll(bool value) {
			self = value;
			foreach (Transform child in transform.children) child.gameObject.setAll(value);
		}

		// In the scene: not destroyed and not part of a prefab.
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

		/// <summary>
		/// Names are compared whole here, so a path with '/' finds no child; Unity's
		/// GameObject.Find accepts such a path.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Host.sceneObjects()) if (go.name == name) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		// A copy for Instantiate; references into the copied hierarchy are repointed afterwards.
		internal virtual Component copy() { return (Component)MemberwiseClone(); }
		internal virtual void repoint(Func<object, object> map) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it runs no OnEnable or OnDisable; in Unity, enabled is a
		/// property whose changes call them.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal int startFrame;

		// Runs to the next plain yield; a yielded IEnumerator runs to its end first. False when done.
		internal bool step() {
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) {
					stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				return true;
			}
			return false;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return start(routine, null); }

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Host.findMethod(GetType(), methodName);
			return start((IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.methodName == methodName); }

		Coroutine start(IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine { methodName = methodName, startFrame = Time.frameCount };
			c.stack.Push(routine);
			coroutines.Add(c);
			if (!c.step()) coroutines.Remove(c);
			return c;
		}

		// Instantiate copies the inspector (public) fields; private state starts afresh as in Unity.
		internal override Component copy() {
			MonoBehaviour clone = (MonoBehaviour)Activator.CreateInstance(GetType());
			foreach (FieldInfo f in Host.inspectorFields(GetType())) f.SetValue(clone, f.GetValue(this));
			clone.enabled = enabled;
			return clone;
		}

		internal override void repoint(Func<object, object> map) {
			foreach (FieldInfo f in Host.inspectorFields(GetType())) f.SetValue(this, map(f.GetValue(this)));
		}
	}
}
