// Stand-in for the Unity engine's GameObject: components, Unity 3 activation (this object only) and the scene list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		private bool isActive = true;
		public bool isStatic;
		public int layer;

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				foreach (Component part in components.ToArray())
				{
					Behaviour behaviour = part as Behaviour;
					if (behaviour != null && behaviour.enabled) Host.Send(part, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type requiredType in required.types)
					if (GetComponent(requiredType) == null) AddComponent(requiredType);

			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			Host.Wake(part);
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component part in components)
				if (type.IsInstanceOfType(part)) return part;
			return null;
		}

		/// <summary>
		/// Matches the whole name only, unlike Unity, where a name containing a slash is followed
		/// as a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in all)
				if (go.active && go.name == name) return go;
			return null;
		}

		internal override void DestroyNow()
		{
			destroyed = true;
			foreach (Transform child in transform.children.ToArray())
				Destroy(child.gameObject);
			for (int i = components.Count - 1; i >= 0; i--)
				Destroy(components[i]);
			transform.parent = null;
			all.Remove(this);
		}
	}
}
