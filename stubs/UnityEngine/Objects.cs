// Stand-in for the Unity engine's object model: objects, their components and transforms, and the
// messages (Awake, OnEnable, Start, Update, OnTriggerEnter, SendMessage) that Unity sends scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity destroys objects at the end of the frame.
		public static void Destroy(Object obj) { Host.destroyQueue.Add((GameObject)obj); }

		// Copies the object tree; references inside the tree point to the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be passed here, because a component fails the cast to
			// GameObject and throws. Unity also accepts a component: it clones that component's
			// whole object and returns the copied component.
			GameObject clone = CloneTree((GameObject)original, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Refresh(clone);
			return clone;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			// The clone keeps the original's name, unlike Unity, which adds "(Clone)" to the name
			// of the copied root.
			var clone = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			clone.tag = original.tag;
			clone.active = original.activeSelf;
			Transform from = original.transform, to = clone.transform;
			to.SetParent(parent, false);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[original] = clone;
			map[from] = to;
			foreach (Component c in original.components.Skip(1)) {
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in from.children) CloneTree(child.gameObject, to, map);
			return clone;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledField = ((Behaviour)from).enabledField;
			// Every instance field is copied, private ones included. Unity copies only serialized
			// fields and leaves the others as a new instance has them.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object copy;
			if (value is Object && map.TryGetValue((Object)value, out copy)) return copy;
			// Arrays are returned as they are, so the clone shares the original's array and the
			// objects in it are not remapped. Unity gives the clone its own copy of a serialized
			// array.
			if (value is IList && !(value is Array)) {
				var list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		// Only objects of the running scene: not templates, not inactive ones.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Host.objects.Where(Host.IsLive).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, template, destroyed;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Host.objects.Add(this);
			foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inTemplate { get { return template || (transform.parent != null && transform.parent.gameObject.inTemplate); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.Refresh(this);
			return c;
		}
		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		// Calls the method of that name on every script of an active object.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) received |= Host.Call(mb, methodName, value);
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name + "!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set { if (enabledField != value) { enabledField = value; Host.Refresh(gameObject); } }
		}
		public bool isActiveAndEnabled { get { return enabledField && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		// Runs the routine at once up to its first yield, then once a frame as it asks.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Host.coroutines.Add(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Find(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPositionField;
		Quaternion localRotationField = Quaternion.identity;
		Vector3 localScaleField = Vector3.one;
		Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPositionField; } set { localPositionField = value; } }
		public Quaternion localRotation { get { return localRotationField; } set { localRotationField = value; } }
		public Vector3 localScale { get { return localScaleField; } set { localScaleField = value; } }
		public Vector3 localEulerAngles { get { return localRotationField.eulerAngles; } set { localRotationField = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentField == null ? localPositionField : parentField.TransformPoint(localPositionField); }
			set { localPositionField = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
			set { localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent { get { return parentField; } set { SetParent(value, true); } }
		/// <summary>
		/// When worldPositionStays is true, only position and rotation are kept. Unity also adjusts
		/// localScale so the world scale stays the same, which this stub never does.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentField != null) parentField.children.Remove(this);
			parentField = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
			Host.Refresh(gameObject);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPositionField + localRotationField * Vector3.Scale(localScaleField, p);
			return parentField == null ? inParent : parentField.TransformPoint(inParent);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentField == null ? p : parentField.InverseTransformPoint(p);
			Vector3 r = Quaternion.Inverse(localRotationField) * (inParent - localPositionField);
			return new Vector3(Div(r.x, localScaleField.x), Div(r.y, localScaleField.y), Div(r.z, localScaleField.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only a direct child with exactly that name is found, unlike Unity, where a path such as
		/// "a/b" also searches deeper.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(Vector3 euler) { localRotationField = localRotationField * Quaternion.Euler(euler); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// This is a plain stored value with no link to the transform's position, unlike Unity,
		/// where setting it moves the transform.
		/// </summary>
		public Vector2 anchoredPosition { get; set; }
	}
}
