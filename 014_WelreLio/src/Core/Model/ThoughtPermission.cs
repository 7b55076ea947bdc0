namespace WelreLio.Core.Model
{
    // Gap: what a user may do with a thought (brain.HasPermission(ThoughtPermission.Edit, id)
    // in the desktop's dialogs and menus; ThoughtPermission.Link in the selection's link actions).
    public enum ThoughtPermission
    {
        Edit,
        Link,
    }
}
