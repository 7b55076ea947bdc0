/*
 * Applies a batch of vault changes fetched for a given number, and forwards send and retrieve
 * requests through one shared object, passing the same stored field as the first argument each
 * time. The change handler pulls a ChangedVaultsInfo and narrows its received vault and managed
 * vault lists by one of two flags, chosen by the sign of its argument. It then turns each kind of
 * change into calls on a single helper object made by a factory. A local flag records whether any
 * of those calls ran, and only then is a BrainSyncEvent carrying that helper published. The
 * smaller methods look up a linked backup vault, send a file or a setting and then run follow-up
 * calls, or run graph and download retrievals inside the same disposable scope the change handler
 * uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__xxxx_x_xx_____;
using WelreLio._xx__x_x__xx_x___x_xx_.____________xxxxxxxx_____.___xxxxxx___x_xxx_xx;
using WelreLio._xx__x_x__xx_x___x_xx_.___xxxx__x__xxx____x__xxx;
using WelreLio._xx__x_x__xx_x___x_xx_.____x_x___xx_xx_x__x_xxx;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio._xxx_xx__x_xxx_x__xxx._xxxxxx___xx__xxx__x__x;
using WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__;
using WelreLio.___x___________xx_x_xx;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__;


namespace WelreLio.___x___________xx_x_xx {
    public abstract partial class _x____x_xx_____xx_xx_x_ {

        /// <summary>
        /// Every change below is applied through one helper object, created from a factory once the
        /// fetched changes pass their check.
        /// </summary>
        public void ____x__xxxxxx_x_x_xxx_x_(int _xxxx_x_xx__x__xxx_x__x) {
            RetrieveResult<ChangedVaultsInfo> _x_xxxxx_x__x_x_xxx;
            // Only the retrieval runs inside this disposable scope, and the scope is closed before
            // any change is applied.
            using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx()) {
                _x_xxxxx_x__x_x_xxx = _xxx_xx_x_____x_xx____._x_x____xx_xx_x__x_x_xx_(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, _xxxx_x_xx__x__xxx_x__x);
            }
            // When the check returns false, nothing is applied and no event is published.
            if (!_x_xxxxx_x__x_x_xxx._x___x_x__x___xxxxx_x()) {
                return;
            }
            ChangedVaultsInfo _x______x___x_x__x = _x_xxxxx_x__x_x_xxx.Item;
            _xxx_x_xx____x_xxxxx_x_x _x___xx__xx___x_xx____ = _xxx_x_xx____x_xxxxx_x_x._xxxx_xx_xxxxx__x_xx_xx_(__x__xxx__xx_x_xx____);
            // Every branch that calls the helper sets this to true, and it alone decides whether
            // the sync event is published.
            bool _____x_x__x____x_xxx_xx = false;
            IEnumerable<ReceivedVaultInfo> _x___x___x__x__xxxx___xxx;
            IEnumerable<ReceivedManagedVaultInfo> _x__x___x_x__x_xxx__xx;
            // A negative argument selects items by one flag property, and zero or above by
            // another: -1 uses the first filter, 0 the second. Both queries are deferred, so each
            // Any and Where below enumerates the source again.
            if (_xxxx_x_xx__x__xxx_x__x < 0) {
                _x___x___x__x__xxxx___xxx = from _x___x__xxx__x__x____x_ in (IEnumerable<ReceivedVaultInfo>)_x______x___x_x__x.___xx____x_xxxxxxx_xxx__ where _x___x__xxx__x__x____x_.___x__x_xx_x_xxxx_x_xxx_ select _x___x__xxx__x__x____x_;
                _x__x___x_x__x_xxx__xx = from _x___x__xxx__x__x____x_ in (IEnumerable<ReceivedManagedVaultInfo>)_x______x___x_x__x._xx_x_x_x_x_xxx__xx__ where _x___x__xxx__x__x____x_.___x__x_xx_x_xxxx_x_xxx_ select _x___x__xxx__x__x____x_;
            }
            else {
                _x___x___x__x__xxxx___xxx = from _x___x__xxx__x__x____x_ in (IEnumerable<ReceivedVaultInfo>)_x______x___x_x__x.___xx____x_xxxxxxx_xxx__ where _x___x__xxx__x__x____x_._xx_xx__x_x_x______x____ select _x___x__xxx__x__x____x_;
                _x__x___x_x__x_xxx__xx = from _x___x__xxx__x__x____x_ in (IEnumerable<ReceivedManagedVaultInfo>)_x______x___x_x__x._xx_x_x_x_x_xxx__xx__ where _x___x__xxx__x__x____x_._xx_xx__x_x_x______x____ select _x___x__xxx__x__x____x_;
            }
            // Replaced vaults first have a string derived from their id handed to a separate
            // method. This happens before the same ids reach the helper in the Added or Replaced
            // batch below.
            foreach (ReceivedVaultInfo _x__x_x__x_x______xx_x_x in _x___x___x__x__xxxx___xxx.Where((ReceivedVaultInfo _x___x__xxx__x__x____x_) => {
                return _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Replaced;
            }))
            {
                string _x____x_x___x_xxxxxxx_x__x = __x___xx_x__xxxx_x_xx_xx(_x__x_x__x_x______xx_x_x._xxx___x_xxx_x__x__x_xx_);
                _x___xxxx_____xx_x____x(_x____x_x___x_xxxxxxx_x__x);
            }
            // Removed ids go to the helper in one array, and only when at least one exists, so
            // this step never passes an empty array.
            if (_x___x___x__x__xxxx___xxx.Any((ReceivedVaultInfo _x___x__xxx__x__x____x_) => {
                return _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Removed;
            }))
            {
                _x___xx__xx___x_xx____._x_xxxxxxx_x___x_x_x__x(_x___x___x__x__xxxx___xxx.Where((ReceivedVaultInfo _x___x__xxx__x__x____x_) => {
                    return _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Removed;
                }).Select((ReceivedVaultInfo __x_xx_x__x_x__x__x_xxx_) => {
                    return __x_xx_x__x_x__x__x_xxx_._xxx___x_xxx_x__x__x_xx_;
                }).ToArray());
                _____x_x__x____x_xxx_xx = true;
            }
            // Added and Replaced vaults share one helper call, so a Replaced vault goes through
            // both the per-item call above and this batch.
            if (_x___x___x__x__xxxx___xxx.Any((ReceivedVaultInfo _x___x__xxx__x__x____x_) => {
                return _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Added || _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Replaced;
            }))
            {
                _x___xx__xx___x_xx____._xxx_xx__xxx__xxxxxx_x_(_x___x___x__x__xxxx___xxx.Where((ReceivedVaultInfo _x___x__xxx__x__x____x_) => {
                    return _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Added || _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Replaced;
                }).Select((ReceivedVaultInfo __x_xx_x__x_x__x__x_xxx_) => {
                    return __x_xx_x__x_x__x__x_xxx_._xxx___x_xxx_x__x__x_xx_;
                }).ToArray());
                _____x_x__x____x_xxx_xx = true;
            }
            // These two VaultInfo lists are read straight from the change info, without the flag
            // filter applied to the received lists.
            if (_x______x___x_x__x.____x_xxxxxx_xxxxx___xxx.Any<VaultInfo>())
            {
                _x___xx__xx___x_xx____.__x_xxxxxx_xxx_xxx___xx(_x______x___x_x__x.____x_xxxxxx_xxxxx___xxx.Select<VaultInfo, Guid>((VaultInfo __x___xx____xxx_xxxx_x__) => {
                    return __x___xx____xxx_xxxx_x__._xxx___x_xxx_x__x__x_xx_;
                }).ToArray<Guid>());
                _____x_x__x____x_xxx_xx = true;
            }
            if (_x______x___x_x__x.__xxxxxxx_x_xx__x____x__.Any<VaultInfo>())
            {
                _x___xx__xx___x_xx____.__x____xx___xxx___x_xxx(_x______x___x_x__x.__xxxxxxx_x_xx__x____x__.Select<VaultInfo, Guid>((VaultInfo __x___xx____xxx_xxxx_x__) => {
                    return __x___xx____xxx_xxxx_x__._xxx___x_xxx_x__x__x_xx_;
                }).ToArray<Guid>());
                _____x_x__x____x_xxx_xx = true;
            }
            // Managed vaults are split by sending status, and statuses other than Sent and Pending
            // are not passed on.
            if (_x__x___x_x__x_xxx__xx.Any((ReceivedManagedVaultInfo _x___x__xxx__x__x____x_) => {
                return _x___x__xxx__x__x____x_._x__x_xxxxx____xx_x__x_x == enumSendingStatus.Sent;
            }))
            {
                _x___xx__xx___x_xx____.__x_x__x___x____x_xx_xx(_x__x___x_x__x_xxx__xx.Where((ReceivedManagedVaultInfo __x_xx_x__x_x__x__x_xxx_) => {
                    return __x_xx_x__x_x__x__x_xxx_._x__x_xxxxx____xx_x__x_x == enumSendingStatus.Sent;
                }).Select((ReceivedManagedVaultInfo __x_xx_x__x_x__x__x_xxx_) => {
                    return __x_xx_x__x_x__x__x_xxx_._xxx___x_xxx_x__x__x_xx_;
                }).ToArray());
                _____x_x__x____x_xxx_xx = true;
            }
            if (_x__x___x_x__x_xxx__xx.Any((ReceivedManagedVaultInfo _x___x__xxx__x__x____x_) => {
                return _x___x__xxx__x__x____x_._x__x_xxxxx____xx_x__x_x == enumSendingStatus.Pending;
            }))
            {
                _x___xx__xx___x_xx____.___xx___xxx_x_x____x____(_x__x___x_x__x_xxx__xx.Where((ReceivedManagedVaultInfo __x_xx_x__x_x__x__x_xxx_) => {
                    return __x_xx_x__x_x__x__x_xxx_._x__x_xxxxx____xx_x__x_x == enumSendingStatus.Pending;
                }).Select((ReceivedManagedVaultInfo __x_xx_x__x_x__x__x_xxx_) => {
                    return __x_xx_x__x_x__x__x_xxx_._xxx___x_xxx_x__x__x_xx_;
                }).ToArray());
                _____x_x__x____x_xxx_xx = true;
            }
            // Each of these six boolean fields triggers one helper call with no arguments, except
            // the fourth, which passes a null Guid and false.
            if (_x______x___x_x__x.__xxxxxxx__x______x_x_xx)
            {
                _x___xx__xx___x_xx____._xx__x____x___x_______x();
                _____x_x__x____x_xxx_xx = true;
            }
            if (_x______x___x_x__x._xxxx_xx_____x__x_x____)
            {
                _x___xx__xx___x_xx____.___xxx____x__x_xx___xx();
                _____x_x__x____x_xxx_xx = true;
            }
            if (_x______x___x_x__x._x_xxxxxxxx_x___xx____x)
            {
                _x___xx__xx___x_xx____._x___xx_x_x____x_x____x();
                _____x_x__x____x_xxx_xx = true;
            }
            if (_x______x___x_x__x.__xxx__x__xx___x___xxx_x)
            {
                _x___xx__xx___x_xx____.______xx__xx___xxx__x__(default(Guid?), false);
                _____x_x__x____x_xxx_xx = true;
            }
            if (_x______x___x_x__x.__xxxxxxx__xx__xxxx__xxx)
            {
                _x___xx__xx___x_xx____.____x_____xx_xxx__xxxx_();
                _____x_x__x____x_xxx_xx = true;
            }
            if (_x______x___x_x__x.___xxx_xx_xxxx_xx_xx_xx)
            {
                _x___xx__xx___x_xx____._x____xxxxxx_xx_____xxxx();
                _____x_x__x____x_xxx_xx = true;
            }
            // Updated vaults that pass this test are sent to the helper as single-item arrays
            // before the event is raised, and they count toward the flag.
            foreach (ReceivedVaultInfo _x__x__x_x_x_x__x__xx_xx_ in _x___x___x__x__xxxx___xxx.Where((ReceivedVaultInfo _x___x__xxx__x__x____x_) => {
                return _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Updated;
            }))
            {
                if (__xx_xx_x__xxx_x___x._xxxxxx__x_x__x_x__xx_xx(_x__x__x_x_x_x__x__xx_xx_._xxx___x_xxx_x__x__x_xx_, false))
                {
                    _x___xx__xx___x_xx____._xxx_xx__xxx__xxxxxx_x_(new Guid[] {
                        _x__x__x_x_x_x__x__xx_xx_._xxx___x_xxx_x__x__x_xx_
                    });
                    _____x_x__x____x_xxx_xx = true;
                }
            }
            // The event wraps the helper object, so it is raised at most once per call, and only
            // if some branch above called the helper.
            if (_____x_x__x____x_xxx_xx)
            {
                __xx__xx_x_xxx_x_x_x_xx._x_x__x___x___xxxxxxx__(new BrainSyncEvent(_x___xx__xx___x_xx____));
            }
            // This loop runs after the event and evaluates the test again for each id. Ids for
            // which it returns false are handed to another method with two false flags and do not
            // affect the event.
            foreach (ReceivedVaultInfo _x__x_x_x_x_xx_x_x_xxx_ in _x___x___x__x__xxxx___xxx.Where((ReceivedVaultInfo _x___x__xxx__x__x____x_) => {
                return _x___x__xxx__x__x____x_._x__xx___x_xxx_______xx == UpdateAction.Updated;
            }))
            {
                if (!__xx_xx_x__xxx_x___x._xxxxxx__x_x__x_x__xx_xx(_x__x_x_x_xx_x_x_xxx_._xxx___x_xxx_x__x__x_xx_, false))
                {
                    _x_x_xx_________x___xxx(_x__x_x_x_xx_x_x_xxx_._xxx___x_xxx_x__x__x_xx_, false, false);
                }
            }
        }

        /// <summary>
        /// Returns the first vault of type Backup among those with the Linked relation. Returns
        /// null both when the retrieval check fails and when no Backup vault is found.
        /// </summary>
        public Vault ____xxxxx_xx_xx__xxxx(Guid _xxx_x__xxxx___xxx__x_)
        {
            RetrieveResult<List<Vault>> _x___x_xxxx_xx_xxx_xx_x_ = _____xx_____xx_x__xx___x(_xxx_x__xxxx___xxx__x_, Vault.VaultRelation.Linked, true);
            if (!_x___x_xxxx_xx_xxx_xx_x_._x___x_x__x___xxxxx_x())
            {
                return null;
            }
            return _x___x_xxxx_xx_xxx_xx_x_.Item.FirstOrDefault((Vault _x____x_xx_x_x_x_x_xx___) => {
                return _x____x_xx_x_x_x_x_xx___.Type == VaultType.Backup;
            });
        }

        public ISendSyncResult ___xx__x_x_xx_xx_xxxx_x_(FileSyncInfo _xx___xxxxxx_xx_x_xxxx__, FileStream _xxx___xx_x_____xx___xxx)
        {
            // The plugin list comes from a fresh call and is sent along with the file info and the
            // open stream; the stream is not disposed here.
            List<PluginInfo> _x_xxxxx_x__x_x_xxx = ___xxxx__xxx__xx__xx_xxx()._x_x__xx_x_x__xx__xxx__;
            ISendSyncResult _x__x_xxxx_x_xxx_x___xx_ = _xxx_xx_x_____x_xx____._xxx_xxxx__xxx_xx_xx__xx(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, _x_xxxxx_x__x_x_xxx, _xx___xxxxxx_xx_x_xxxx__, _xxx___xx_x_____xx___xxx);
            // After the send, two follow-up calls run regardless of the returned result: one on a
            // value obtained with false, then a method on a static property given a field.
            _x___xxxx_____xx_x____x(_xxxxxx_xxxxx_xx__x__x_(false));
            __xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_._x___x__x___xxxxxxxx(_x_xxx_x__x_x________x_);
            return _x__x_xxxx_x_xxx_x___xx_;
        }

        /// <summary>
        /// Follows the file send but drops the first follow-up call: the key and value go out with
        /// the plugin list, then the static property's method runs.
        /// </summary>
        public ISendSyncResult ___xxx_x_x_xxxxxxx_(BrainSettingKey __x___xxxx___xxxx_xx__, string value)
        {
            List<PluginInfo> _x_xxxxx_x__x_x_xxx = ___xxxx__xxx__xx__xx_xxx()._x_x__xx_x_x__xx__xxx__;
            ISendSyncResult _x__x_xxxx_x_xxx_x___xx_ = _xxx_xx_x_____x_xx____._x_x_x___xx___x_xxx_xx_(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, _x_xxxxx_x__x_x_xxx, __x___xxxx___xxxx_xx__, value);
            __xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_._x___x__x___xxxxxxxx(_x_xxx_x__x_x________x_);
            return _x__x_xxxx_x_xxx_x___xx_;
        }

        public RetrieveResult<GraphResult> __xx__x_x_xx__x____(Guid ___xx_x__x_x_x__xx__, __x__x_xx_____x___xxx_ _x_xx_x__x_x__xxxxx_, bool ___x_xx__xx_x__x_x_x_x = false, bool ___xxx_x___x_x_x_x_xxxx = false)
        {
            // The result is returned from inside the using block, so the scope is disposed only
            // after the retrieval completes. Both flags default to false and are passed through
            // unchanged.
            using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx())
            {
                return _xxx_xx_x_____x_xx____._xx_x____xxxx_xxx__x_x__(__x__xxx__xx_x_xx____, ___xx_x__x_x_x__xx__, _x_xx_x__x_x__xxxxx_, ___x_xx__xx_x__x_x_x_x, ___xxx_x___x_x_x_x_xxxx);
            }
        }

        public RetrieveResult<__x__x_xx_____x___xxx_> _x____xxxxx_x_x_xxx(Guid __xx____x_xx_x_xx_______, IFileDownloadSettings _x___x___x_xxxx___x_x___, bool _xxxx______xxx_xxxx__ = false)
        {
            using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx())
            {
                // Passes the Id of a static property's value, cast to a specific type, together
                // with the guid, the download settings and the flag, all inside the same
                // disposable scope.
                return _xxx_xx_x_____x_xx____._xx____xxxxxxxxxx___x__x(__x__xxx__xx_x_xx____, ((____xx__x_x_x_x__xxxxx_)______xxxxxx_x_xx_x_x_x_.______x_x_xxx__xxxx_xxxx).Id, __xx____x_xx_x_xx_______, _x___x___x_xxxx___x_x___, _xxxx______xxx_xxxx__);
            }
        }
    }
}
