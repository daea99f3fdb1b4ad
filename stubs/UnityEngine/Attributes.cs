// Stand-in for the Unity engine: the attributes the game puts on its scripts.
using System;

namespace UnityEngine
{
	// Only hides from the inspector; the field is still copied by Instantiate.
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute
	{
	}

	// A non-public field that Instantiate copies all the same (on a property it has no effect, as in Unity).
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class SerializeField : Attribute
	{
	}

	// AddComponent first adds the required component when the object has none.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type requiredComponent;

		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}
}
