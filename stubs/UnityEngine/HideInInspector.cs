// Stand-in for the Unity engine (headless): [HideInInspector], a field is not shown in the inspector.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
