// Stand-in for the Unity player loop and scene loading: steps frames, pauses and resumes the app, lays out components as a scene would, clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		internal static int frame;
		private static List<Component> waking;

		public static void Step(float seconds)
		{
			// Sends only Start and Update, then steps coroutines; unlike Unity's player loop,
			// there is no FixedUpdate or LateUpdate.
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (MonoBehaviour script in Running())
			{
				if (script.started || !IsRunning(script)) continue;
				script.started = true;
				Send(script, "Start");
			}
			foreach (MonoBehaviour script in Running())
				if (script.started && IsRunning(script)) Send(script, "Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
				coroutine.Advance(seconds);
			coroutines.RemoveAll(c => c.done);
		}

		public static T Layout<T>(string name, int arrayLength) where T : Component
		{
			bool outermost = waking == null;
			if (outermost) waking = new List<Component>();
			T part = new GameObject(name).AddComponent<T>();
			Fill(part, arrayLength, 0);
			if (outermost)
			{
				List<Component> parts = waking;
				waking = null;
				foreach (Component woken in parts) Wake(woken);
			}
			return part;
		}

		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				Object.Destroy(go);
			coroutines.Clear();
			heldKeys.Clear();
			// Also clears PlayerPrefs, which Unity keeps on the device across scene loads.
			PlayerPrefs.DeleteAll();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Application.loadedLevelName = string.Empty;
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour script in Running())
				if (IsRunning(script)) Send(script, "OnApplicationPause", paused);
		}

		public static void HoldKey(KeyCode key, bool held)
		{
			if (held) heldKeys.Add(key);
			else heldKeys.Remove(key);
		}

		internal static void Wake(Component part)
		{
			if (waking != null)
			{
				waking.Add(part);
				return;
			}
			// Awake is sent even on an inactive object, unlike Unity, which holds Awake back until
			// the object is first activated.
			Send(part, "Awake");
			Behaviour behaviour = part as Behaviour;
			if (behaviour != null && behaviour.enabled && part.gameObject.active && !part.destroyed) Send(part, "OnEnable");
		}

		internal static void Send(Component target, string message, params object[] args)
		{
			if (!(target is MonoBehaviour)) return;
			for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.GetTypeArray(args), null);
				if (method == null) continue;
				IEnumerator routine = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
				if (routine != null) ((MonoBehaviour)target).StartCoroutine(routine);
				return;
			}
		}

		private static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
				foreach (Component part in go.components)
					if (part is MonoBehaviour) scripts.Add((MonoBehaviour)part);
			return scripts;
		}

		private static bool IsRunning(MonoBehaviour script)
		{
			return !script.destroyed && script.enabled && script.gameObject.active;
		}

		private static void Fill(Component part, int arrayLength, int depth)
		{
			if (depth > 3) return;
			foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.GetValue(part) != null) continue;
				Type type = field.FieldType;
				if (type.IsArray && IsScenePart(type.GetElementType()))
				{
					Array items = Array.CreateInstance(type.GetElementType(), arrayLength);
					for (int i = 0; i < arrayLength; i++)
						items.SetValue(Child(part, field.Name + i, type.GetElementType(), arrayLength, depth), i);
					field.SetValue(part, items);
				}
				else if (IsScenePart(type))
				{
					field.SetValue(part, Child(part, field.Name, type, arrayLength, depth));
				}
			}
		}

		private static bool IsScenePart(Type type)
		{
			return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
		}

		private static object Child(Component owner, string name, Type type, int arrayLength, int depth)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = owner.transform;
			if (type == typeof(GameObject)) return child;
			if (type == typeof(Transform)) return child.transform;
			Component part = child.AddComponent(type);
			Fill(part, arrayLength, depth + 1);
			return part;
		}
	}
}
