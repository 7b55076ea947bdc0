// Stand-in for CSharpMath (no registry serves it): namespaces that the editor's files import and take nothing from.
// Each holds one internal type only so that the import resolves.
namespace CSharpMath.Atom
{
    /// <summary>CSharpMath.Atom: imported by editor files; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace CSharpMath.Atom.Atoms
{
    /// <summary>CSharpMath.Atom.Atoms: imported by editor files; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace CSharpMath.Atom.Tables
{
    /// <summary>CSharpMath.Atom.Tables: imported by editor files; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace CSharpMath.Editor
{
    /// <summary>CSharpMath.Editor: imported by editor files; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace CSharpMath.Rendering.BackEnd
{
    /// <summary>CSharpMath.Rendering.BackEnd: imported by editor files; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace CSharpMath.Rendering.Text
{
    /// <summary>CSharpMath.Rendering.Text: imported by editor files; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}
