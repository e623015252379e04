// Stand-in for the Unity engine (headless): [FormerlySerializedAs], the name a field was saved under before.
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAs : Attribute
	{
		public FormerlySerializedAs(string oldName) { this.oldName = oldName; }

		public string oldName { get; private set; }
	}
}
