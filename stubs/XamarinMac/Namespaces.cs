// Stand-in for Xamarin.Mac: namespaces that the project's files import and take nothing from (OpenGL, CoreVideo).
namespace OpenGL
{
	internal static class NamespaceDoc
	{
	}
}

namespace CoreVideo
{
	internal static class NamespaceDoc
	{
	}
}
