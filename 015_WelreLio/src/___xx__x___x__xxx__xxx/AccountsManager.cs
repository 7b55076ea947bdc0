/*
 * Keeps account objects in a cache keyed by a pair of GUIDs read from the account info, and builds
 * them on demand through the dependency resolver. GetAccount builds the key and looks it up; on a
 * miss it calls TryCreateAccount, which resolves a new instance and initializes it from the info,
 * and then stores the result under that key. The handler subscribed in the constructor runs for
 * each account the cache reports through that event. ClearCache and RemoveAccount only forward to
 * the cache.
 */
using System;
using WelreLio;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x__xx_xxx__x__xx_xx_;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class AccountsManager
    {
        /// <summary>
        /// Same value as the literal 15 passed to the cache constructor below; the cache does not
        /// read this constant, so the two must be changed together.
        /// </summary>
        private const int MaxCachedAccounts = 15;
        private readonly WelreLio.Core.IDependencyResolver resolver;

        /// <summary>
        /// Tuple&lt;Guid, Guid&gt; compares by its items, so two separately built keys with the
        /// same GUID pair find the same entry.
        /// </summary>
        private WelreLio.___x_xx_x___xx__x__x._xx_xxx_xx__x_xxxx___x<System.Tuple<System.Guid, System.Guid>, WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__> accountCache = new WelreLio.___x_xx_x___xx__x__x._xx_xxx_xx__x_xxxx___x<System.Tuple<System.Guid, System.Guid>, WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__>(15, false);

        public AccountsManager(WelreLio.Core.IDependencyResolver dependencyResolver)
        {
            this.resolver = dependencyResolver;
            // Subscribed once per manager, so every account the cache reports through this event
            // reaches OnAccountEvicted.
            this.accountCache.__xxxx__x_x__x__xx_x_x_ += new System.EventHandler<WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__>(this.OnAccountEvicted);
        }

        public void ClearCache()
        {
            this.accountCache._xxx_x____x_xx__x_xxxx();
        }

        /// <summary>
        /// The cast throws InvalidCastException for an account of any other type; accounts built by
        /// TryCreateAccount are resolved as that type, so the cast holds for them.
        /// </summary>
        private void OnAccountEvicted(object sender, WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ account)
        {
            ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)account).__x_xxxxxx_x____xx____x(false);
        }

        private bool TryCreateAccount(WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ accountInfo, out WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ account)
        {
            bool result;
            // A null info produces no account and a false result, so nothing is cached for it.
            if (accountInfo != null)
            {
                // Each call resolves a new instance and initializes it from the info before it is
                // returned.
                account = (WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__)this.resolver.__x_xx_x___xxxxxx_x<WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx>();
                ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)

                    #pragma warning disable CS8604
                    account).___________x_xxxx_____(accountInfo, null, false);
                    #pragma warning restore CS8604
                
                result = true;
            }
            else
            {
                account = null;
                result = false;
            }
            return result;
        }

        public WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ GetAccount(WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ accountInfo)
        {
            // accountInfo must not be null, because its members are read here before
            // TryCreateAccount checks for null.
            System.Guid accountId = accountInfo.__xx__xx__x_x_xxx___x__x.___xx_xxxxx__x_x__xxxx_;
            // The item order matters: the first GUID comes directly from the info and the second
            // from its nested member, and swapping them gives a different key.
            System.Tuple<System.Guid, System.Guid> key = new System.Tuple<System.Guid, System.Guid>(accountInfo._xx_x____x_xx_xx_x_x____, accountId);
            // A null result is treated as a cache miss.
            WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ result = this.accountCache.___x__xx_xxxx_x___x___x_(key);
            if (result == null)
            {
                if (this.TryCreateAccount(accountInfo, out result))
                {
                    #pragma warning disable CS8604
                    // Stored under the same key, so the next call with the same GUID pair returns
                    // this instance.
                    this.accountCache._x_xx_xxxxx_xxx_xxxx___(key, result);
                    #pragma warning restore CS8604
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }

        public void RemoveAccount(WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ account)
        {
            if (account != null)
            {
                #pragma warning disable CS8604
                // The account object itself, not its key, is passed to the cache. Null accounts
                // are skipped.
                this.accountCache.__x__xxx__x_xxxxx_xx_x_x(account);
                #pragma warning restore CS8604
            }
        }
    }
}
