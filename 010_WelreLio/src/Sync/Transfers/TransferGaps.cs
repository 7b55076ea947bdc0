// Gaps: the transfer types TransferDownloadProgressChangeEvent carries (declared nowhere in the tree; its
// `using WelreLio.Data.Transfers` names their namespace). No file reads a member of them.
namespace WelreLio.Data.Transfers
{
    // The other side of a transfer; the event stores it as passed, with no null check.
    public class TransferEndPoint { }

    public enum TransferDownloadState { }

    public enum TransferDownloadProcessState { }
}
