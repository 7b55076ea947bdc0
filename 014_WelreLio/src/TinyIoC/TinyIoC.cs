/*
 * Two option enums for resolution failures: one for named lookups and one for unregistered types.
 */
namespace TinyIoC {
    public enum NamedResolutionFailureActions {
        AttemptUnnamedResolution,
        Fail
    }
    public enum UnregisteredResolutionActions {
        AttemptResolve,
        Fail,
        GenericsOnly
    }
}
