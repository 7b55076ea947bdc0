/*
 * Steps an item's save progress from Draft at zero through pending transfers.
 */
namespace WelreLio.Core.Enums;

public enum ItemSaveState
{
    Draft = 0,
    Creating = 1,
    PendingLocalSave = 2,
    PendingLocalSaveAndOutboundSync = 3,
    PendingInboundTransfer = 4,
}
