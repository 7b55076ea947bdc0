/*
 * Mutable holder pairing option and search text with an entity and two optional ContentSource
 * handlers.
 */
namespace WelreLio.Client.ViewModels;

public sealed class ItemListFilter
{
    public string Option { get; set; }
    public string Search { get; set; }
    public Entity ContentState { get; set; }
    public ContentSource? ContentStateProcessor { get; set; }
    public ContentSource? ContentSource { get; set; }
}
