using System;
using WelreLio.Client;

namespace WelreLio.Client
{
    public class ServiceStateEventArgs : EventArgs
    {
        public ClientService.ServiceState State { get; }

        public ServiceStateEventArgs(ClientService.ServiceState state)
        {
            State = state;
        }
    }
}
