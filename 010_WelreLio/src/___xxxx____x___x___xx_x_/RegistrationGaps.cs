// Gap: three services that the client's own registration (BrainClientRegistration.cs, the last line of 015's client
// registration) registers as singletons and that no file declares under any name: no other file names them, and no
// file calls a member of them. Its readable copies name the services in these places differently from each other
// (Client/Configuration.cs: StoreFileLocationProvider, BrainSettingsGetter, DataConnectionManager; ClientSync/
// ClientSyncRegistration.cs: SyncJobRunner, StructSyncService, DataSyncService), and none of those names is declared
// either, so they hold no members. They are not the five of 015's registration (015 ClientRegistrationGaps.cs), which
// stand under other names in other places of that registration.
namespace WelreLio.___xxxx____x___x___xx_x_.__x__x_xxxx_x___xxx_x_
{
    public class _____x_xxxxxxxx___xx_
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public class _x_x__x_x__x_x____xxxx_
    {
    }

    public class _x__xxx___xx__x_xx_xxx__
    {
    }
}
