// Gap: the state of a server event request (RequestBackup.State, and the State of its built twin
// ____xxxxx_x_x__x_x___/_X.__x_x____x_x_x___.cs), which ServerActiveEventController compares with
// Accepted; no file declares it. Written from its callers, with the member they name.
namespace WelreLio.Client
{
    public enum ServerEventState
    {
        Accepted
    }
}
