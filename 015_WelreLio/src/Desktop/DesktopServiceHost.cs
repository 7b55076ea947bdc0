/*
 * Wraps a dependency resolver as a service host and applies account and sync data from the server
 * to the desktop app. Both public static entry points funnel into ApplyUpdate. It acts only when
 * DesktopApp.Updates reports an update due: it copies the account's version, health-check,
 * expiration, type and message values into settings and hands the data to DesktopApp.Sync. It may
 * then ask the user to log in again and reload the session.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Client.Accounts;
using WelreLio.Core.Sync;
using WelreLio.Services;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
    public class DesktopServiceHost : ServiceHostBase
    {
        private readonly IDependencyResolver resolver;

        public DesktopServiceHost(IDependencyResolver dependencyResolver)
            : base(dependencyResolver)
        {
            // Kept so GetService can resolve from the same resolver passed to the base class.
            resolver = dependencyResolver;
        }

        public static void ApplyAccountInfo(AccountInfo accountInfo, Guid brainId, bool allowRelogin)
        {
            ApplyUpdate(null, accountInfo, brainId, null, allowRelogin);
        }

        public static void ApplySyncStatus(SyncStatus syncStatus, Guid brainId, string message, bool allowRelogin)
        {
            // AccountInfo is read from syncStatus here, so syncStatus must not be null.
            ApplyUpdate(syncStatus, syncStatus.AccountInfo, brainId, message, allowRelogin);
        }

        private static void ApplyUpdate(SyncStatus syncStatus, AccountInfo accountInfo, Guid brainId, string message, bool allowRelogin)
        {
            // When no update is due, nothing is stored or applied; accountInfo is dereferenced
            // here and must be non-null.
            if (DesktopApp.Updates.IsUpdateDue(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
            {
                // save off original forced login state
                bool forcedLogin = DesktopApp.ForcedLogin;
                // store the update values
                DesktopApp.Settings.LastVerSeen = accountInfo.LVer;
                DesktopApp.Settings.LastVerUpdateUntil = accountInfo.LVUntil;
                DesktopApp.Settings.LastHealthCheck = accountInfo.LHCheck;
                DesktopApp.Settings.ServicesExpiration = accountInfo.ServicesExpiration;
                DesktopApp.Settings.AccountType = accountInfo.AccountType;
                DesktopApp.Settings.LastUpdateMessage = accountInfo.Message;

                // syncStatus is null only on the ApplyAccountInfo path.
                if (syncStatus is not null)
                {
                    DesktopApp.Sync.ApplyStatus(syncStatus, brainId, message);
                }
                else
                {
                    //if status object is null, let's at least update the versions from server:
                    DesktopApp.Sync.ApplyAccountInfo(accountInfo, brainId);
                }
                // The query runs only if the forced-login flag turned on during the Sync call
                // above, which is why it was saved first. A stored account must exist and the
                // caller must allow relogin. The session is reloaded only when the user's answer
                // equals the expected string.
                if (!forcedLogin && DesktopApp.ForcedLogin && DesktopApp.HasStoredAccount && allowRelogin
                    && DesktopApp.SystemInfo.Query(
                        StringResources.Get(Unscramble("", ""), 0, false),
                        StringResources.Get(Unscramble("", "äº0\u0098"), 1, false),
                        new string[] { StringResources.Get(Unscramble("", "\u0019\u0091é:ýX"), 0, false), StringResources.Get(Unscramble("ÀüäãñË\u0082ðÛ¯«ªº", "\u0098AÎÙ"), 0, false) })
                    == StringResources.Get(Unscramble("ý³¹\u00A0´\u008CÇ¿¼", "A\u000BÊ¨\u001ARá´\u0092 "), 0, false))
                {
                    // The reload runs on a background task after a one-second pause, with
                    // exceptions from the task logged.
                    TaskHelper.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(1000);
                        DesktopApp.Ui.ReloadSession(true);
                    }));
                }
            }
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four. Each character is XORed with (seed + i*7) % 255; e.g. with seed 100, index 2
            // uses 114.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] cs = text.ToCharArray();

            for (int i = 0; i < cs.Length; i++) cs[i] = (char)(cs[i] ^ (seed + i * 7) % 255);

            return new string(cs);
        }

        /// <summary>
        /// Resolves from the resolver stored at construction.
        /// </summary>
        public T GetService<T>() where T : class => resolver.Resolve<T>();
    }
}
