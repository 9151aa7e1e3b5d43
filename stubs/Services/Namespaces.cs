// Stands in for the namespaces of the PlayHaven, Prime31 and UIExtentions plugins, which src names in using lines only.

// A namespace exists only while it holds a type, so each gets one internal marker class.
namespace PlayHaven
{
	internal static class NamespaceMarker { }
}

namespace Prime31
{
	internal static class NamespaceMarker { }
}

namespace UIExtentions
{
	internal static class NamespaceMarker { }
}
