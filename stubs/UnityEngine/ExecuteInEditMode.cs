// Stand-in for the Unity engine (headless): [ExecuteInEditMode], a script also runs in the editor.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
