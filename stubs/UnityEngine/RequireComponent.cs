// Stand-in for the Unity engine's RequireComponent attribute: AddComponent adds these types first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type[] types;

		public RequireComponent(Type type)
		{
			types = new Type[] { type };
		}

		public RequireComponent(Type type, Type type2)
		{
			types = new Type[] { type, type2 };
		}
	}
}
