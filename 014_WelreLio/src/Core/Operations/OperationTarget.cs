/*
 * Says whether an operation runs on the source store, the destination store, or both.
 */
namespace WelreLio.Core.Operations
{
    public enum OperationTarget
    {
        RunOnSourceStore,
        RunOnDestinationStore,
        RunOnBothStores
    }
}
