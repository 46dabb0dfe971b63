// Stand-in for the Unity engine's Component: the part of a GameObject that scripts and engine parts derive from.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal override void DestroyNow()
		{
			if (this is Transform && !gameObject.destroyed) return;
			Behaviour behaviour = this as Behaviour;
			if (behaviour != null && behaviour.enabled && gameObject.active) Host.Send(this, "OnDisable");
			Host.Send(this, "OnDestroy");
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}
}
