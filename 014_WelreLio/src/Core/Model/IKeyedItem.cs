namespace WelreLio.Collections
{
    // Gap: an item found by its key (Link, Thought: their Id).
    public interface IKeyedItem<TKey>
    {
        TKey Id { get; }
    }
}
