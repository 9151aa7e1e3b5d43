// Stand-in for Unity's attributes: serialization and the Flash-export markers.
using System;

namespace UnityEngine
{
	// A private or protected field that Instantiate copies (Unity serializes it).
	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class SerializeField : Attribute { }

	// Unity's Flash build target markers; they do nothing.
	[AttributeUsage(AttributeTargets.All)]
	public sealed class NotRenamedAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class NotConvertedAttribute : Attribute { }
}
