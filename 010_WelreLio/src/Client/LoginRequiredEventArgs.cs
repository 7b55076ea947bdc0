/*
 * Carries the Account an event concerns, set once in the constructor and read-only afterwards.
 */
using System;

using WelreLio.Client.Model;

namespace WelreLio.Client
{
    public class LoginRequiredEventArgs : EventArgs
    {
        public Account Account { get; }

        public LoginRequiredEventArgs( Account account )
        {
            this.Account = account;
        }
    }
}   
