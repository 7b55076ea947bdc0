/*
 * Exception that carries the IndexEntry it concerns; the entry is set once at construction and
 * handlers can read it.
 */
using WelreLio.Search.Model;

namespace WelreLio.Search;

public class IndexEntryException : Exception
{
    public IndexEntry Entry { get; private set; }

    public IndexEntryException(IndexEntry entry)
    {
        Entry = entry;
    }
}
