using System;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    /// <summary>
    /// The client's dependencies as the front end hands them to the client's service registration
    /// (BrainClientRegistration) and to the client logic; the front end then starts the client through
    /// it with the invoker that runs work on its UI thread (the macOS start's AppDelegate): the client's
    /// start, ClientStartup.Start. The front end's services object, a ClientStartup, implements it.
    /// </summary>
    public interface IClientDependencies
    {
        void _x____x_xx_xxx__x_xxxx(Action<Action> invoker);
    }
}
