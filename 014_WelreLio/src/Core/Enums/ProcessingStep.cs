/*
 * Processing steps with implicit values, NotStarted at 0 through Completed at 7.
 */
namespace WelreLio.Core.Enums
{
    public enum ProcessingStep
    {
        NotStarted,
        Initializing,
        Reading,
        Validating,
        Converting,
        Writing,
        Cleaning,
        Completed
    }
}
