/*
 * Search scope: CurrentBrain (0, the default) or AllBrains (1).
 */
namespace WelreLio.Core.Enums
{
    public enum SearchScope
    {
        CurrentBrain = 0,
        AllBrains = 1
    }
}
