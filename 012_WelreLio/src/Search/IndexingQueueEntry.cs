/*
 * Pairs an entity with the time it was placed on the indexing queue.
 */
namespace WelreLio.Search;

public class IndexingQueueEntry
{
    public Entities.Entity Entity { get; set; }
    public DateTime QueuedAt { get; set; }
}
