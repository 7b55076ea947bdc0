namespace WelreLio.Collections
{
    // Declared nowhere in the first commit: an item found by its key (Link, Thought: their Id).
    public interface IKeyedItem<TKey>
    {
        TKey Id { get; }
    }
}
