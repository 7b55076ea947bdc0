// Stand-in for the OpenAI client library (OpenAI.ObjectModels API): namespaces that the program's files import and take nothing from.
// Each holds one internal type only so that the import resolves.
namespace OpenAI.Builders
{
    /// <summary>OpenAI.Builders: imported by a notes command; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace OpenAI.ObjectModels.ResponseModels.ImageResponseModel
{
    /// <summary>OpenAI.ObjectModels.ResponseModels.ImageResponseModel: imported by a notes agent; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}
