/*
 * Turns a state snapshot, fetched for a given int argument, into one batch of change calls, and
 * forwards several other requests to static calls that share the same fields. The first method
 * fetches the snapshot inside a using scope and returns early if the result's check fails. It then
 * picks items and links by one of two boolean filters, chosen by the argument's sign. Each kind of
 * change is recorded in the batch, and the batch is submitted once if anything was recorded.
 * Modified items split in two: those passing a check join the batch, and the rest are handled one
 * by one after submission.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx {
    public partial class _x__xx_______xx____xx_x {

        public void _xxx_______xx_x_xxx___(int _xxx_x_x__xx_xxxx_x__x) {
            // Declared outside the using block so the fetched result stays readable after the
            // scope is disposed.
            _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<_x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.__x__xxx_xx_xxx_xx____x_> response;
            // The scope wraps only the fetch and is disposed as soon as the fetch returns.
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null)) {
                response = ___x_____xxx__x_x______._xxxx_x_x_xxxxx_x_____x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, _xxx_x_x__xx_xxxx_x__x);
            }
            // The result is cast to the generic wrapper type and its check decides whether to go
            // on; if the check is false, nothing is recorded or submitted.
            if (!((_x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<_x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<_x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.__x__xxx_xx_xxx_xx____x_>>)response)._x_x___xxxxx__xxxx___x__()) {
                return;
            }

            var state = response.Item;
            // The batch is built from a field, not from the fetched state, and collects every
            // change before a single submission.
            var batch = _x__x__xx_______xxxxx__x._xxx_x_x_xxx__x_x_xx____._xx_x_x____x__xx_x_xxx__(_x_xx______xx_x_x_xxxx_);
            // Set by every branch that records something, so an empty batch is never submitted.
            bool changed = false;

            IEnumerable<_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.__xx____x_x__x_x__x_x__x> items;
            IEnumerable<_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.__x_x_x_____xx___xxx_x__> links;
            // A negative argument filters by the first boolean property and zero or more by the
            // second, e.g. -1 uses the first and 0 or 5 the second. Items and links stay lazy
            // Where results, so every Any and Where below re-runs the filter over the state
            // collections.
            if (_xxx_x_x__xx_xxxx_x__x < 0) {
                items = System.Linq.Enumerable.Where(state.______x_x_xx_xxx_xx_xx_, item => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)item)._xxxxx__x___xxx___x_x__x);
                links = System.Linq.Enumerable.Where(state.__xx_xx____x_xxxxx_xx_x, link => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)link)._xxxxx__x___xxx___x_x__x);
            } else {
                items = System.Linq.Enumerable.Where(state.______x_x_xx_xxx_xx_xx_, item => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)item)._xx_xxx_xxx_xx___xx____x);
                links = System.Linq.Enumerable.Where(state.__xx_xx____x_xxxxx_xx_x, link => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)link)._xx_xxx_xxx_xx___xx____x);
            }

            // Each Restored item's folder path is resolved and passed on before any batch call, so
            // this happens even if the batch is never submitted.
            foreach (var item in System.Linq.Enumerable.Where(items, item => item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Restored)) {
                string folder = _x_x_xx_x_xx____________.___x___x______xx_x_x.____xxx_x__xx_xx__x_x_x(((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)item)._xx_____xx__x__x__x___);
                _x_xxx__xx__xx_xx_xx_xx_(folder);
            }

            // The Any guard means the batch method is only called with a non-empty id array.
            if (System.Linq.Enumerable.Any(items, item => item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Deleted)) {
                batch._xx_x___x__xx_x__xx_x_(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(items, item => item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Deleted), item => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)item)._xx_____xx__x__x__x___)));
                changed = true;
            }

            // Added and Restored ids go together in one call; two Added items and one Restored
            // item give a three-id array.
            if (System.Linq.Enumerable.Any(items, item => item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Added || item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Restored)) {
                batch.___xx__xx___xx_x__x_x_(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(items, item => item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Added || item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Restored), item => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)item)._xx_____xx__x__x__x___)));
                changed = true;
            }

            // These two state collections are not narrowed by the argument's sign; every entry's
            // id is passed.
            if (System.Linq.Enumerable.Any(state._xxx_x_____xx_xx_x_x_x)) {
                batch.___x_x_x_x__x_x_x_xxx(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(state._xxx_x_____xx_xx_x_x_x, entry => entry._xx_____xx__x__x__x___)));
                changed = true;
            }

            if (System.Linq.Enumerable.Any(state._x__xxx_x__xx__xx_x_x__x)) {
                batch.____x__xxxx_x______x_x_x(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(state._x__xxx_x__xx__xx_x_x__x, entry => entry._xx_____xx__x__x__x___)));
                changed = true;
            }

            // Links are split by their own status enum; Added and Removed ids go to separate batch
            // calls.
            if (System.Linq.Enumerable.Any(links, link => link._xx____xxx___xx_xx_x_x__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxxxxx_x_xx______xx__.Added)) {
                batch.______x___x_x_x_x_x_x_xx(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(links, link => link._xx____xxx___xx_xx_x_x__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxxxxx_x_xx______xx__.Added), link => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)link)._xx_____xx__x__x__x___)));
                changed = true;
            }

            if (System.Linq.Enumerable.Any(links, link => link._xx____xxx___xx_xx_x_x__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxxxxx_x_xx______xx__.Removed)) {
                batch.__xxxxx__x_xx___x___xxx_(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(links, link => link._xx____xxx___xx_xx_x_x__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxxxxx_x_xx______xx__.Removed), link => ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)link)._xx_____xx__x__x__x___)));
                changed = true;
            }

            // Each state flag that is true adds one parameterless batch call, recorded in the
            // order of these checks.
            if (state.___x_x__x_xx___xxx____x_) {
                batch._xx________x_x_x__x_x_x();
                changed = true;
            }

            if (state._x__xx___x___x_x_xxx_x_x) {
                batch.___x_______x_x____xxxxxx();
                changed = true;
            }

            if (state._xxx_x_xx__x_x_x_x____x_) {
                batch.____xx___x_x_x_xxx_x_x();
                changed = true;
            }

            if (state.___x_x___xxx_xx__x__x_x_) {
                // This flag's call passes null and false instead of taking no arguments.
                batch._xxxxxx__x_xxx__xxx_x__x(null, false);
                changed = true;
            }

            if (state._x_xxx__xx_xx_x_______x_) {
                batch._xxx_x___x_xxx_xx_xx__xx();
                changed = true;
            }

            if (state._xx___x_xx__xxx_x_xx__x_) {
                batch.____x____x_x_x_xxx_x_();
                changed = true;
            }

            // A Modified item whose check on (id, false) is true joins the batch as a one-id call
            // to the same method used for Added items.
            foreach (var item in System.Linq.Enumerable.Where(items, item => item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Modified)) {
                var id = ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)item)._xx_____xx__x__x__x___;
                if (_x_x_xx_x_xx____________.__x_xxx__xx_xx_xxx___(id, false)) {
                    batch.___xx__xx___xx_x__x_x_(new Guid[] { id });
                    changed = true;
                }
            }

            // One submission wraps the whole batch, and only when at least one branch recorded
            // something.
            if (changed) {
                _x__x__xx_______xxxxx__x.__x_x_xxxxxx_x__xxx_xxxx.____xxxxxxxx____xx_x_xxx(new _x__x__xx_______xxxxx__x._xxx___xx______x__xx(batch));
            }

            // Modified items that failed the check are handled one by one after submission. The
            // check is called again here, not reused from the first loop.
            foreach (var item in System.Linq.Enumerable.Where(items, item => item.__x__xx_xx_xx___x__x____ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx___x___x_xx____xx_.Modified)) {
                var id = ((_x__x__xx_______xxxxx__x._xx___xx_x_x___x__x___xx.____x_xxxx__x_x__xx_x_)item)._xx_____xx__x__x__x___;
                if (!_x_x_xx_x_xx____________.__x_xxx__xx_xx_xxx___(id, false)) {
                    __xx____xx_x__x_xxxxxxx(id, false, false);
                }
            }
        }

        /// <summary>
        /// Forwards to a static call first, then builds an archive path from a folder helper and a
        /// constant and passes it to the same method used for restored folders. A static call with
        /// a field follows, and the forwarded result is returned unchanged.
        /// </summary>
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _x_xxxx___x__xxxx_____(List<_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x> _____xx__x_x________xx, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_xx_x__xx_xxx_x__xx_ ____xxxxx_x______x______, FileStream _____xxxx__x__xx__x___xx) {
            var result = ___x_____xxx__x_x______.__xx_xxx_x__xxx__x_xxxx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, _____xx__x_x________xx, ____xxxxx_x______x______, _____xxxx__x__xx__x___xx);

            var brains_archive = Path.Combine(_x_x_xx_x_xx____________.___x___x______xx_x_x.__x_x_xx_____x_x__xx__x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_), _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___.__x___x_x_xx_xxx_xx____);
            _x_xxx__xx__xx_xx_xx_xx_(brains_archive);

            _x_x_xx_x_xx____________._xx____xxx____xxx___xx_x.___xxx___x__x_______xx__(_____x_x_x_x_xx_xx__x__);

            return result;
        }

        /// <summary>
        /// Same forward-then-static-call pattern as the method above, without the archive path
        /// step.
        /// </summary>
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _x_xxx__xxxxxx_____xxxx(List<_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x> ____xx__xxx__x__x__, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.BrainSettingKey _x_xxx_x___x__xx_xxxx___, string value) {

            var result = ___x_____xxx__x_x______.____x__xxxx_xxx_xxxx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, ____xx__xxx__x__x__, _x_xxx_x___x__xx_xxxx___, value);

            _x_x_xx_x_xx____________._xx____xxx____xxx___xx_x.___xxx___x__x_______xx__(_____x_x_x_x_xx_xx__x__);

            return result;
        }

        /// <summary>
        /// Both trailing flags default to false and are passed through unchanged; the call runs
        /// inside the same kind of using scope as the snapshot fetch.
        /// </summary>
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<_x__x__xx_______xxxxx__x._xx_xx__x___x_x___xxx_x_> _xx_xx_xxx___xxx_xx__x__(Guid ____xxx_x_x_x_xx_x__xxxx, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x_x__x___x__xxxx_x _x_x___xx_xx_x_xxx__xxx_, bool __x__x_x_xx___xx_____x__ = false, bool _x_xx_x_x_x_x____x___xxx = false) {
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null)) {
                var result = ___x_____xxx__x_x______.____xxxx____xx_xx_xxxx_x(_x_xx______xx_x_x_xxxx_, ____xxx_x_x_x_xx_x__xxxx, _x_x___xx_xx_x_xxx__xxx_, __x__x_x_xx___xx_____x__, _x_xx_x_x_x_x____x___xxx);
                return result;
            }
        }

        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _xx_x____x_______x______(Guid ___x__x____x_xxx_x_xx_x, _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__xxx___xxx____xx____x_x _x_x_x___xxx_x_xx_x___x, bool _xxxxxx_x_xx_x__x_xxxx = false) {
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null)) {
                // The Id passed on is read from a static property after casting it to the settings
                // type, not from a parameter.
                return ___x_____xxx__x_x______._x_x__x_xxx___xxxxxxx(_x_xx______xx_x_x_xxxx_, ((_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)__x_x_xxx___xx___x_xxxx_._x_xxx__xxx____xxxx__x__).Id, ___x__x____x_xxx_x_xx_x, _x_x_x___xxx_x_xx_x___x, _xxxxxx_x_xx_x__x_xxxx);
            }
        }

        /// <summary>
        /// Passes the id list and flag straight through with the field and returns the static
        /// call's result.
        /// </summary>
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x_x__x___x__xxxx_x> _xx__xx__xxx____x__xx_x_(List<Guid> __x__x_xx_xxxxx_x__x__xx, bool __xxxx__xx_x_xx_x_xxxxxx) {
            return ___x_____xxx__x_x______._xx___x__x_x_____xxx_x(_x_xx______xx_x_x_xxxx_, __x__x_xx_xxxxx_x__x__xx, __xxxx__xx_x_xx_x_xxxxxx);
        }

        /// <summary>
        /// Plain pass-through of the field and the Guid to a static call.
        /// </summary>
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x___x__x__xxx_x_xx_xx__ __x_x__xx_xx_x__x___x___(Guid _x_x_x_____xx_______xx) {
            return ___x_____xxx__x_x______._x_x_xxx_x_x_x___x(_x_xx______xx_x_x_xxxx_, _x_x_x_____xx_______xx);
        }
    }
}
