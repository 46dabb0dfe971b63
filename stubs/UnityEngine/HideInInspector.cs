// Stand-in for the Unity engine's HideInInspector attribute: no inspector here, so it changes nothing.
using System;

namespace UnityEngine
{
	public class HideInInspector : Attribute
	{
	}
}
