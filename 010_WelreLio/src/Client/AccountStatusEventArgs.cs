/*
 * Event data pairing an account with its newly changed license-exceeding flag.
 */
using WelreLio.Client.Model;

namespace WelreLio.Client
{
	public class AccountStatusEventArgs : System.EventArgs
	{
		public Account Account;
		public bool IsExceedingLicense;

		public AccountStatusEventArgs() {}
	}
}
