/*
 * Carries a request id and its server event state through delayed processing.
 */
namespace WelreLio.Client
{
    public class RequestBackup
    {
        public string RequestId { get; set; }
        public ServerEventState State { get; set; }
    }
}
