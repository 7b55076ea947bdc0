// The model files of WelreLio.Model, WelreLio.Environments and WelreLio.Comm name their enums as Enums.X (AccessRole,
// UserRole ...) without a namespace of that name of their own: Enums is the core's WelreLio.Core.Enums.
global using Enums = WelreLio.Core.Enums;

namespace WelreLio.Core.Enums
{
    // Gap: a member's role in a shared brain, as MemberInfo reads it (CanView, CanEdit, IsAdmin); declared nowhere.
    public enum MemberRole
    {
        Viewer,
        Commenter,
        Editor,
        Admin,
        Owner,
    }
}
