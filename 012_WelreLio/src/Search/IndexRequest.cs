/*
 * One queued indexing job: the access-control entry and its cutoff time. A Since of MinValue asks
 * for a full rebuild.
 */
using WelreLio.Client;

namespace WelreLio.Search;

public class IndexRequest
{
    public SearchResultAccessControlEntry Entry { get; set; }

    public DateTime Since { get; set; }
}
