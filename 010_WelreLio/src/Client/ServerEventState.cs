// Gap: the state of a server event request (RequestBackup.State), which ServerActiveEventController compares with
// Accepted; no file declares it. Written from its callers, with the member they name.
namespace WelreLio.Client
{
    public enum ServerEventState
    {
        Accepted
    }
}
