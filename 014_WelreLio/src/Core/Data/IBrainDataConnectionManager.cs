/*
 * Declares a contract that, for a given connection type, hands out a brain data connection and
 * reads or sets a brain identifier state.
 */
namespace WelreLio.Core.Data
{
    public interface IBrainDataConnectionManager
    {
        BrainDataConnection BrainDataConnection(BrainServiceConnectionType connectionType);
        WelreLio.Core.Model.BrainIdentifierState GetBrainIdentifier(
            BrainServiceConnectionType connectionType);
        void SetBrainIdentifier(BrainServiceConnectionType connectionType);
    }
}
