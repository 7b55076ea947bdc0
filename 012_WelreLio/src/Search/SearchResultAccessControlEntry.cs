// Gap: AccountIndex keeps one entry per brain an account may search (its brain, account and user),
// and IndexRequest carries one to the indexer; the entry is defined nowhere. Members as called there.
using System;

namespace WelreLio.Search;

public class SearchResultAccessControlEntry
{
    public Guid BrainId { get; set; }

    public Guid AccountId { get; set; }

    public Guid UserId { get; set; }
}
