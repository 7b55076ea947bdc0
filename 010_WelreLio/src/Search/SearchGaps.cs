// Gap: types that ISearcher (src/Search/ISearcher.cs) names in its signatures and that no file declares under any name;
// only their names are used, so they carry no members.
namespace WelreLio.Search;

/// <summary>The brain a search or an index update runs on.</summary>
public class Bll
{
}

/// <summary>Options of a search; default means none.</summary>
[Flags]
public enum SearchFlags
{
}

/// <summary>A file attachment handed to the index.</summary>
public class AttachmentData
{
}

/// <summary>A virtual (web) attachment handed to the index.</summary>
public class VirtualAttachmentAttData
{
}
