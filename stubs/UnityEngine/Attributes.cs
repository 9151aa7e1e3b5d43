// Stand-in for Unity's attributes: serialization, components, and the Flash-export markers.
using System;

namespace UnityEngine
{
	// A private or protected field that Instantiate copies (Unity serializes it).
	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class HideInInspector : Attribute { }

	// AddComponent of the marked type adds the required one first if the object lacks it.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	// Unity's Flash build target markers; they do nothing.
	[AttributeUsage(AttributeTargets.All)]
	public sealed class NotRenamedAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class NotConvertedAttribute : Attribute { }
}
