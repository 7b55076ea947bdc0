using System;
using WelreLio.Client.Accounts;

namespace WelreLio.Client {
    public class LicenseStateChangedEventArgs : EventArgs {
        public BrainAccount Account;
        public bool IsExceedingLicense;
    }
}
