/*
 * Watches the license state of the accounts in use and reports when an account starts or stops
 * exceeding its license. Start stores a delegate that supplies the current accounts and launches a
 * background loop. Every two minutes until Stop, the loop refreshes the tracked list and asks the
 * account cache for each account's license. The set of exceeding ids backs IsExceedingLicense, and
 * each change raises LicenseStateChanged. Accounts that drop out of the list, and all tracked
 * accounts on Stop, get a background release call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Accounts;
using WelreLio.Sys.Logging;

namespace WelreLio.Client {
    public sealed class LicenseMonitor {
        private static readonly ILogger _logger = LogManager.GetLogger(Decrypt("GrDj]WT*e\u00115\t\u0002\0\u0001RÂéò÷êÈÙçÏ£½¥¤\u008B\u0095\u0088\u0092\u008Eg{", "\u0089V\u0086¬j(S\u000CÑ/@Õ"));
        /// <summary>
        /// Raised on whichever thread runs CheckLicenses, and only when an account's exceeding flag
        /// flips.
        /// </summary>
        public EventHandler<LicenseStateChangedEventArgs> LicenseStateChanged;
        private readonly AccountCache _accountCache;
        /// <summary>
        /// Replaced wholesale by RefreshAccounts. Membership tests use Contains, so BrainAccount
        /// equality decides what counts as the same account.
        /// </summary>
        private List<BrainAccount> _accountsInUse = new List<BrainAccount>();
        /// <summary>
        /// Holds the last known exceeding state per account, so a state that stays the same across
        /// polls raises no event.
        /// </summary>
        private HashSet<Guid> _exceedingAccounts = new HashSet<Guid>();
        private bool _started;
        private bool _stopped;

        public LicenseMonitor(AccountCache accountCache) {
            _accountCache = accountCache;
        }

        /// <summary>
        /// A second call is ignored, so the first delegate and the single polling loop are kept.
        /// </summary>
        public void Start(GetAccountsInUse getAccountsInUse) {
            if (_started)
                return;
            _started = true;
            _getAccountsInUse = getAccountsInUse;
            StartPolling();
        }

        /// <summary>
        /// The loop only sees the flag after its current sleep, which can take up to two minutes.
        /// Every tracked account is released, but the list itself is left in place.
        /// </summary>
        public void Stop() {
            _stopped = true;

            foreach (var account in _accountsInUse) {
                ReleaseAccount(account);
            }
        }

        /// <summary>
        /// Sums the first four key chars into one value, then XORs each char with (sum + i*7) %
        /// 255. For example, a sum of 400 gives masks of 145 at i=0 and 152 at i=1.
        /// </summary>
        private static string Decrypt(string value, string key) {
            var decryptionKey = (char) (key[0] + key[1] + key[2] +
                                        key[3]);
            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; i++) {
                array[i] = (char) (array[i] ^ (decryptionKey + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Does nothing before Start, because the delegate is only set there.
        /// </summary>
        public void RefreshAccounts() {
            if (!_started)
                return;

            var cListENew = _getAccountsInUse();

            // Releases accounts that are in the old list but missing from the new one; the next
            // loop tracks the ones that are new.
            foreach (var account in _accountsInUse.Where(x => !cListENew.Contains(x))) {
                ReleaseAccount(account);
            }

            foreach (var account in cListENew.Where(x => !_accountsInUse.Contains(x))) {
                TrackAccount(account);
            }

            // Assigned after both diffs so that each Where filter compares against the previous
            // list.
            _accountsInUse = cListENew;
        }

        public bool IsExceedingLicense(Guid accountId) {
            return _exceedingAccounts.Contains(accountId);
        }

        private void ReleaseAccount(BrainAccount account) {

            // Runs on the thread pool and logs any failure instead of throwing, so Stop and
            // RefreshAccounts never wait on it or fail because of it. GetLicense is passed false
            // here, whereas polling passes true.
            Task.Run(() => {
                try {
                    _accountCache.GetAccountData(account.Id).GetLicense(false);
                    _logger.Info(StringFormatter.Format(Decrypt(")\u001D\u0008áæþùûÆØÖÞá©¬µ²\u0091\u0085\u0086Ã!", "\u00919ºç\u0010Ï¦â»W") + account.Name));
                } catch (Exception ex) {
                    _logger.Error(
                        StringFormatter.Format(Decrypt("pD /!,6\t\u0003T\u000Cêàüò¾ÁÅÀÙ®¦¡³¾\u0090\u0082\u009C\u009E!ilurQEF\u0003`", ",ý\u009ApNVpYÙñ") +
                        $"{ex}"));
                }
            });
        }

        /// <summary>
        /// Only logs; the account's license is first checked by the CheckLicenses pass that
        /// follows.
        /// </summary>
        private void TrackAccount(BrainAccount account) {
            _logger.Info(StringFormatter.Format(Decrypt("gD\\W%$:08C\u000B\u0012\u001B\u0010óãà¡\u0082", "õZw\\EÃkzî") + account.Name));
        }

        private static readonly TimeSpan PollInterval = TimeSpan.FromMinutes(2);

        /// <summary>
        /// A pass runs at once, and the sleep follows it. Exceptions are logged so that one failed
        /// pass doesn't end the loop.
        /// </summary>
        private void StartPolling() {
            Task.Run(() => {
                while (!_stopped) {
                    try {
                        CheckLicenses();
                    } catch (Exception ex) {
                        _logger.Error(
                            StringFormatter.Format(Decrypt("WaCB^AU,$q;>\u0013\n\u001C\u000F¢íåå÷ËË\u0093Û¢«\u00A0£³\u0090Ë\u0081\u008D`|ze=Q[VX4\"tu", "") +
                            $"{ex}"));
                    }

                    System.Threading.Thread.Sleep(PollInterval);
                }
            });
        }

        /// <summary>
        /// Runs a pass on the caller's thread; unlike the loop, it lets exceptions reach the
        /// caller.
        /// </summary>
        public void CheckNow() {
            CheckLicenses();
        }

        private void CheckLicenses() {
            RefreshAccounts();

            foreach (var account in _accountsInUse) {
                var cacheData = _accountCache.GetAccountData(account.Id).GetLicense(true);
                // An account with no license data is skipped and keeps its previous entry in the
                // exceeding set.
                if (!cacheData.HasValue()) {
                    continue;
                }

                var isExceedingLicense = cacheData.Item.IsExceedingLicense;
                var dirty = false;

                // If an account is absent from the set and now exceeds, it is added and one event
                // with true fires. The next poll reporting true again finds it present, so nothing
                // fires.
                if (isExceedingLicense && !_exceedingAccounts.Contains(account.Id)) {
                    _exceedingAccounts.Add(account.Id);
                    dirty = true;
                } else if (!isExceedingLicense && _exceedingAccounts.Contains(account.Id)) {
                    _exceedingAccounts.Remove(account.Id);
                    dirty = true;
                }


                if (dirty) {
                    _logger.Warn(
                        StringFormatter.Format(Decrypt("", "\u001Cð>\u0097 .À") +
                        $"{isExceedingLicense}"));

                    LicenseStateChangedEventArgs args = new LicenseStateChangedEventArgs() {
                        Account = account,
                        IsExceedingLicense = isExceedingLicense
                    };

                    LicenseStateChanged?.Invoke(this, args);
                }
            }
        }

        public delegate List<BrainAccount> GetAccountsInUse();

        public delegate void DisableBrainsForAccount(BrainAccount account);

        private GetAccountsInUse _getAccountsInUse;
    }
}
