/*
 * Works on thoughts, links and attachments through the service in ____xx_xxxx_x_x_x_____xx, and
 * most public calls run inside the disposable scope returned by
 * _x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null). ___xxx_xxxxx_xx_xx_x_xx narrows a
 * thought's links to a list of ids and hands them to _x__x_xx_x__x_xx_xx_x__. The three
 * _x_x_xx__xxxx_xxx_x_____ overloads turn an attachment source, a searchable entity or an entry
 * object into a call to __x__xxx___x____x____, either on the given thought or on the chosen end of
 * a link. __x__xxx___x____x____ loads a thought, stores its data in _xxx__xx__x___xx______x_,
 * updates the object in _x__x__xxxx__xx__xx____x around that load and then refreshes the stored
 * file path through _x__x_xx_____xx_xxxx___. ___xx_xxx_x__x___x__xxxx records activation times on
 * a background task only when the id differs from the current one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {
        /// <summary>
        /// Walks the ids in order inside one scope. The first thought whose lookup result passes
        /// the _xxx____xxx_xxx_xx___xx_ check, or whose matching file gets an outcome other than C,
        /// makes the whole call return the result built from a null list. __x_x__xxxxx_xx__x_xxxx
        /// is then never reached, although files of earlier thoughts have already been handled. The
        /// full list reaches that final call only when every thought gets through.
        /// </summary>
        public _x__x__xx__xxxx___xxx ____xxx_xx_x_____xx_xx__(List<Guid> _xxxxx_____x_x__x_xxxx)
        {
            using (this._x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                foreach (Guid thoughtId in _xxxxx_____x_x__x_xxxx)
                {
                    __x_x____xxx_x______xxx result = this.____xx_xxxx_x_x_x_____xx.__x_x_xx__x____x_____x__(this._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, thoughtId, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x);
                    if (result._xxx____xxx_xxx_xx___xx_())
                    {
                        return _____xx_xxxxxxx__x__xx<_x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>) null);
                    }

                    // Attachments are filtered to four Type values, but only the two tested below
                    // reach the file handling; the other two pass through the loop without effect.
                    foreach (_x____x____x_xx_x___x_xx attachment in ((IEnumerable<_x____x____x_xx_x___x_xx>) result.Data.Attachments).Where(_xxx_x_x__xxxxx___x_x_xx => _xxx_x_x__xxxxx___x_x_xx.Type == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._________x || _xxx_x_x__xxxxx___x_x_xx.Type == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__x || _xxx_x_x__xxxxx___x_x_xx.Type == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.________xx || _xxx_x_x__xxxxx___x_x_xx.Type == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.________xxx).ToList())
                    {
                        if (attachment.Type == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._________x || attachment.Type == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.________xx)
                        {
                            string filePath = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._xxxx__x_x__x_x_x____x_x(attachment);
                            if (File.Exists(filePath))
                            {
                                // Setting IsReadOnly in the initializer writes the file's
                                // attribute at once, so the file is writable before
                                // __xx_xx__xx____x___xx__x receives its path; a missing file is
                                // skipped and does not stop the batch.
                                FileInfo fileInfo = new FileInfo(filePath)
                                {
                                    IsReadOnly = false
                                };
                                if (this.__xx_xx__xx____x___xx__x(filePath, false, true) != WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.C)
                                {
                                    return _____xx_xxxxxxx__x__xx<_x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>) null);
                                }
                            }
                        }
                    }
                }

                return this.____xx_xxxx_x_x_x_____xx.__x_x__xxxxx_xx__x_xxxx(this._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, _xxxxx_____x_x__x_xxxx);
            }
        }

        /// <summary>
        /// Wraps the single id in a one-element list and calls the same service method with the
        /// same field as _x__x_xx_x__x_xx_xx_x__ does, opening its own scope rather than delegating
        /// to it.
        /// </summary>
        public _x__x__xx__xxxx___xxx _xx_x___x_____xxxx_xx_x_(Guid _x___xx_x_x__x__xx___x__)
        {
            using (this._x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                return this.____xx_xxxx_x_x_x_____xx.___xx_xx_x_xx__x____xxxx(this.__x_x_xxxx_xxx_xx__x_xx, new List<Guid>()
        {
        _x___xx_x_x__x__xx___x__
        });
            }
        }

        /// <summary>
        /// Loads the first thought with both options false, then keeps its links whose ThoughtIdB
        /// is that thought and whose ThoughtIdA is one of the related ids other than the second
        /// argument. For example, with first F, second S and related ids S, X and Y, a link from X
        /// to F is kept, a link from S to F is dropped and a link from X to Y is dropped. A failed
        /// load returns the null-list result and touches nothing.
        /// </summary>
        public _x__x__xx__xxxx___xxx ___xxx_xxxxx_xx_xx_x_xx(Guid ______x__xx_x_xx___x__x_, Guid __xxxxx_xxx___x_x____xx_)
        {
            __x_x_____xx__xxx__x_xx result = this._x_x___xxx_xx___x_x___xx(______x__xx_x_xx___x__x_, false, false);
            if (!result.___x_x_x_______x_x_x_x__())
                return _____xx_xxxxxxx__x__xx<_x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>) null);
            List<Guid> _x____x_x_____x_ = ((IEnumerable<_xxx_x__x_x_x_____xx__x>) result.Data._x_xxx__x___xxxxx__x__).Select<_xxx_x__x_x_x_____xx__x, Guid>(_xx_xx__x__x_x_x___xxxxx =>
            {
                return ((_x_x__xx_x_x__xx_x_x_) _xx_xx__x__x_x_x___xxxxx).Id;
            }).Where<Guid>(__xxxx_xxx_xxx__xx__x_xx => __xxxx_xxx_xxx__xx__x_xx != __xxxxx_xxx___x_x____xx_).ToList<Guid>();
            List<Guid> linkIds = ((IEnumerable<___xxxx___x_x_xxx_x__x__>) result.Data._____x_______xx_x_x__xx).Where(____xx_______x__xx_x___ => _x____x_x_____x_.Contains(____xx_______x__xx_x___.ThoughtIdA) && ____xx_______x__xx_x___.ThoughtIdB == ______x__xx_x_xx___x__x_).Select<___xxxx___x_x_xxx_x__x__, Guid>(_xxx____xxxxx_xx___x_ =>
            {
                return ((_x_x__xx_x_x__xx_x_x_) _xxx____xxxxx_xx___x_).Id;
            }).ToList<Guid>();
            // _x__x_xx_x__x_xx_xx_x__ opens its own scope as well, so its work runs inside two
            // nested scopes; an empty linkIds list is still passed on.
            using (this._x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                return this._x__x_xx_x__x_xx_xx_x__(linkIds);
            }
        }

        public _x__x__xx__xxxx___xxx _x__x_xx_x__x_xx_xx_x__(List<Guid> _____x__xxxxx__xx_xx_x)
        {
            using (this._x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                return this.____xx_xxxx_x_x_x_____xx.___xx_xx_x_xx__x____xxxx(this.__x_x_xxxx_xxx_xx__x_xx, _____x__xxxxx__xx_xx_x);
            }
        }

        public _x__x__xx__xxxx___xxx __xxx_x_xx_xxx_x_x_xxxx(Guid _x_xxx_____x_x___xx__)
        {
            using (this._x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                return this.____xx_xxxx_x_x_x_____xx.___xx__x__xxxxxxxx_x__x_(this.__x_x_xxxx_xxx_xx__x_xx, _x_xxx_____x_x___xx__);
            }
        }

        public string _____x___x__xxxx____xx_(Guid __x_xx___xxx_x__x__xx_x)
        {
            return __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x__xxxxx__x__xx__x____(__x_xx___xxx_x__x__xx_x);
        }

        /// <summary>
        /// Answers true for a thought entry only if the thought is found and its Kind is not
        /// ______x, and for a link entry only if the link lookup yields a link; any other entry
        /// kind gives false without a lookup.
        /// </summary>
        public bool __xxxxxxxxxx_x___xxxx__x(___xxxx__xx_______xxxx_ ___x_x____________x___x)
        {
            if (___x_x____________x___x.______xx__xxx_xx___xx_ == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x)
            {
                _xxx_x__x_x_x_____xx__x thought = this._xx__x_xxxxx___x_x_x(___x_x____________x___x._xxx___xxxx__x_x____xxx).Thought;
                return thought != null && thought.Kind != WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.______x;
            }

            return ___x_x____________x___x.______xx__xxx_xx___xx_ == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___ && this._xx____xx_x__x_x_____x_x(___x_x____________x___x._xxx___xxxx__x_x____xxx).Link != null;
        }

        /// <summary>
        /// Delegates to the entry-object overload, tagging the new entry with the static value
        /// ____x___xxx_xxxx__x_x__.
        /// </summary>
        public void _x_x_xx__xxxx_xxx_x_____(IAttachmentSource _xx_x_x_x_xx_x_x_xx_)
        {
            this._x_x_xx__xxxx_xxx_x_____(new ___xxxx__xx_______xxxx_(_xx_x_x_x_xx_x_x_xx_.Id, _xx_x_x_x_xx_x_x_xx_.__xx___x______x_xxx___x, __x_x___x_xx_xx_x_xx_x.____x___xxx_xxxx__x_x__));
        }

        public void _x_x_xx__xxxx_xxx_x_____(ISearchableEntity __x__x__x__x___xx_xxx__x)
        {
            // Entities of any SearchableEntityType other than the two tested are ignored without
            // error.
            if (__x__x__x__x___xx_xxx__x.SearchableEntityType == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_._________x || __x__x__x__x___xx_xxx__x.SearchableEntityType == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_.__x)
            {
                this._x_x_xx__xxxx_xxx_x_____(new ___xxxx__xx_______xxxx_(__x__x__x__x___xx_xxx__x.Id, __x__x__x__x___xx_xxx__x.SearchableEntityType, __x_x___x_xx_xx_x_xx_x.____x___xxx_xxxx__x_x__));
            }
        }

        /// <summary>
        /// A thought entry goes straight to __x__xxx___x____x____, a link entry is resolved to one
        /// of its ends and loaded, and any other kind is ignored.
        /// </summary>
        public void _x_x_xx__xxxx_xxx_x_____(___xxxx__xx_______xxxx_ _x_xxxxx_xx____xxxxx___x)
        {
            if (_x_xxxxx_xx____xxxxx___x.______xx__xxx_xx___xx_ == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x)
            {
                __x__xxx___x____x____(_x_xxxxx_xx____xxxxx___x._xxx___xxxx__x_x____xxx, true, (___xxxx__xx_______xxxx_) null);
            }
            else
            {
                if (_x_xxxxx_xx____xxxxx___x.______xx__xxx_xx___xx_ != WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___)
                    return;
                ___xxxx___x_x_xxx_x__x__ link = this._xx____xx_x__x_x_____x_x(_x_xxxxx_xx____xxxxx___x._xxx___xxxx__x_x____xxx).Link;
                // A missing link raises an exception carrying the id, while a link of Kind ______x
                // is ignored without one.
                if (link == null)
                    throw new __xxx____x____xx___xx(_x_xxxxx_xx____xxxxx___x._xxx___xxxx__x_x____xxx);
                if (link.Kind == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxxxx____xx_xx__xxxx__x.______x)
                    return;
                Guid targetId;
                // Thought B is fetched only when one of the two state checks below can apply; if
                // both hold, __xx_xxx_xxx_xxxxxxx_x_x receives the entry twice, once per branch.
                if (!this.__x___x__xxxx__x____x_xx || this.__xxxxx_x_xx_x_x______xx)
                {
                    _xxx_x__x_x_x_____xx__x thought = this._xx__x_xxxxx___x_x_x(link.ThoughtIdB).Thought;
                    if (!this.__x___x__xxxx__x____x_xx && thought.ForgottenDateTime.HasValue)
                    {
                        this._x__x__xxxx__xx__xx____x.__xx_xxx_xxx_xxxxxxx_x_x(_x_xxxxx_xx____xxxxx___x);
                        this.___xx_x_xxx__x__x_xxxx(true);
                    }
                    if (this.__xxxxx_x_xx_x_x______xx && thought.ACType == 1)
                    {
                        this._x__x__xxxx__xx__xx____x.__xx_xxx_xxx_xxxxxxx_x_x(_x_xxxxx_xx____xxxxx___x);
                        this.___x__xxxxxxxx_xxxx_xxx(false);
                    }
                }

                // Meaning _x_xxx selects ThoughtIdB and every other meaning selects ThoughtIdA;
                // for a link from P to Q, _x_xxx leads to Q and any other meaning leads to P.
                targetId = link.Meaning != WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx._x_xxx ? link.ThoughtIdA : link.ThoughtIdB;
                // When the chosen end is already the thought in _xxx_____xx___x_xxx_xx__, the
                // entry goes to _x____x___xx__x_x_xx_x and no load happens.
                if (targetId == ((_x_x__xx_x_x__xx_x_x_) this._xxx_____xx___x_xxx_xx__).Id)
                {
                    this._x__x__xxxx__xx__xx____x._x____x___xx__x_x_xx_x(_x_xxxxx_xx____xxxxx___x);
                }
                else
                {
                    // The entry reaches __xx_xxx_xxx_xxxxxxx_x_x only for meanings other than
                    // _x_xxx, before the target is loaded with a fresh default entry.
                    if (link.Meaning != WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx._x_xxx)
                        this._x__x__xxxx__xx__xx____x.__xx_xxx_xxx_xxxxxxx_x_x(_x_xxxxx_xx____xxxxx___x);
                    this.__x__xxx___x____x____(targetId, true, (___xxxx__xx_______xxxx_) null);
                }
            }
        }

        /// <summary>
        /// Loads the thought with the given id and makes it the one held in
        /// _xxx__xx__x___xx______x_. The second argument only controls the call on
        /// _xxx_x_x_____x__xxx_x_xx, and a null third argument is replaced by a thought entry
        /// tagged _xxx_x_x_x_x_xx_x_x_x_.
        /// </summary>
        public void __x__xxx___x____x____(Guid _x_x_____xxx_x_____x__x, bool _____xxxxxx___x__x_xxxx = true, ___xxxx__xx_______xxxx_ __xx___x__x__xx_____xx__ = null)
        {
            // Returns without any work only when data is already held, the thought in
            // _xxx_____xx___x_xxx_xx__ has the requested id and the static check on that id with
            // true also passes.
            if (this._xxx__xx__x___xx______x_ != null && this._xxx_____xx___x_xxx_xx__ != null && ((_x_x__xx_x_x__xx_x_x_) this._xxx_____xx___x_xxx_xx__).Id == _x_x_____xxx_x_____x__x && __x__x___xxxxxxx____xxxx._x___x______xxx_x_x_xxx_(_x_x_____xxx_x_____x__x, true))
                return;
            __x_x_____xx__xxx__x_xx result = this._x_x___xxx_xx___x_x___xx(_x_x_____xxx_x_____x__x, this._x__x__xxxx__xx__xx____x.___xxx__xxx__x__xx_x__x_, false);
            // A failed load leaves the fields and the object in _x__x__xxxx__xx__xx____x
            // untouched.
            if (!result.___x_x_x_______x_x_x_x__())
                return;
            if (this._x__x__xxxx__xx__xx____x != null)
            {
                if (__xx___x__x__xx_____xx__ == null)
                    __xx___x__x__xx_____xx__ = new ___xxxx__xx_______xxxx_(_x_x_____xxx_x_____x__x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x, __x_x___x_xx_xx_x_xx_x._xxx_x_x_x_x_xx_x_x_x_);
                this._x__x__xxxx__xx__xx____x._x_x___xxx___xxxxx_x___x(__xx___x__x__xx_____xx__);
                this._x__x__xxxx__xx__xx____x._xx_xxxx_xxx_xxx_____x_(_x_x_____xxx_x_____x__x);
            }

            // Runs only when the flag __x_x_x__x_x__xxx_x___x_ and the static UseSupplementStrings
            // setting are both false.
            if (!this._xxx_x_____xxxx_x__xx_xx.__x_x_x__x_x__xxx_x___x_ && !__x_x___xxxx_xxxx__x___.UseSupplementStrings)
            {
                this.___x_xx___xxx___x_xx___x(_x_x_____xxx_x_____x__x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x);
            }

            // The new data is stored before the checks below read its thought and before
            // _x__x_xx_____xx_xxxx___ runs, so those steps see the newly loaded thought.
            this._xxx__xx__x___xx______x_ = result.Data;
            if (this._xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x != null && this._xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x.ForgottenDateTime.HasValue && !this.__x___x__xxxx__x____x_xx)
                this.___xx_x_xxx__x__x_xxxx(true);
            if (this._xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x != null && this._xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x.ACType == 1 && this.__xxxxx_x_xx_x_x______xx)
                this.___x__xxxxxxxx_xxxx_xxx(false);
            // The non-short-circuit & evaluates both operands; the call happens only when both are
            // true.
            if (this._xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x != null & _____xxxxxx___x__x_xxxx)
                this._xxx_x_x_____x__xxx_x_xx.___x____x__x_x_____xxx(((_x_x__xx_x_x__xx_x_x_) this._xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x).Id);
            // Two calls on the same object close the sequence begun before the load, the second
            // one with the loaded id.
            if (this._x__x__xxxx__xx__xx____x != null)
            {
                this._x__x__xxxx__xx__xx____x.____x___xx_x__xxxxx__x_();
                this._x__x__xxxx__xx__xx____x._xxxx__x___xx__x_x_x__xx(_x_x_____xxx_x_____x__x);
            }

            // Passing false means the stored path changes only when the resolved file differs from
            // the one already recorded.
            this._x__x_xx_____xx_xxxx___(false);
            this._____x__x______x_xx_x(new _xxxxxx_xxx_x_x__x__x__x(((_x_x__xx_x_x__xx_x_x_) this._xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x).Id, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_.__x));
        }

        /// <summary>
        /// Keeps the file path of the thought in _xxx_____xx___x_xxx_xx__ in _x__x_x__xx_x_xx_x__x_
        /// and passes the path being replaced to _x_xxx__xx__xxx__xxxx_x_. A true argument forces
        /// an update even when the resolved path equals the stored one.
        /// </summary>
        private void _x__x_xx_____xx_xxxx___(bool __x__xxx_xx__x_x_xx_x___)
        {
            string previousPath = (string) null;
            string path = this._xxx_____xx___x_xxx_xx__.__x__x___x__x_xx_x_x_x_;
            if (!string.IsNullOrEmpty(path))
            {
                // The value is resolved against the directory of the path the static helper
                // returns for the context field; Path.Combine returns the second part unchanged
                // when it is rooted.
                path = Path.Combine(Path.GetDirectoryName(__x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x__xxxxx__x__xx__x____(this._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx)), path);
                // A path whose file does not exist changes nothing. For example, with stored dir/a
                // and a new value b whose file exists, previousPath becomes dir/a and the stored
                // path becomes dir/b; the same value again with false does nothing.
                if (File.Exists(path) && (path != this._x__x_x__xx_x_xx_x__x_ || __x__xxx_xx__x_x_xx_x___))
                {
                    // With no stored path yet, the value returned by
                    // __xxxx_x__x_x___x__x____(false) is reported as the previous one.
                    previousPath = !string.IsNullOrEmpty(this._x__x_x__xx_x_xx_x__x_) ? this._x__x_x__xx_x_xx_x__x_ : this.__xxxx_x__x_x___x__x____(false);
                    this._x__x_x__xx_x_xx_x__x_ = path;
                    this._x__x__xxxx__xx__xx____x.___xxxxx__x_xx_x_xx__x_(false);
                }
            }
            else if (!string.IsNullOrEmpty(this._x__x_x__xx_x_xx_x__x_))
            {
                // An empty value clears a stored path and reports the cleared path as previous;
                // nothing is reported when neither value is set.
                previousPath = this._x__x_x__xx_x_xx_x__x_;
                this._x__x_x__xx_x_xx_x__x_ = "";
                this._x__x__xxxx__xx__xx____x.___xxxxx__x_xx_x_xx__x_(false);
            }

            // previousPath stays null whenever the stored path is unchanged, so
            // _x_xxx__xx__xxx__xxxx_x_ is called only after an actual change.
            if (previousPath == null)
                return;
            this._x__x__xxxx__xx__xx____x._x_xxx__xx__xxx__xxxx_x_(previousPath);
        }

        /// <summary>
        /// Records a new activation only when there is no current id or it differs from the
        /// argument; _xx_xxx_x_x_xx_x______ runs in every case.
        /// </summary>
        public void ___xx_xxx_x__x___x__xxxx(Guid _xx_xxx___xxxx_____xxxx)
        {
            Guid? currentId = this._x_x_xxxxx__x_x_x_xx___._x__xx_x__x_x_x_xxx__();
            Guid id = _xx_xxx___xxxx_____xxxx;
            // True when currentId has no value or holds a different id, false only when it equals
            // the argument.
            if ((!currentId.HasValue ? 1 : (currentId.HasValue ? (currentId.GetValueOrDefault() != id ? 1 : 0) : 0)) != 0)
            {
                // The task reads _xxx__xx__x___xx______x_ when it runs, not when it is queued, and
                // runs alongside the calls below; its lambda catches every exception and logs it,
                // so none reaches the caller.
                Task.Run((Action)(() =>
                {
                    try
                    {
                        _xxx_x__x_x_x_____xx__x thought = this._xxx__xx__x___xx______x_?._xx_xxx___xx__xx_x_xxx_x;
                        if (thought != null)
                            thought.ActivationDateTime = new DateTime?(DateTime.UtcNow);
                        // The second timestamp is taken after a 1500 ms pause, so it is at least
                        // that much later than the ActivationDateTime set above.
                        Thread.Sleep(1500);
                        this.__xxx_xxxxx_xxx____x_xxx(DateTime.UtcNow, _xx_xxx___xxxx_____xxxx);
                        if (this._xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x._____x__xxxxx__x____)
                            this.____xx_xxxx_x_x_x_____xx._x_x_xxx_xx__x___x_x_xxx(__x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_._x_x__x____xx_xx__xx_xxx, _xx_xxx___xxxx_____xxxx);
                    }
                    catch (Exception ex)
                    {
                        ___xxx____xx_x_xxx____._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_("" + ex?.ToString(), Array.Empty<object>()), 3448);
                    }
                }));
                // These calls run on the calling thread without waiting for the task.
                this._x_x_xxxxx__x_x_x_xx___._xx__xx__x_xxxxx_x____xx(_xx_xxx___xxxx_____xxxx);
                __x__x___xxxxxxx____xxxx._x_xx_xx_xx_x_xx_xxxx_x_._xx__xx__x_xxxxx_x____xx(_xx_xxx___xxxx_____xxxx);
                __x__x___xxxxxxx____xxxx.___xxx_x_xx___xx_x__x__x();
            }

            this._xx_xxx_x_x_xx_x______();
        }

        /// <summary>
        /// Sets a value from _x_xxx_x_x_xxx_xxx_x__ only on items whose NameForSearch matches
        /// another item's after ToLower, which follows the current culture. For names Alpha, alpha
        /// and Beta, the two Alpha items are updated if they hold _xxx_x__x_x_x_____xx__x values
        /// and Beta is left alone; items of other types in a matching group are also left alone.
        /// </summary>
        private void _x_xx__x_x_xx__xx___xxx(List<__xxxx_x__x__x__x__x_xx_> __x__x_x___x__xxx___xx_x)
        {
            foreach (IGrouping<string, __xxxx_x__x__x__x__x_xx_> group in ((IEnumerable<__xxxx_x__x__x__x__x_xx_>) __x__x_x___x__xxx___xx_x).GroupBy<__xxxx_x__x__x__x__x_xx_, string>(___x__x__x_____xx__xx__ => ___x__x__x_____xx__xx__.__x_xxx__xx__x_xx_xx___x.NameForSearch.ToLower()).Where<IGrouping<string, __xxxx_x__x__x__x__x_xx_>>(___x____xx_x____x__x_x_ => ___x____xx_x____x__x_x_.Count<__xxxx_x__x__x__x__x_xx_>() > 1))
            {
                foreach (__xxxx_x__x__x__x__x_xx_ item in group)
                {
                    if (item.__x_xxx__xx__x_xx_xx___x is _xxx_x__x_x_x_____xx__x)
                        item.__xx_____x_x__x____x = this._x_xxx_x_x_xxx_xxx_x__((_xxx_x__x_x_x_____xx__x) item.__x_xxx__xx__x_xx_xx___x);
                }
            }
        }
    }
}
