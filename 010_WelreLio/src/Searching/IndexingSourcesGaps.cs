// Gap: the attachment kinds ISearcher (src/Searching/ISearcher.cs) hands to the index, in the namespace it names;
// declared nowhere, and only named by it.
namespace WelreLio.Indexing.Sources
{
    public class FileAttachment
    {
    }

    public class WebAttachment
    {
    }
}
