// Stand-in for the Unity engine's ExecuteInEditMode attribute: no editor here, so it changes nothing.
using System;

namespace UnityEngine
{
	public class ExecuteInEditMode : Attribute
	{
	}
}
