/*
 * Holds one shared Deserializer per Elasticsearch response type, each created once when the class
 * is first initialized, so one instance can serve every response of that type.
 */
using WelreLio.Serialization;

namespace WelreLio.Elasticsearch
{
    public static class ElasticsearchParsers
    {
        /// <summary>
        /// Each field is parameterized by a type nested in ElasticsearchClient; supporting another
        /// response type means adding another field like these.
        /// </summary>
        public static Deserializer<ElasticsearchClient.Settings> SettingsParser = new Deserializer<ElasticsearchClient.Settings>();
        public static Deserializer<ElasticsearchClient.IndexEntry> IndexEntryParser = new Deserializer<ElasticsearchClient.IndexEntry>();
        public static Deserializer<ElasticsearchClient.ClusterStats> ClusterStatsParser = new Deserializer<ElasticsearchClient.ClusterStats>();
        public static Deserializer<ElasticsearchClient.CatIndices> CatIndicesParser = new Deserializer<ElasticsearchClient.CatIndices>();
        public static Deserializer<ElasticsearchClient.IndexList> IndexListParser = new Deserializer<ElasticsearchClient.IndexList>();
        public static Deserializer<ElasticsearchClient.ServerInfo> ServerInfoParser = new Deserializer<ElasticsearchClient.ServerInfo>();
    }
}
