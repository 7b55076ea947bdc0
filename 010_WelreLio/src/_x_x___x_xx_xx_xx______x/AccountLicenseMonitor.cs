/*
 * Tracks a set of accounts supplied by a caller's delegate and, on a background loop every two
 * minutes, asks each account's logic for a license status and records which account ids exceed
 * their license. Start stores the delegate and launches the loop. Each pass first compares the new
 * account list with the previous one, deactivating dropped accounts on background tasks and
 * logging new ones. Ids are kept in a shared set that IsAccountExceedingLicense reads, and
 * LicenseExceedingChanged fires only when an account moves into or out of that set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace WelreLio._x_x___x_xx_xx_xx______x
{

    public sealed class AccountLicenseMonitor
    {

        /// <summary>
        /// Called on every refresh; the list it returns is kept as the new _accountsInUse itself,
        /// not a copy.
        /// </summary>
        public delegate List<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_> GetAccountsInUse();
        public delegate void DisableBrainsForAccount(_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ account);

        /// <summary>
        /// Never reset, so only the first Start call has any effect, even after Stop.
        /// </summary>
        private bool _started = false;
        /// <summary>
        /// Checked by the loop before each pass; once set, the loop exits when its current sleep
        /// ends.
        /// </summary>
        private bool _stopped = false;
        private GetAccountsInUse _getAccountsInUse = null;
        /// <summary>
        /// Raised from CheckLicenses, on the loop's thread or on a CheckNow caller's thread, and
        /// only when an account's exceeding state flips.
        /// </summary>
        public EventHandler<_xxxxx___xx__xx_xxx__x__> LicenseExceedingChanged;

        private static readonly ILogger Logger = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("\u0088\u008B\u008F³\u008Aan`;_OCTVKh\u000C78\r\u001C\u001E\u0003-ñíçïÒýßÒÜ°®\u00A0", "\u0012JÆ\u0081¡P9\\ù\\"));

        private readonly IClientLogic _clientLogic;

        /// <summary>
        /// Pause between license passes; Stop can take up to this long to end the loop.
        /// </summary>
        private static readonly TimeSpan CheckInterval = TimeSpan.FromMinutes((2.0));
        private List<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_> _accountsInUse = new List<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_>();

        /// <summary>
        /// Ids whose last status read reported exceeding; ids of accounts that drop out of the list
        /// are not removed from it.
        /// </summary>
        private HashSet<Guid> _accountsExceedingLicense = new HashSet<Guid>();

        public AccountLicenseMonitor(IClientLogic clientLogic)
        {
            _clientLogic = clientLogic;
        }

        public void Start(GetAccountsInUse getAccountsInUse)
        {
            if (_started)
            {
                return;
            }
            _started = true;
            _getAccountsInUse = getAccountsInUse;
            StartMonitoringLoop();
        }

        public void Stop()
        {
            // Each deactivation runs on its own background task, so Stop returns before they
            // finish.
            _stopped = true;
            foreach (_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ account in _accountsInUse)
            {
                DeactivateAccount(account);
            }
        }

        /// <summary>
        /// Compares the delegate's list with the previous one using List.Contains, so account
        /// equality follows the account type's Equals. Example: previous [A, B] and current [B, C]
        /// deactivate A, log C as added, and leave [B, C] tracked. Does nothing before Start,
        /// because the delegate is not yet set.
        /// </summary>
        public void RefreshAccountsInUse()
        {
            if (!_started)
            {
                return ;
            }
            List<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_> currentAccounts = _getAccountsInUse();
            foreach (_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ removed in _accountsInUse.Where(account => !currentAccounts.Contains(account)))
            {
                DeactivateAccount(removed);
            }
            foreach (_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ added in currentAccounts.Where(account => !_accountsInUse.Contains(account)))
            {
                OnAccountAdded(added);
            }
            // Replaced only after both loops, because the lazy Where filters read _accountsInUse
            // while they are being enumerated.
            _accountsInUse = currentAccounts;
        }

        public bool IsAccountExceedingLicense(Guid accountId)
        {
            return _accountsExceedingLicense.Contains(accountId);
        }

        /// <summary>
        /// XORs each char with a rolling value: the seed is the sum of the first four key chars,
        /// and char i is XORed with (seed + 7·i) mod 255. For example, with a seed of 100 the first
        /// three chars are XORed with 100, 107 and 114. Applying it twice with the same key gives
        /// back the input.
        /// </summary>
        private static string Decode
            (string text, string key)
        {
            char seed;
            seed = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Runs on a thread-pool task, so callers do not wait. The account's logic is fetched by
        /// id, and the call that CheckLicenses makes with true is made here with false. Failures
        /// are logged and swallowed, so one account's failure does not stop the others.
        /// </summary>
        private void DeactivateAccount(_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ account)
        {

            Task.Run(() =>
            {
                try
                {
                    var accountLogic = _clientLogic
                        ._xxxx_x___xx_xx_x_x__x__(account.___xx_________x_xx);
                    accountLogic._xx_x___x_x_x_xxx____xx_(false);
                    Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("àÂÁÚ¯©\u00A0°¿\u0097\u008F\u0095ØadmziM^\u000B\u0018", "\u0012JÆ\u0081¡P9\\ù\\") + account
                        ._xxxxxxx__x__xx_xxx____x));
                }
                catch (Exception ex)
                {
                    Logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("Pd@OALV)#t,\n\0\u001C\u0012^áåàùÎÆÁÓÞ°¢¼¾À\u0086\u008D\u0096\u0093qef#\0", "\u000E@\u0087?B\u001B±þÂ Ï") + $"{ex}"));
                }
            });
        }

        private void OnAccountAdded(_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ account)
        {
            Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", ">z¼-·\u008AÚ<ó") + account
                ._xxxxxxx__x__xx_xxx____x));
        }

        private void StartMonitoringLoop()
        {
            // The first pass runs at once. An exception from a pass is logged, and the loop
            // carries on after the sleep.
            Task.Run(() =>
            {
                while (!_stopped)
                {
                    try
                    {
                        CheckLicenses();
                    }
                    catch (Exception ex)
                    {
                        Logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "Eàl\u0089cS¹$Ø\u009F7") + $"{ex}"));
                    }
                    Thread.Sleep(CheckInterval);
                }
            });
        }

        /// <summary>
        /// Runs a pass on the caller's thread; unlike in the loop, exceptions reach the caller.
        /// </summary>
        public void CheckNow()
        {
            CheckLicenses();
        }

        private void CheckLicenses()
        {
            RefreshAccountsInUse();
            foreach (_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ account in _accountsInUse)
            {
                var licenseStatus = _clientLogic._xxxx_x___xx_xx_x_x__x__(account.___xx_________x_xx)._xx_x___x_x_x_xxx____xx_(true);
                // If this check on the cast result fails, the account's entry in the exceeding set
                // is left as it was.
                if (((____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxxx__xxx____x_xxx__x_._x____x____x_x_x__x__xx>>)licenseStatus)._x_xx_x__xx_xxx__xx_x())
                {
                    bool changed = false;
                    var isExceedingLicense = licenseStatus.Item.IsExceedingLicense;
                    // Only transitions count: an account that is already in the set and still
                    // exceeds, or is absent and still within its license, raises no event.
                    if (isExceedingLicense && !_accountsExceedingLicense.Contains(account.___xx_________x_xx))
                    {
                        _accountsExceedingLicense.Add(account.___xx_________x_xx);
                        changed = true;
                    }
                    else if(!isExceedingLicense && _accountsExceedingLicense.Contains(account.___xx_________x_xx))
                    {
                        _accountsExceedingLicense.Remove(account.___xx_________x_xx);
                        changed = true;
                    }

                    if(changed)
                    {
                        Logger._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "2ñ-LP¼\u0094G½\u009F\u001C+ü¦") + $"{isExceedingLicense}"));
                        LicenseExceedingChanged?.Invoke(this,
                            new _xxxxx___xx__xx_xxx__x__
                            {
                                ____xx_x____x___x__x_xx_ = account,
                                _x__x_x__xx_xxx_xx__xx_ = isExceedingLicense
                            }
                        );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Carries an account id and a status; both readonly fields are set once in the constructor.
    /// </summary>
    public class LicenseStatusEventArgs : EventArgs
    {
        public readonly Guid AccountId;
        public readonly ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxxxxxxx__x___x_x_x_ Status;

        public LicenseStatusEventArgs(Guid accountId, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxxxxxxx__x___x_x_x_ status)
        {
            AccountId = accountId;
            Status = status;
        }
    }

}
