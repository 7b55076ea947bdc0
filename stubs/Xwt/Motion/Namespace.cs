// Stand-in for the Xwt UI toolkit (headless): Xwt.Motion, imported by a built file that takes nothing from it.
// It holds one internal type only so that the import resolves.
namespace Xwt.Motion
{
	internal static class NamespaceDoc
	{
	}
}
