/*
 * Applies account data from a login or an account refresh to the application-wide license and
 * account state, and may then offer a restart. Both public entry points lead into UpdateLicense.
 * UpdateLicense writes the license fields and the account only when the validator accepts the
 * received values. A login result goes to the account store's login path, and bare account info
 * goes to its refresh path. The class also resolves services through the injected resolver and has
 * a private string routine used for the dialog texts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Sys;
using Xwt.Drawing;

namespace WelreLio.Desktop {
    public partial class DesktopPlatform : ClientPlatform {
        /// <summary>
        /// Kept as well as passed to the base, so GetService can resolve from it.
        /// </summary>
        readonly IDependencyResolver resolver;
        public DesktopPlatform (IDependencyResolver dependencyResolver) : base (dependencyResolver) {
            resolver = dependencyResolver;
        }
        public override bool IsLicensed => App.IsLicensed;
        public static void ApplyAccountInfo (Core.Cloud.CloudApi.AccountInfo accountInfo, System.Guid brainId, bool offerRestart) {
            UpdateLicense(null, accountInfo, brainId, null, offerRestart);
        }
        public static void ApplyLoginResult(Core.Accounts.LoginResult loginResult, System.Guid brainId, string userName, bool offerRestart) {
            UpdateLicense(loginResult, loginResult.AccountInfo, brainId, userName, offerRestart);
        }
        static void UpdateLicense(Core.Accounts.LoginResult loginResult, Core.Cloud.CloudApi.AccountInfo accountInfo, System.Guid brainId, string userName, bool offerRestart) {
            // When the validator rejects the values, nothing changes: the license, the accounts
            // and the dialog are all skipped.
            if (App.LicenseValidator.IsValid(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck)) {
                // Read before the fields are overwritten, so the restart offer below fires only on
                // a change from unlicensed to licensed.
                bool wasLicensed = App.IsLicensed;
                App.License.Version = accountInfo.LVer;
                App.License.ValidUntil= accountInfo.LVUntil;
                App.License.HashCheck = accountInfo.LHCheck;
                App.License.ServicesExpiration = accountInfo.ServicesExpiration;
                App.License.AccountType = accountInfo.AccountType;
                App.License.Message = accountInfo.Message;
                if (loginResult != null) {
                    App.Accounts.ApplyLogin (loginResult, brainId, userName);
                } else {
                    App.Accounts.ApplyAccountInfo (accountInfo, brainId);
                }
                // The dialog is shown only when the app is interactive and the caller asked for
                // it. The restart is scheduled only when the returned choice equals the localized
                // string on the right-hand side.
                if ((false == wasLicensed) && App.IsLicensed && App.IsInteractive && offerRestart && App.Dialogs.Ask(Localization.GetText(Decrypt("* \u001D+2>", "\u001A[\u001D(ô"), 0, false), Localization.GetText(Decrypt("vE[ \t73\u0015\u0001\0\u0018SÑûõëÁÃËñÙ·¯²¬º\u0082", "è]P\u0099Ò\u009C"), 1, false), new string[] { Localization.GetText(Decrypt("", "0/§ÂÉ;¼-]"), 0, false), Localization.GetText(Decrypt("¹v~ewq\u0008nUU!,<", ">..M4I\u001DV"), 0, false) }) == Localization.GetText(Decrypt("\u0005+y=0\u007F", "Ó(qw\u001FFîs~|"), 0, false)) {
                    // Runs off the calling thread after a one-second pause, and TaskLogging
                    // handles any exception from the task.
                    TaskLogging.EnableExceptionLogging(Task.Run(() => {
                        Thread.Sleep(1000);
                        App.Platform.Restart(true);
                    }));
                }
            }
        }
        public T GetService<T>() where T : class => resolver.Resolve<T>();
        static string Decrypt(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // Each char is XORed with (seed + 7i) mod 255; for example, seed 100 gives masks 100,
            // 107 and 114 for positions 0 to 2. Applying the routine twice with the same key
            // returns the input.
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
