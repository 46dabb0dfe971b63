// Stand-in for the Unity engine's Object: names, destruction (a destroyed object compares equal to null) and cloning.
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;
		public HideFlags hideFlags;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object obj)
		{
			// Destroys at once, unlike Unity, which finishes destroying after the current frame's
			// updates.
			if (obj) obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static Object Instantiate(Object original)
		{
			// Clones only a GameObject, and never its children, unlike Unity.
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.transform.localPosition = source.transform.localPosition;
			foreach (Component part in source.components.ToArray())
			{
				if (part is Transform) continue;
				Component copy = clone.AddComponent(part.GetType());
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					field.SetValue(copy, field.GetValue(part));
			}
			return clone;
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static implicit operator bool(Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
	}
}
