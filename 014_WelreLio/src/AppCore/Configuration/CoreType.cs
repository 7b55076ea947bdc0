/*
 * Kinds of core; Core.Start picks its cache behaviour from this value.
 */
namespace WelreLio.AppCore.Configuration
{
    public enum CoreType
    {
        Visual,
        VulcanClient,
        Client,
        Test,
        SelfHost,
        Server
    }
}
