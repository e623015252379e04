// Stand-in for the Unity engine (headless): [SerializeField], a private field is saved with the object.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
