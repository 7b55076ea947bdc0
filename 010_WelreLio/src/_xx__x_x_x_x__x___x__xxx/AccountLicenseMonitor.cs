/*
 * Tracks the accounts in use and checks each one's license state on a background loop every two
 * minutes. It keeps the ids of accounts found over their license in a set. Start stores the
 * callback that supplies the current accounts and launches the loop. Each pass first reconciles
 * the tracked list against that callback: additions are logged, and removals go to a background
 * call on the client logic. It then queries each account and raises LicenseStateChanged only when
 * an account's state flips. Stop ends the loop and runs the removal step for every tracked
 * account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

public sealed class AccountLicenseMonitor
{
    public delegate void DisableBrainsForAccount(_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx account);

    /// <summary>
    /// Supplies the accounts currently in use; UpdateAccounts compares its result with the tracked
    /// list and then keeps the returned list itself as the new tracked list.
    /// </summary>
    public delegate List<_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx> GetAccountsInUse();

    private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger =
    WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decrypt("*íéÑèÀÁÁ\u0098þ¨¢··\u0094É¯\u0096\u009Fk~|msSOAI0\u001F!<>\u0012\u0008\u0006", ""));

    /// <summary>
    /// Pause after each pass of the check loop; the first pass runs as soon as the loop starts.
    /// </summary>
    private static readonly TimeSpan CheckInterval = TimeSpan.FromMinutes(2.0);

    /// <summary>
    /// Guards Start so a second call is ignored; it is never reset, so calling Start after Stop
    /// also does nothing.
    /// </summary>
    private bool _started;

    /// <summary>
    /// Read by the loop before each pass; once set, the loop exits after its current sleep ends.
    /// </summary>
    private bool _stopped;

    private GetAccountsInUse _getAccountsInUse;

    /// <summary>
    /// Raised from CheckLicenses, on the loop's thread or on CheckNow's caller, only when an
    /// account moves into or out of the exceeding set.
    /// </summary>
    public EventHandler<___x__xx__x___xx__x___> LicenseStateChanged;

    private readonly IClientLogic _clientLogic;

    private List<_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx> _accounts =
    new List<_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

    /// <summary>
    /// Ids of accounts whose last counted check reported them over the license; IsExceedingLicense
    /// reads it and only CheckLicenses changes it.
    /// </summary>
    private HashSet<Guid> _accountsExceedingLicense = new HashSet<Guid>();

    public AccountLicenseMonitor(IClientLogic clientLogic)
    {
        _clientLogic = clientLogic;
    }

    public void Start(GetAccountsInUse getAccountsInUse)
    {
        if (!_started)
        {
            _started = true;
            _getAccountsInUse = getAccountsInUse;
            StartCheckLoop();
        }
    }

    public void Stop()
    {
        // The flag is set first so the loop winds down; then each tracked account goes through the
        // same removal path as one that drops out of use.
        _stopped = true;
        foreach (_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx item in _accounts)
        {
            OnAccountRemoved(item);
        }
    }

    public void UpdateAccounts()
    {
        // Before Start there is no callback to call, so this is a no-op.
        if (_started)
        {
            List<_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx> accountsInUse = _getAccountsInUse();
            // Membership uses List.Contains and so relies on the account type's equality; for
            // example, old [A,B] and new [B,C] removes A, adds C and leaves B alone.
            foreach (_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx item in _accounts.Where((_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx account) => !accountsInUse.Contains(account)))
            {
                OnAccountRemoved(item);
            }

            foreach (_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx item2 in accountsInUse.Where((_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx account) => !_accounts.Contains(account)))
            {
                OnAccountAdded(item2);
            }

            // Replaced only after both passes, because both queries read the old list.
            _accounts = accountsInUse;
        }
    }

    /// <summary>
    /// Sums the first four key chars into one char and XORs each position i with (that sum + 7i) %
    /// 255; a sum of 300 gives masks 45, 52 and 59 for the first three positions. Running it twice
    /// with the same key returns the input.
    /// </summary>
    private static string Decrypt(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
        }

        return new string(array);
    }

    public bool IsExceedingLicense(Guid accountId)
    {
        return _accountsExceedingLicense.Contains(accountId);
    }

    /// <summary>
    /// Runs on the thread pool without being awaited, so Stop and UpdateAccounts return before the
    /// client-logic call finishes; a failure is logged, not thrown.
    /// </summary>
    private void OnAccountRemoved(_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx account)
    {
        Task.Run(delegate
        {
            try
            {
                // Same client-logic call as in CheckLicenses, but passing false instead of true.
                _clientLogic.____x_xx_x_xx_xxx_xxxx_x(account.___xxxxx__xx__xxxxxxx).____x_xxx_xxx_xx_x_x_x__(false);
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decrypt("", "ùèC/\u001E\u009CÞªGpÈT") + account.___x__x_x___x__x____x__x), 93);
            }
            catch (Exception ex)
            {
                Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decrypt("ÖâÂÍßÂÔ«¥ò®\u0088\u008E\u0082\u0090Ü`bazOI@P_7#??\u007F\u0007\u000E\u0017\u0014÷çä\u00AD¾", "") + $"{ex}"), 95);
            }
        });
    }

    /// <summary>
    /// Only logs; the account's license is first queried when CheckLicenses next walks the tracked
    /// list.
    /// </summary>
    private void OnAccountAdded(_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx account)
    {
        Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decrypt("çÄÜ×¥¤º°¸Ã\u008B\u0092\u009Bor`a&\u0003", "lã¥®Ü³/Wå@ùT2") + account.___x__x_x___x__x____x__x), 103);
    }

    private void StartCheckLoop()
    {
        Task.Run(delegate
        {
            // An exception from a pass is logged and the loop carries on, so one failing check
            // does not end monitoring.
            while (!_stopped)
            {
                try
                {
                    CheckLicenses();
                }
                catch (Exception ex)
                {
                    Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decrypt("½xdkehJE_\u0018\\'833\u0016I\u0014\u0002\u000CìâôºÀËÌÙÈª¿òª\u0094\u0086\u009A\u0080\u008F$~b}ASK\u000F\u001C", "") + $"{ex}"), 112);
                }

                // Thread.Sleep holds the pool thread for the whole interval.
                Thread.Sleep(CheckInterval);
            }
        });
    }

    /// <summary>
    /// Runs a full pass synchronously on the caller's thread, outside the loop's schedule; its
    /// exceptions reach the caller.
    /// </summary>
    public void CheckNow()
    {
        CheckLicenses();
    }

    private void CheckLicenses()
    {
        // Reconciles first so that newly added accounts are checked in this same pass.
        UpdateAccounts();
        foreach (_x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx item in _accounts)
        {
            WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_x_______xx_x___xxx__<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.____xxx__xx_____xx_xx___> result = _clientLogic.____x_xx_x_xx_xxx_xxxx_x(item.___xxxxx__xx__xxxxxxx).____x_xxx_xxx_xx_x_x_x__(true);
            // An account whose result fails this test is skipped, and its stored state is left as
            // it was.
            if (((WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_x_______xx_x___xxx__<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.____xxx__xx_____xx_xx___>>)result)._x__xxx__x__xxx___xxx__x())
            {
                bool flag = false;
                bool isExceedingLicense = result.Item.IsExceedingLicense;
                // Only transitions set the flag. If an account is reported over its license on two
                // passes and then under it, the first pass raises an event with true, the second
                // raises none, and the third raises one with false.
                if (isExceedingLicense && !_accountsExceedingLicense.Contains(item.___xxxxx__xx__xxxxxxx))
                {
                    _accountsExceedingLicense.Add(item.___xxxxx__xx__xxxxxxx);
                    flag = true;
                }
                else if (!isExceedingLicense && _accountsExceedingLicense.Contains(item.___xxxxx__xx__xxxxxxx))
                {
                    _accountsExceedingLicense.Remove(item.___xxxxx__xx__xxxxxxx);
                    flag = true;
                }

                if (flag)
                {
                    Logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decrypt("\u0087®·´\u0097\u0087\u0084×\u008Drl`nQ\tS__++6>[H&\u00058üè÷üÄÎÀÒðª©´¶¬\u0083Ð", "XðÁ»ç»§,") + $"{isExceedingLicense}"), 139);
                    ___x__xx__x___xx__x___ e = new ___x__xx__x___xx__x___
                    {
                        __xx_xxx__xxx_xx__x_xxx_ = item,
                        __x_xx__xx__x__x_xxx__xx = isExceedingLicense
                    };
                    // The null-conditional call lets a pass complete with no subscribers.
                    LicenseStateChanged?.Invoke(this, e);
                }
            }
        }
    }
}
