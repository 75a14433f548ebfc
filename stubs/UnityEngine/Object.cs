// Stand-in for the Unity engine (not the engine): Object, GameObject, Component, Behaviour and MonoBehaviour,
// with Unity's destroyed-equals-null rule, Instantiate's deep copy of a hierarchy and the scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool bDestroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.bDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.bDestroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && bDestroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, map);
			foreach (var pair in map) {
				if (pair.Key is Component c && !(c is Transform)) {
					((Component)pair.Value).CopyFrom(c, map);
				}
			}
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awake(clone);
			return clone as T;
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.bActiveSelf = source.bActiveSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				map[c] = clone.Add((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in source.transform.children.ToArray()) {
				Clone(child.gameObject, map).transform.SetParent(clone.transform, false);
			}
			return clone;
		}

		// Copies a serialized value as Unity does: references into the copied hierarchy point at the copies.
		internal static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) {
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			if (value is Array array) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value != null && value.GetType().IsClass && (value.GetType().Attributes & TypeAttributes.Serializable) != 0 && !(value is string) && !(value is Delegate)) {
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, value.GetType(), map);
				return copy;
			}
			return value;
		}

		internal static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (f.IsPublic && !typeof(Delegate).IsAssignableFrom(f.FieldType)) {
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0, false); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t, true); }
		public static void DontDestroyOnLoad(Object target) { }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.scripts.Concat<Component>(Engine.components)
				.Where(c => c is T && !c.bDestroyed && c.gameObject.bInScene && c.gameObject.activeInHierarchy)
				.Cast<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool bActiveSelf = true;
		internal bool bPrefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return bActiveSelf; } }
		public bool activeInHierarchy { get { return bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// A prefab, and every child of it, is kept out of the scene.
		internal bool bInScene { get { return !bDestroyed && (transform.parent == null ? !bPrefab : transform.parent.gameObject.bInScene); } }

		public void SetActive(bool value) { bActiveSelf = value; }

		internal Component Add(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour m) {
				Engine.scripts.Add(m);
			} else {
				Engine.components.Add(c);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		public T GetComponent<T>() where T : Component
		{
			if (transform is T t) {
				return t;
			}
			return (T)components.FirstOrDefault(c => c is T && !c.bDestroyed);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.bInScene && o.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!Receive(methodName, value)) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal bool Receive(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) {
				received |= Engine.Call(m, methodName, value);
			}
			return received;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public new string name { get { return owner.name; } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal override void CopyFrom(Component source, Dictionary<Object, Object> map) { enabled = ((Behaviour)source).enabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bAwake, bStarted;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				CopyFields(source, this, t, map);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
