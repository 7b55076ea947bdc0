// Gap: the clipboard helper puts a list of FileRetriever on the clipboard and reads it back under its own
// format (Ixlerio.Retrieval imported); the type is declared nowhere and no other file names it. It is carried
// as it is, so it only has to be serializable; no member of it is called.
using System;

namespace Ixlerio.Retrieval
{
    [Serializable]
    public class FileRetriever
    {
    }
}
