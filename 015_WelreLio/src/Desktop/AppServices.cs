/*
 * Writes a license and account record into the app settings when the license validator accepts it,
 * and saves the account. It also gives typed access to services through its resolver.
 * ApplyAccountInfo and ApplyAccount both go through ApplyLicense. The first passes no UserAccount
 * or token, so only the AccountInfo is stored.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Core.Api.Accounts;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
	public class AppServices : ServiceContainerBase
	{
		private readonly IDependencyResolver _resolver;

		public AppServices(IDependencyResolver resolver)
			: base(resolver)
		{
			_resolver = resolver;
		}

		public static void ApplyAccountInfo(AccountInfo accountInfo, Guid accountId, bool offerRestart)
		{
			ApplyLicense(null, accountInfo, accountId, null, offerRestart);
		}

		public static void ApplyAccount(UserAccount account, Guid accountId, string token, bool offerRestart)
		{
			ApplyLicense(account, account.AccountInfo, accountId, token, offerRestart);
		}

		private static void ApplyLicense(UserAccount account, AccountInfo accountInfo, Guid accountId, string token, bool offerRestart)
		{
			if (App.LicenseValidator.IsValid(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
			{
				// Read before the settings change, so the restart prompt appears only when
				// licensing switches from off to on.
				bool wasLicensed = App.IsLicensed;
				App.Settings.LicenseVersion = accountInfo.LVer;
				App.Settings.LicenseValidUntil = accountInfo.LVUntil;
				App.Settings.LastLicenseCheck = accountInfo.LHCheck;
				App.Settings.ServicesExpiration = accountInfo.ServicesExpiration;
				App.Settings.AccountType = accountInfo.AccountType;
				App.Settings.AccountMessage = accountInfo.Message;
				// A full account is saved with its token; otherwise only the info is saved under
				// accountId.
				if (account != null)
				{
					App.Accounts.SaveAccount(account, accountId, token);
				}
				else
				{
					App.Accounts.SaveAccountInfo(accountInfo, accountId);
				}
				// Ask runs only when licensing just became active, the UI is ready and
				// offerRestart is set. The restart follows only if the returned answer equals the
				// localized text it is compared with.
				if ((!wasLicensed && App.IsLicensed && App.IsUiReady) & offerRestart && App.Dialogs.Ask(Localizer.GetText(Decrypt("áÜÐÙ\u0086®¸¬¶\u0089\u0083Ú®smcy{CiQO'*$2:", "\u00A0íì,Z\täæ^"), 0, false), Localizer.GetText(Decrypt("Ql@Iv^(<&93J>\u0002\u001EòæêðØÆÞÔÛË£©", "4Â±nJO\u0098ð{ÑIf"), 1, false), new string[2]
				{
					Localizer.GetText(Decrypt("_Q_FV.i\u0001\u001E", "/}Ù\u0096\u000EHA\"<"), 0, false),
					Localizer.GetText(Decrypt("\0<$#1\u000BB0\u001Bïëêú", ""), 0, false)
				}) == Localizer.GetText(Decrypt("OaoVF^\u0019q\u000E", "àd%¢\u001E\u000B¼\u009ESþÑ"), 0, false))
				{
					// The restart runs on a pool thread after a one-second pause, and a failure of
					// that task is logged.
					TaskHelper.EnableExceptionLogging(Task.Run(delegate
					{
						Thread.Sleep(1000);
						App.Platform.Restart(true);
					}));
				}
			}
		}

		public T GetService<T>() where T : class
		{
			return _resolver.Resolve<T>();
		}

		private static string Decrypt(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each char is XORed with (seed + 7·i) mod 255, where seed is the sum of the key's
				// first four chars; XOR undoes itself, so the same call serves both directions.
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
