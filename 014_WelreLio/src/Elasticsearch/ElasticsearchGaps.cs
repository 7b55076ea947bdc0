// Gap: the response kinds of the search server's client that ElasticsearchParsers keeps one shared deserializer of, and
// the deserializer; no file declares them, and no caller names a member of them.
namespace WelreLio.Elasticsearch
{
    public class ElasticsearchClient
    {
        public class Settings { }
        public class IndexEntry { }
        public class ClusterStats { }
        public class CatIndices { }
        public class IndexList { }
        public class ServerInfo { }
    }
}

namespace WelreLio.Serialization
{
    public class Deserializer<T>
    {
    }
}
