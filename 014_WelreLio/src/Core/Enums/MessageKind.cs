/*
 * Message kinds with implicit values 0 to 4; Information is the default.
 */
namespace WelreLio.Core.Enums
{
    public enum MessageKind
    {
        Information,
        Success,
        Warning,
        Error,
        Question
    }
}
