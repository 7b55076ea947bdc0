namespace WelreLio.Core.Model
{
    // Gap: how a link relates its two thoughts (Link.GetReverseRelation).
    public enum LinkRelation
    {
        None = 0,
        Child = 1,
        Parent = 2,
        Jump = 3,
        Sibling = 4,
    }
}
