// Gap: the account LicenseStateChangedEventArgs and LicenseMonitor hand around, declared nowhere in the tree; it holds
// the members they read.
namespace WelreLio.Client.Accounts
{
    public class BrainAccount
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
