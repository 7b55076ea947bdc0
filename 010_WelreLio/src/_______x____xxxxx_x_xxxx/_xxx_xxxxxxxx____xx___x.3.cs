/*
 * Partial class members that hand work to one shared member, always passing the field
 * ___x___xxxx___xx_xx____ as the first argument. The first method forwards a set of ids, a target
 * id and an id map, then updates state for the first returned thought. The second deduplicates and
 * filters a list of links. The rest are one-line forwards that return id sets for a given time, or
 * pass a thought id, callback and cancellation source straight through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;

namespace WelreLio._______x____xxxxx_x_xxxx
{
    public abstract partial class _xxx_xxxxxxxx____xx___x
    {
        /// <summary>
        /// Forwards the ids, target and map, along with a delegate to __xx____x_x_x_x_xxx__xx_,
        /// then returns that call's result unchanged. Follow-up steps run only when the result's
        /// _xxx__xx__x____x_x_() check is true.
        /// </summary>
        public ___xx_____x__x___x_xxx_x _xx__xx__xxxx_____xx_x__(
          System.Collections.Generic.List<System.Guid> thoughtIds,
          System.Guid targetThoughtId,
          System.Collections.Generic.Dictionary<System.Guid, System.Guid> idMap,
          bool activate)
        {
            ___xx_____x__x___x_xxx_x result = this.___x_x_x_x__xx_xx___x___.__x__xxxx_xxx_xxx_x_x_xx(this.___x___xxxx___xx_xx____, thoughtIds, targetThoughtId, idMap, new System.Func<System.Guid, System.String>(this.__xx____x_x_x_x_xxx__xx_));
            if (((_xxx__xxx___xxxxxx__x__<___xx_____x__x___x_xxx_x>) result)._xxx__xx__x____x_x_())
            {
                // Only the first entry of Thoughts is used, and it is read by index without a
                // count check.
                _____xxxxx______xx_x___ thought = result.Thoughts[0];
                // The thought is handed to __xxx_xx_x_x_xxx_xxx__x_ with true when activate is set
                // or when _x_x_x_xx_xx_____xxx_xxx has a ForgottenDateTime. Otherwise the else
                // branch runs.
                if (activate || this._x_x_x_xx_xx_____xxx_xxx.ForgottenDateTime.HasValue)
                {
                    this.__xxx_xx_x_x_xxx_xxx__x_(((__xxxx___xxx_xx_xxx_xx__) thought).Id, true, null);
                }
                else
                {
                    // previousId is read before the new id is applied, so the value saved is the
                    // one from before this call.
                    System.Guid? previousId = this.___xxxxx_xxx__x_x_xxx__x._x_xx__x_x___xxxxx_xx_x_();
                    this.__xx_xxxx__xxxxxxxx___._xx_xxxxxx_xxxx_xx_x__._xxx__xxx_xx__x__x_x_x_(((__xxxx___xxx_xx_xxx_xx__) thought).Id);
                    this.___xxxxx_xxx__x_x_xxx__x._xxx__xxx_xx__x__x_x_x_(((__xxxx___xxx_xx_xxx_xx__) thought).Id);
                    // When a previous id existed, it is applied after the new one, so it is the
                    // last id passed to _xxx__xxx_xx__x__x_x_x_ on that object.
                    if (previousId.HasValue)
                        this.___xxxxx_xxx__x_x_xxx__x._xxx__xxx_xx__x__x_x_x_(previousId.Value);
                    this.__xx_xxxx__xxxxxxxx___.____x__x_____x__x__x_();
                }
                // Runs on every successful result, whichever branch was taken.
                this.__x__xx___x___x__x__x_x_._xx___xx_xx_xxx_xx_x_();
            }
            return result;
        }

        /// <summary>
        /// Returns links in input order without exact repeats, dropping kind-4 links that share an
        /// id with a kind-2 or kind-3 link. For example, A(kind 2, id X), A again, B(kind 4, id X)
        /// and C(kind 4, id Y) give A and C. Empty input gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<_xxx___x_xxxx_x_x__xx_x> _xx__xx_x_xx_x_xxxx__xxx(
          System.Collections.Generic.List<_xxx___x_xxxx_x_x__xx_x> links)
        {
            List<_xxx___x_xxxx_x_x__xx_x> unique = new List<_xxx___x_xxxx_x_x__xx_x>();
            foreach (_xxx___x_xxxx_x_x__xx_x link in links)
            {
                // Two links count as repeats only when all three compared members match. The first
                // one seen is kept.
                _xxx___x_xxxx_x_x__xx_x existing = unique.FirstOrDefault<_xxx___x_xxxx_x_x__xx_x>(x => x.__x__xx_xxxx_x____xx_x_ == link.__x__xx_xxxx_x____xx_x_ && x._xx_x_xxxx__xxxxxxxxxx == link._xx_x_xxxx__xxxxxxxxxx && x._xx___xxxx___xxx____x_x == link._xx___xxxx___xxx____x_x);
                if (existing is null)
                    unique.Add(link);
            }
            // Ids are collected from the already deduplicated list, and only from links of kind 2
            // or 3.
            List<System.Guid> pairedIds = unique.Where(x =>
            {
                __xx___xxx_____x___x_xx kind = x.__x__xx_xxxx_x____xx_x_;
                return kind == (__xx___xxx_____x___x_xx) 2 || kind == (__xx___xxx_____x___x_xx) 3;
            }).Select<_xxx___x_xxxx_x_x__xx_x, System.Guid>(x => x._xx_x_xxxx__xxxxxxxxxx).ToList<System.Guid>();
            List<_xxx___x_xxxx_x_x__xx_x> filtered = new List<_xxx___x_xxxx_x_x__xx_x>();
            foreach (_xxx___x_xxxx_x_x__xx_x link in unique)
            {
                // A kind-4 link survives only if its id is absent from pairedIds. Links of any
                // other kind always pass.
                if (link.__x__xx_xxxx_x____xx_x_ != (__xx___xxx_____x___x_xx) 4 || !pairedIds.Contains(link._xx_x_xxxx__xxxxxxxxxx))
                    filtered.Add(link);
            }
            return filtered;
        }

        /// <summary>
        /// Each of these five methods passes the same two fields, plus since, to a different method
        /// on ___x_x_x_x__xx_xx___x___ and returns that method's set as is.
        /// </summary>
        public HashSet<System.Guid> _xx_xx__xx_____xxx_(System.DateTime since) => this.___x_x_x_x__xx_xx___x___._xxx_x________x_____x__x(this.___x___xxxx___xx_xx____, this._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, since);

        public HashSet<System.Guid> _xxxxxxxx_xx__xxx_x_x_xx(System.DateTime since) => this.___x_x_x_x__xx_xx___x___._x___xx_x_xx_x_xx__x___x(this.___x___xxxx___xx_xx____, this._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, since);

        public HashSet<System.Guid> __xx__x_x__x_x__xx_____x(System.DateTime since) => this.___x_x_x_x__xx_xx___x___._x_xx___xx_xx_______xx_(this.___x___xxxx___xx_xx____, this._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, since);

        public HashSet<System.Guid> _x_x_x_____x_____x_x_(System.DateTime since) => this.___x_x_x_x__xx_xx___x___._xx_x_xx_x__xxx_________(this.___x___xxxx___xx_xx____, this._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, since);

        public HashSet<System.Guid> _x_x_______x__x__x_x_xx(System.DateTime since) => this.___x_x_x_x__xx_xx___x___.___xxx_x__xx_x_xx(this.___x___xxxx___xx_xx____, this._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, since);

        /// <summary>
        /// These five methods differ only in the callback type and the target method. All of them
        /// forward thoughtId, callback and cancellation unchanged.
        /// </summary>
        public void __xxxx_x_x_x_xxx__x__x(
          System.Guid thoughtId,
          System.Action<_____xxxxx______xx_x___> callback,
          CancellationTokenSource cancellation)
        {
            this.___x_x_x_x__xx_xx___x___._xx_xxxxx____xx_x_xxx(this.___x___xxxx___xx_xx____, thoughtId, callback, cancellation);
        }

        public void _____xxx____x__x_xx_xx_(
          System.Guid thoughtId,
          System.Action<_____xxxxx______xx_x___> callback,
          CancellationTokenSource cancellation)
        {
            this.___x_x_x_x__xx_xx___x___.__x___xxxxxx___x__xxxxxx(this.___x___xxxx___xx_xx____, thoughtId, callback, cancellation);
        }

        public void _xxxxx_____x____xxx__xxx(
          System.Guid thoughtId,
          System.Action<__x_xx_xx__xx__x_x_xxx> callback,
          CancellationTokenSource cancellation)
        {
            this.___x_x_x_x__xx_xx___x___.__xxx_____x__xxxx_xxxxx_(this.___x___xxxx___xx_xx____, thoughtId, callback, cancellation);
        }

        public void __x_xxx_xxxx___x_xxx__xx(
          System.Guid thoughtId,
          System.Action<_x_x_xxx_xxx___x____xxxx> callback,
          CancellationTokenSource cancellation)
        {
            this.___x_x_x_x__xx_xx___x___._x_x___xx____x_x_x_x_x_(this.___x___xxxx___xx_xx____, thoughtId, callback, cancellation);
        }

        public void _x_xx_xxxx_xxx_____xxx(
          System.Guid thoughtId,
          System.Action<_xxx____xxx_xxxxxx_xxx_> callback,
          CancellationTokenSource cancellation)
        {
            this.___x_x_x_x__xx_xx___x___._x__x__x___x____xx____xx(this.___x___xxxx___xx_xx____, thoughtId, callback, cancellation);
        }

        /// <summary>
        /// Returns false when _xx___x_x______xxx is false and the thought has a ForgottenDateTime.
        /// Otherwise it returns false only when _xx_x_x___x_x_______xx_x is true and ACType equals
        /// 1. For example, with both flags true and ACType 1, the result is false.
        /// </summary>
        private bool ms(_____xxxxx______xx_x___ thought)
        {
            if (this._xx___x_x______xxx || !thought.ForgottenDateTime.HasValue)
                return !this._xx_x_x___x_x_______xx_x || thought.ACType != 1;
            return false;
        }
    }
}
