/*
 * Checks license details with the validator, copies them into App.License, then updates the
 * accounts from either a user account or the license itself. If this turns the app licensed,
 * prompting is possible and the caller asked for it, the user is shown a question. A matching
 * answer starts auto-login on a background task after a one-second pause. Get resolves any service
 * type through the resolver passed to the constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Core.Model.Licensing;
using WelreLio.Pages;
using WelreLio.Sys;

namespace WelreLio.Common
{
    /// <summary>
    ///     Resolves application services and applies license details.
    /// </summary>
    public class ServicesRegistry : ServiceRegistryBase
    {
        private readonly IDependencyResolver _depnRes;

        public ServicesRegistry(IDependencyResolver depRes) : base(depRes)
        {
            _depnRes = depRes;
        }

        /// <summary>
        ///     Applies license details that are not tied to an account.
        /// </summary>
        public static void ApplyLicense(LicenseInfo info, Guid workspaceId, bool promptLogin)
        {
            UpdateLicense(null, info, workspaceId, null, promptLogin);
        }

        /// <summary>
        ///     Applies the license details held by an account.
        /// </summary>
        public static void ApplyAccountLicense(UserAccount account, Guid workspaceId, string accountData, bool promptLogin)
        {
            UpdateLicense(account, account.AccountInfo, workspaceId, accountData, promptLogin);
        }

        private static void UpdateLicense(UserAccount account, LicenseInfo info, Guid workspaceId, string accountData,
            bool promptLogin)
        {
            // Details that fail validation leave App.License and the accounts unchanged. info must
            // be non-null, and ApplyAccountLicense also needs a non-null account because it reads
            // account.AccountInfo.
            if (!App.LicenseValidator.Validate(info.LVUntil, info.LVer, info.AccountType, info.LHCheck))
            {
                return;
            }

            // The state is read before any field changes, so that the switch from unlicensed to
            // licensed can be detected below.
            var wasLicensed = App.IsLicensed;
            App.License.Version = info.LVer;
            App.License.ValidUntil = info.LVUntil;
            App.License.HashCheck = info.LHCheck;
            App.License.ServicesExpiration = info.ServicesExpiration;
            App.License.AccountType = info.AccountType;
            App.License.Message = info.Message;

            if (account != null)
            {
                App.Accounts.Update(account, workspaceId, accountData);
            }
            else
            {
                App.Accounts.UpdateFromLicense(info, workspaceId);
            }

            // App.IsLicensed is read again after the license fields and accounts are updated. Only
            // a false-to-true change counts, so an app that was already licensed is never prompted
            // again.
            var becameLicensed = !wasLicensed && App.IsLicensed && App.CanPrompt;
            // The dialog's returned answer is compared with a localized string, and only an equal
            // answer triggers the login.
            if (becameLicensed && promptLogin &&
                App.Dialogs.Ask(
                    Strings.Localize(Decode("ÊáÿÄíËßÉ\u00AD¤¼÷µ\u0097\u0089\u0087\u009D`nV|TBMAY'", "¬q\u009FÎ¢¹"), 0, false),
                    Strings.Localize(Decode("", "YnS¤"), 1, false),
                    new[]
                    {
                        Strings.Localize(Decode("", ""), 0, false),
                        Strings.Localize(Decode("(\u0004\u000C\u000BéãºØÃÇÓÒÒ", "t¹\n2]ßo'¿"), 0, false)
                    }) == Strings.Localize(Decode("ìÀÈ·¥¿ö\u0090\u00AD", ""), 0, false))
            {
                // Task.Run keeps the one-second sleep off the caller's thread, and
                // EnableExceptionLogging receives the task so that a failure in AutoLogin can be
                // logged.
                TaskEx.EnableExceptionLogging(Task.Run(() =>
                {
                    Thread.Sleep(1000);
                    App.Platform.AutoLogin(true);
                }));
            }
        }

        public T Get<T>() where T : class
        {
            return _depnRes.Resolve<T>();
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 × index) mod 255, where seed is the sum of the
        /// key's first four characters. For example, a seed of 100 gives 114 at index 2.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
