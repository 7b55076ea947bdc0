/*
 * Fetches change information from a service and turns it into one aggregated notification, then
 * exposes several thin wrappers that forward setting and lookup requests to the same service. The
 * change method calls the service inside a scope, stops if the result is not successful, and picks
 * its item lists by the sign of its argument. It handles deleted items by path, collects new,
 * updated, deleted and version entries plus several boolean flags into one message object, and
 * publishes that message once, only if anything was added. The two setting methods pair each
 * service call with the same follow-up call on a shared helper.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyncStatus = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._____xx___xx_xx__xx_xx_x;
using VersionSyncStatus = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xx__x__xxxx___x;
using SyncItem = WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x;
using ChangedItem = WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____;
using VersionChangedItem = WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x._x_xxxx___x_x_xx_x_xx_x;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xx_xx_x_xxx_xxxxxxxxxx
    {
        /// <summary>
        /// The argument is passed to the service and also chooses the filter: for example -1 keeps
        /// items whose first boolean property is true, while 0 or 5 keep items whose second one is
        /// true.
        /// </summary>
        public void _xx___x___x_xx_x_x_x_x__(int __xx__x_______xxxx_xxxx)
        {
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__xx__x__x____xx_x> response;
            // Only the service call sits inside this scope; all of the processing below runs after
            // the scope is disposed.
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                response = _x_x___xxxx_xxxx_xx___.___xx___x____x__xxx_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, __xx__x_______xxxx_xxxx);
            }

            // A failed result ends the method before any notification is built, any path is
            // handled or anything is published.
            if (!((WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__xx__x__x____xx_x>>) response).IsSuccess())
            {
                return;
            }
            var ne = response.Item;
            // Every branch below adds to this single message, so it is published once, after all
            // checks have run.
            var notifyMessage = WelreLio._____x__x__x__xxx_______._______xx__xxx___xx_xxx.__xx__xxxx__x___x__x_x_(___x__x_xxxx__x__xxx__x_);

            // Set by each branch that adds something to the message, and checked later to decide
            // whether to publish.
            var breakLoop = false;
            IEnumerable<ChangedItem> upList;
            IEnumerable<VersionChangedItem> upVersionList;
            // Both lists use the same property, so plain items and version items are always
            // filtered the same way.
            if (__xx__x_______xxxx_xxxx < 0)
            {
                upList = ne.__x__x_x_xxxx____xx__xx_.Where(m => ((SyncItem) m)._x_xxxxx_xx_xx_xxx_xx);
                upVersionList = ne._xx_x__xx_x_xxx_x_xx_x__.Where(m => ((SyncItem) m)._x_xxxxx_xx_xx_xxx_xx);
            }
            else
            {
                upList = ne.__x__x_x_xxxx____xx__xx_.Where(m => ((SyncItem) m)._x_x_x__x_________x___);
                upVersionList = ne._xx_x__xx_x_xxx_x_xx_x__.Where(m => ((SyncItem) m)._x_x_x__x_________x___);
            }

            // Deleted items are handled by path first, before any notification is built, and they
            // are also reported again by the Updated-or-Deleted branch below.
            foreach (var changedItem in upList.Where(m => m._x___xxx____xx___xx____ == SyncStatus.Deleted))
            {
                var path = __x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__.___xxx_x__x___xx___xxx_(((SyncItem) changedItem).__xxxxx__xx__xx_____xxxx);
                ___xxx____x__x_x___xxx__(path);
            }

            // New items are reported in one batch, as an array of their identifying values.
            if (upList.Any(m => m._x___xxx____xx___xx____ == SyncStatus.New))
            {
                notifyMessage._x_x_xxxx_x_xx_xx__xx_(upList
                    .Where(m => m._x___xxx____xx___xx____ == SyncStatus.New)
                    .Select(m => ((SyncItem) m).__xxxxx__xx__xx_____xxxx).ToArray());
                breakLoop = true;
            }

            // Updated and Deleted items share one notification call, so a mix such as one Updated
            // and one Deleted item produces a single array with two values.
            if (upList.Any(m => m._x___xxx____xx___xx____ == SyncStatus.Updated ||
                                m._x___xxx____xx___xx____ == SyncStatus.Deleted))
            {
                notifyMessage._x_x___x_xx__xx__xx___(upList
                    .Where(m => m._x___xxx____xx___xx____ == SyncStatus.Updated ||
                                m._x___xxx____xx___xx____ == SyncStatus.Deleted)
                    .Select(m => ((SyncItem) m).__xxxxx__xx__xx_____xxxx).ToArray());
                breakLoop = true;
            }

            // These two lists are read straight from the result without the sign-based filter
            // applied to the two lists above.
            if (ne.____x__x__xxx__xxxxx__x.Any())
            {
                notifyMessage.______xx__x_x_xx_xxxx__(ne.____x__x__xxx__xxxxx__x
                    .Select(m => m.__xxxxx__xx__xx_____xxxx).ToArray());
                breakLoop = true;
            }

            if (ne.__xx_x_xxx_xx_x_xx__x_x.Any())
            {
                notifyMessage._x_x_xxxx_x_xx__x_x_x_xx(ne.__xx_x_xxx_xx_x_xx__x_x
                    .Select(m => m.__xxxxx__xx__xx_____xxxx).ToArray());
                breakLoop = true;
            }

            // Version entries use their own status type; only New and Updated are reported, and
            // each gets its own call.
            if (upVersionList.Any(m =>
                m._x_x__xx_x__x____xxxx_x == VersionSyncStatus.New))
            {
                notifyMessage._x__xx______x_xxxx__x___(upVersionList
                    .Where(m =>
                        m._x_x__xx_x__x____xxxx_x == VersionSyncStatus.New)
                    .Select(m => ((SyncItem) m).__xxxxx__xx__xx_____xxxx).ToArray());
                breakLoop = true;
            }

            if (upVersionList.Any(m =>
                m._x_x__xx_x__x____xxxx_x == VersionSyncStatus.Updated))
            {
                notifyMessage._____x_x_x_x_x__x___xx(upVersionList
                    .Where(m =>
                        m._x_x__xx_x__x____xxxx_x == VersionSyncStatus.Updated)
                    .Select(m => ((SyncItem) m).__xxxxx__xx__xx_____xxxx).ToArray());
                breakLoop = true;
            }
            // Each of these flags adds a fixed notice with no item list.
            if (ne._x__x__xx_____xxx_x_x__x)
            {
                notifyMessage.______x_xx_x_x_xx____x__();
                breakLoop = true;
            }

            if (ne.__x___x_xx_x__x_xxxx_xxx)
            {
                notifyMessage._xxx___xx_x__xxx_xx_____();
                breakLoop = true;
            }

            if (ne._xx_x_____x_x_x______x_x)
            {
                notifyMessage._x___xx_x_x_xxxxx_xxxx();
                breakLoop = true;
            }

            if (ne.__x_x_xx__x_x____x_x_x_)
            {
                // This flag passes no Guid and false to its notice method, unlike the
                // parameterless calls around it.
                notifyMessage.___x__x_xxxxxx____x___xx(default(System.Nullable<System.Guid>), false);
                breakLoop = true;
            }
            
            if (ne._x__x_x_x_xxx_x_xxx_xxxx)
            {
                notifyMessage._xxx_x_x______xx__xxxxx_();
                breakLoop = true;
            }
            
            if (ne._x__xxx_xx__xxx____x___)
            {
                notifyMessage._x__xxxxxxxxx______xxx_();
                breakLoop = true;
            }

            // A Pending item whose check returns true is reported through the same method as
            // Updated items, one call per item; for example two such items give two separate
            // single-element arrays.
            foreach (var iti in
                upList.Where(m => m._x___xxx____xx___xx____ == SyncStatus.Pending))
            {
                var dp = __x____x__xxx__xx_x__x_._x_xxx__x_xx_xx_xxxxxx__(
                    ((SyncItem) iti).__xxxxx__xx__xx_____xxxx, false);
                if (dp)
                {
                    notifyMessage._x_x___x_xx__xx__xx___(new[] {((SyncItem) iti).__xxxxx__xx__xx_____xxxx});
                    breakLoop = true;
                }
            }

            // Publishing happens only when at least one branch added something, and always before
            // the pending items are handed on below.
            if (breakLoop)
            {
                WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._x__x__x_x__x_x__xx___x_(
                    new WelreLio._____x__x__x__xxx_______._x___x____xx______x_x__(notifyMessage));
            }

            // This second pass repeats the same check with the same arguments and skips any item
            // for which it returns true.
            foreach (var nte in
                upList.Where(m => m._x___xxx____xx___xx____ == SyncStatus.Pending))
            {
                if (__x____x__xxx__xx_x__x_._x_xxx__x_xx_xx_xxxxxx__(
                    ((SyncItem) nte).__xxxxx__xx__xx_____xxxx, false))
                {
                    continue;
                }

                // Only pending items that were not reported above reach this call, with both flags
                // false.
                ____x_xx_xx__xx_x_xx___(((SyncItem) nte).__xxxxx__xx__xx_____xxxx, false, false);
            }
        }

        /// <summary>
        /// Stores the settings through the service, then calls the path-handling method used for
        /// deleted items on a fixed name inside a folder derived from the same constant.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _xxx_x___x_x_xxxx__x_(List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_> _x_____x_xx__xx_x_x_____, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_____xx_xxxx_x_ _x____xx_x_x___xxxxx_xxx, FileStream _xx__x___x_x__x__x)
        {
            var setting = _x_x___xxxx_xxxx_xx___._xx__xx_x_x__xxx_xx_x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, _x_____x_xx__xx_x_x_____, _x____xx_x_x___xxxxx_xxx, _xx__x___x_x__x__x);
            var path = Path.Combine(__x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__.__xx___x__xx__x__x___x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x), WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______._____x___xx__x_xxx__xxxx);
            // Runs after the service call, so the service's result is already held in the returned
            // value.
            ___xxx____x__x_x___xxx__(path);
            // Both setting methods end with this call on a class field, after the service call has
            // finished.
            __x____x__xxx__xx_x__x_.___xxxx_x__xx__x_xx__xx._x_x___xxx__x____x_x_x__(_xx___x____xxx_xxx__x);
            return setting;
        }

        /// <summary>
        /// Updates one keyed value through the service; unlike the method above, it handles no
        /// path.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ____x_xx_x__xx_xxxxxx_x_(List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_> __xx_x_xxxxxxxx__x_xxx, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.BrainSettingKey _x__x__x___xxxx_x__xxx__, string value)
        {
            var setting = _x_x___xxxx_xxxx_xx___._xxx___xxx_xxxxx__x_xx_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, __xx_x_xxxxxxxx__x_xxx, _x__x__x___xxxx_x__xxx__, value);
            __x____x__xxx__xx_x__x_.___xxxx_x__xx__x_xx__xx._x_x___xxx__x____x_x_x__(_xx___x____xxx_xxx__x);
            return setting;
        }

        /// <summary>
        /// The flags default to false and are forwarded to the service unchanged, along with the
        /// class field and the two required arguments.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______._______x_____xx_xxxx> _xx_x__x__x_x_x_xx_xxxx(System.Guid _xxx_x_xx__x__xxx__xx__x, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x ___x______xx_x__xxxx_xx_, bool _xxxxx_xxx___x___x__x___ = false, bool ______xx_x_xx__xxx__x__ = false)
        {
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                return _x_x___xxxx_xxxx_xx___.___x_x____xx_xx_xxx_x__x(___x__x_xxxx__x__xxx__x_, _xxx_x_xx__x__xxx__xx__x, ___x______xx_x__xxxx_xx_, _xxxxx_xxx___x___x__x___, ______xx_x_xx__xxx__x__);
            }
        }

        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _xx__x_xx____xx__x__(System.Guid ___x_____x_x_x_x_x____x, WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x__xxx______xx____xx _x__xx__xx_x_xx___x, bool __x_x___xxx___xx_xx__ = false)
        {
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                // Selection's member is cast to a concrete type to read its Id; an invalid cast
                // throws before the service is called.
                return _x_x___xxxx_xxxx_xx___.___xxxx_x__x_xx___x_x___(___x__x_xxxx__x__xxx__x_, ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)Selection._xx__xxxx_x_____x__x).Id, ___x_____x_x_x_x_x____x, _x__xx__xx_x_xx___x, __x_x___xxx___xx_xx__);
            }
        }
        /// <summary>
        /// Forwards straight to the service without the scope used by the neighbouring calls.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x> _xx_x__xxx_xxx_xx__xxxx_(List<System.Guid> __xxxxx_x__xx____x__x__, bool _x______x_xx__xxx__xxx_)
        {
            return _x_x___xxxx_xxxx_xx___._x_x__xxxxx_x__xxx_xx___(___x__x_xxxx__x__xxx__x_, __xxxxx_x__xx____x__x__, _x______x_xx__xxx__xxx_);
        }

        /// <summary>
        /// Also forwards directly with no scope, passing the same class field as the other lookups.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x ___xxxxxx_xxxxxx__x__xx_(System.Guid __xxx_x_xxxxx_____xx_x)
        {
            return _x_x___xxxx_xxxx_xx___._xxx____x_x_____xx_x_x_(___x__x_xxxx__x__xxx__x_, __xxx_x_xxxxx_____xx_x);
        }
    }
}
