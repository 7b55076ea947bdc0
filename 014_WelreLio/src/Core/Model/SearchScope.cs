/*
 * Chooses where a search looks. All is 0, so it is the default scope.
 */
namespace WelreLio.Core.Model
{
    public enum SearchScope
    {
        All = 0,
        Name = 1,
        Label = 2,
        Notes = 3,
        Tags = 4,
        Types = 5,
        Attachments = 6,
    }
}
