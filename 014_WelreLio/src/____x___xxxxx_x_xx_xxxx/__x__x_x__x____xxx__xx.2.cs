/*
 * Changes one thought's kind between Normal, Type and Tag, and updates the links, children, label
 * and tag data that depend on that kind. The method first loads the thought and a family snapshot
 * (parents, children, siblings and the links between them). That snapshot is the only source for
 * link lookups during the change, and those lookups go through _xx_x___xxx__xx_x_x__xx, keyed by
 * the from and to ids. Each item that gets edited goes through the same sequence: a key call, the
 * Update call, the mutation, a save, a history record, the closing Update call and a final call on
 * the item's id. Errors inside the change are logged and turned into a failure result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    public partial class __x__x_x__x____xxx__xx
    {
        /// <summary>
        /// Returns a success result wrapping the updated thought, or a failure result. Asking for
        /// the kind the thought already has returns success at once, with nothing written.
        /// </summary>
        public _xxxx_x_x_xxxxx______xx_ __xxxxxx_xxx__x__xx__x_(__x__xxxxxxxxx_xxx____x _xxx_____x_xxx_____xxxx_, Guid _xx_____x_xxxx_xx__x____, _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x _x_xxxx_xxxx____x_xx_xxx)
        {
            // When this flag on the context is false, the method stops before loading anything and
            // returns a failure with no messages.
            if (!_xxx_____x_xxx_____xxxx_._____x_x_xx___xx______x._xxxx_xx_x_x__x_x_x__x_)
            {
                return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_xxxx_x_x_xxxxx______xx_>.___x__x_x_xxxxx_xxxx__xx();
            }

            var thought = _xxx_____x_xxx_____xxxx_._x____x_xxx_xxxx__x_x._xx___x_x_x_xxx___xxx__x<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(_xx_____x_xxxx_xx__x____);
            // Same kind means there is nothing to migrate, so the loaded thought is returned
            // unchanged.
            if (thought.Kind == _x_xxxx_xxxx____x_xx_xxx)
            {
                return _xxxx_x_x_xxxxx______xx_._xx______x____xx_xx__(thought);
            }
            // The kind is captured before any edit because every branch below compares the old and
            // new kinds, and thought.Kind is only overwritten near the end.
            var oldKind = thought.Kind;
            // Loads the family once. Parents, children, siblings and the link list used for every
            // lookup below all come from this snapshot, so links created or removed during the
            // change are not reflected in it.
            var family = ___x__x____xx_x_x_xx____(_xxx_____x_xxx_____xxxx_._____x_x_xx___xx______x, _xx_____x_xxxx_xx__x____, false, true, false, false);
            if (!family._x__xxxx___x_xxx__xxx__())
            {
                return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_xxxx_x_x_xxxxx______xx_>.__xxxx__xx___x__x__x_x_x(new[] { __xxxx__xxx__x_xx____xx_("ÑÿÌÀÖÞá¼\u00A0öº\u0081\u009FÒ\u008DigzquP\u000BUK!7&", "") });
            }

            // Holds only this thought's id. It is passed to ____x_____xxxx_x______x when the
            // thought becomes a Tag.
            var thoughtIds = new List<Guid> { _xx_____x_xxxx_xx__x____ };

            family.Data.___x___x_xxx_x__x____x.Select(item => item.Id).ToList();
            family.Data._x___x_xxx__x____xx_x_x.Select(item => item.Id).ToList();
            family.Data._x___xxx___x__xxxx___xx_.Select(item => item.Id).ToList();
            _xxx_____x_xxx_____xxxx_.________x_x_x__x__xxx_x(__xxxx__xxx__x_xx____xx_("", "ê\r\\º"), Array.Empty<string>());
            // These calls run before the try block, so they happen even if the migration later
            // fails. The Type pair runs when Type is the old or the new kind, and the Tag pair
            // below follows the same rule.
            if (oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type || _x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type)
            {
                _xxx_____x_xxx_____xxxx_._xxx_x__xxx__xxxx_xx____._xx_xxxxxxxx__x_xxx_____();
                _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx___x______x___x___();
            }
            if (oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag || _x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag)
            {
                _xxx_____x_xxx_____xxxx_._xxx_x__xxx__xxxx_xx____._xx__xx_xxx_x_x_x_x_x();
                _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.___x_x_x_____xxx_xxx___x();
            }

            try
            {
                // Covers only the direct Normal-to-Type and Type-to-Normal moves. Because of this
                // guard, relationType below is always one of the two enum values, and the throw
                // branch is not reached.
                if (oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Normal && _x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type
                    || oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type && _x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Normal)
                {
                    if (thought.TypeId.HasValue)
                    {
                        var relationType = _x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type ? _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x.____x_x___xx_xxxx__x_x__ :
                            _x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Normal ? _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x._____xx__xx__x_x_xx__x : throw new Exception(__xxxx__xxx__x_xx____xx_(":\u0012ãâñøÌ\u0087ËÇÎ¬¸", "Ñ\u0010NFd£\tCF"));

                        // Finds the link from the thought's current type to the thought. If the
                        // snapshot has no such link, .Value throws and the catch block logs it and
                        // returns failure.
                        var typeLinkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, thought.TypeId.Value, _xx_____x_xxxx_xx__x____);
                        _xx__xxx______x_x___x__(_xxx_____x_xxx_____xxxx_, typeLinkId.Value,
                            relationType);
                    }
                }

                // A thought that stops being a Type must release every child that used it as a
                // type.
                if (oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type)
                {
                    __xx_xxx__xx___x_xx____x(_xxx_____x_xxx_____xxxx_, thought.Id, null);

                    // Reloads the children by id instead of using the snapshot objects, so each
                    // edit starts from the stored record.
                    foreach (var typedThought in _xxx_____x_xxx_____xxxx_._x____x_xxx_xxxx__x_x.____xxx_xx_xx_x_x_x_xx_<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(family.Data.___x___x_xxx_x__x____x.Select(item => item.Id)))
                    {
                        _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(_x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.__x___xxxxx__xxxx__xx__x(typedThought.Id));

                        _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(typedThought,
                            _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);

                        // Clears the type before the save. The history entry then records the old
                        // type name (this thought's name) and null as the new one.
                        typedThought.TypeId = null; // Removing the relationship type

                        _xxx_____x_xxx_____xxxx_._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(typedThought, true, false, false);

                        ____x_____xx_x_x_x__x_xx(_xxx_____x_xxx_____xxxx_, typedThought, _xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.SetType,
                            thought._x_x___xx__x_xxxxx_x_x_, null);

                        _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(typedThought,
                            _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);

                        _xxx_____x_xxx_____xxxx_._xxx_x__xxx__xxxx_xx____._xx___x_____xx___xxxx(new[] { typedThought.Id });
                    }
                }

                // A thought becoming a Type takes over as the type of all its children. Children
                // that already had another type lose that type link first.
                if (_x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type)
                {
                    foreach (var childItem in family.Data.___x___x_xxx_x__x____x)
                    {
                        var child = childItem;
                        string oldTypeName = null;

                        // A child whose TypeId already equals this thought keeps its link, and its
                        // oldTypeName stays null in the history entry.
                        if (child.TypeId.HasValue && child.TypeId.Value != _xx_____x_xxxx_xx__x____)
                        {
                            var typeLink = _xxx_____x_xxx_____xxxx_._x____x_xxx_xxxx__x_x._x_x___x_xx__xx___xxx_xx(child.TypeId.Value, child.Id);

                            ____xx___x_x_x_xx_xx___(_xxx_____x_xxx_____xxxx_, new List<Guid> { typeLink.Id });

                            // The old type's name is read from a fresh family lookup so it can be
                            // written into the SetType history entry.
                            oldTypeName = __x___xx___x_x_____x__x_(_xxx_____x_xxx_____xxxx_._____x_x_xx___xx______x, child.TypeId.Value).
                                Thought._x_x___xx__x_xxxxx_x_x_;

                            // Reloads the child after its type link is removed, so the edits below
                            // act on the stored record rather than the snapshot copy.
                            child = _xxx_____x_xxx_____xxxx_._x____x_xxx_xxxx__x_x._xx___x_x_x_xxx___xxx__x<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(child.Id);
                        }

                        // Every child is expected to have a link from this thought in the
                        // snapshot. A missing link makes .Value throw, which ends in the catch
                        // block.
                        var linkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, _xx_____x_xxxx_xx__x____, child.Id).Value;

                        // Tag children take a different call on their link and keep their TypeId.
                        // Only non-Tag children have their relation type changed and TypeId set.
                        if (child.Kind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag)
                        {
                            __xxxx_xx_xxx___x__xx__x(_xxx_____x_xxx_____xxxx_, linkId, _xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.___x___x___x__x__xx__xx);
                        }
                        else
                        {
                            // The relation type depends on the child's kind: one value for Normal
                            // children, another for everything else.
                            _xx__xxx______x_x___x__(_xxx_____x_xxx_____xxxx_, linkId, child.Kind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Normal ? _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x.______xxx__x_xxx_xx____ : _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x.__xxx______x____x_xxxx);

                            _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(_x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.__x___xxxxx__xxxx__xx__x(child.Id));

                            _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(child,
                            _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);

                            // Points the child at this thought as its type. The save and the
                            // history record must follow so the stored child and its history
                            // match.
                            child.TypeId = _xx_____x_xxxx_xx__x____;

                            _xxx_____x_xxx_____xxxx_._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(child,
                            true, false, false);

                            ____x_____xx_x_x_x__x_xx(_xxx_____x_xxx_____xxxx_, child, _xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.SetType,
                                oldTypeName, thought._x_x___xx__x_xxxxx_x_x_);

                            _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(child,
                                _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                        }

                        _xxx_____x_xxx_____xxxx_._xxx_x__xxx__xxxx_xx____._xx___x_____xx___xxxx(new[] { child.Id });
                    }
                }

                if (_x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag)
                {
                    // Only called when the thought still has a type, and it receives just this
                    // thought's id.
                    if (thought.TypeId.HasValue)
                    {
                        ____x_____xxxx_x______x(_xxx_____x_xxx_____xxxx_, thoughtIds);
                    }

                    // Relation types for child links depend on whether each child is itself a Tag.
                    foreach (var child in family.Data.___x___x_xxx_x__x____x)
                    {
                        var linkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, _xx_____x_xxxx_xx__x____, child.Id);
                        _xx__xxx______x_x___x__(_xxx_____x_xxx_____xxxx_, linkId.Value, child.Kind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag ?
                            _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x.___x_x___x__x__x_x__x : _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x.___x__x__x_x_xxxx__x_);
                    }

                    // Every parent-to-thought link gets the same relation type while the thought
                    // is a Tag.
                    foreach (var parent in family.Data.___x_xx___x_xxxx__x_x_)
                    {
                        var linkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, parent.Id, _xx_____x_xxxx_xx__x____);
                        _xx__xxx______x_x___x__(_xxx_____x_xxx_____xxxx_, linkId.Value, _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x._x_x___x__xx___xxxxxx___);
                    }
                }

                // When the thought becomes Normal, all its child links get the same relation type
                // value that is used for non-Normal children when a thought becomes a Type.
                if (_x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Normal)
                {
                    foreach (var child in family.Data.___x___x_xxx_x__x____x)
                    {
                        var linkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, _xx_____x_xxxx_xx__x____, child.Id);
                        _xx__xxx______x_x___x__(_xxx_____x_xxx_____xxxx_, linkId.Value, _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x.__xxx______x____x_xxxx);
                    }
                }

                // Leaving Tag resets every parent link to the relation type that Normal children
                // get from a Type parent.
                if (oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag)
                {
                    foreach (var parent in family.Data.___x_xx___x_xxxx__x_x_)
                    {
                        var linkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, parent.Id, _xx_____x_xxxx_xx__x____);
                        _xx__xxx______x_x___x__(_xxx_____x_xxx_____xxxx_, linkId.Value, _xxx____x_xx_xx___x__xxx._xxx_xx_xx_x_x___xx_x_x.______xxx__x_xxx_xx____);
                    }
                }

                // The thought itself now goes through the same sequence used for children: key
                // call, Update call, mutation, save, history record, closing Update call and the
                // id call.
                _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(_x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.__x___xxxxx__xxxx__xx__x(_xx_____x_xxxx_xx__x____));

                _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(thought, _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);

                thought.Kind = _x_xxxx_xxxx____x_xx_xxx;

                // Keeps the label in step with Type status. For example, a thought named "Animal"
                // with no label gets the label "Animal" when it becomes a Type. If it later leaves
                // Type while its label is still "Animal", the label is cleared. A label that
                // differs from the name is left alone in both directions.
                if (_x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type && String.IsNullOrEmpty(thought.Label))
                {
                    thought.Label = thought._x_x___xx__x_xxxxx_x_x_;
                }
                else if (oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type && thought._x_x___xx__x_xxxxx_x_x_ == thought.Label)
                {
                    thought.Label = null;
                }

                // Tag data is recomputed both when the thought becomes a Tag and when it stops
                // being one.
                if (_x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag || oldKind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag)
                {
                    var tagResult = _xx_xx_x_x__x___xx_____x(_xxx_____x_xxx_____xxxx_, thought);

                    if (tagResult._x__xxxx___x_xxx__xxx__())
                    {
                        thought.___xxx____x__x_x__x__x_x = tagResult.Item;
                    }
                    else
                    {
                        // If computing the tag data fails, only the first error is logged and the
                        // old value stays in place. The method still continues and can return
                        // success.
                        _xx__x___xx_xxx_xx____x_.___xxxxx_xxxxxxxx___x_x_(__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("", "¢'\u009EkfEÖ") + (tagResult.Errors.FirstOrDefault() ?? ""), Array.Empty<object>()));
                    }
                }

                // Saves with the same flag pattern (true, false, false) used for the children
                // above.
                _xxx_____x_xxx_____xxxx_._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(thought, true, false, false);

                // Records the kind change with the old and new enum names as text, for example
                // "Normal" to "Type".
                ____x_____xx_x_x_x__x_xx(_xxx_____x_xxx_____xxxx_, thought, _xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedKind,
                    oldKind.ToString(), _x_xxxx_xxxx____x_xx_xxx.ToString());

                _xxx_____x_xxx_____xxxx_.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(thought, _xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);

                _xxx_____x_xxx_____xxxx_._xxx_x__xxx__xxxx_xx____._xx___x_____xx___xxxx(new[] { _xx_____x_xxxx_xx__x____ });

                // The extra check below only runs for Type and Tag targets. When it passes, the
                // method logs the name and kind and then processes the matching links.
                if (_x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type
                    || _x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Tag)
                {
                    if (_xxx_x___xxxx_xxx_xx_xx(_xxx_____x_xxx_____xxxx_._____x_x_xx___xx______x, thought))
                    {
                        _xx__x___xx_xxx_xx____x_._xx__x__x__xx_xx_xxxx_(__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                            __xxxx__xxx__x_xx____xx_("", "") + thought._x_x___xx__x_xxxxx_x_x_ + __xxxx__xxx__x_xx____xx_("Ñ\u008Co'", "\r`s\u0011\u00198X") + string.Format("{0}", _x_xxxx_xxxx____x_xx_xxx)
                            + __xxxx__xxx__x_xx____xx_("º»òÈÂÒÐ±¿óµ\u0087È\u009B\u008F\u008D`,", "ôñ_Nð\u008AÅbÖ") + string.Format("{0}", _x_xxxx_xxxx____x_xx_xxx) + __xxxx__xxx__x_xx____xx_("", "ÑcË\u00A0e \u0089\u001F[\u001Bu"),
                            Array.Empty<object>()));

                        if (_x_xxxx_xxxx____x_xx_xxx == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type)
                        {
                            // For a new Type, only siblings that are themselves Types are
                            // processed. Each is passed with its link to this thought, both ids
                            // and the same enum value that Tag children received earlier.
                            foreach (var sibling in family.Data._x___x_xxx__x____xx_x_x.Where(item => item.Kind == _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type))
                            {
                                var linkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, sibling.Id, _xx_____x_xxxx_xx__x____);
                                ____xxxx_x_xx___x__xxxx_(_xxx_____x_xxx_____xxxx_, linkId.Value, sibling.Id, _xx_____x_xxxx_xx__x____,
                                    _xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.___x___x___x__x__xx__xx);
                            }
                        }
                        else
                        {
                            // For a new Tag, the same call is made on every parent link instead of
                            // on sibling links.
                            foreach (var parent in family.Data.___x_xx___x_xxxx__x_x_)
                            {
                                var linkId = _xx_x___xxx__xx_x_x__xx(family.Data._xxx____xxxx_______x, parent.Id, _xx_____x_xxxx_xx__x____);
                                ____xxxx_x_xx___x__xxxx_(_xxx_____x_xxx_____xxxx_, linkId.Value, parent.Id, _xx_____x_xxxx_xx__x____,
                                _xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.___x___x___x__x__xx__xx);
                            }
                        }
                    }
                }

                // Success returns the in-memory thought after all changes. Its Kind, label and tag
                // data are already updated.
                return _xxxx_x_x_xxxxx______xx_._xx______x____xx_xx__(thought);
            }
            catch (Exception exception)
            {
                // Any exception from the migration, including a missing link id, is logged with
                // the exception as its argument.
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("8z,", "\u0097íêÒÒ1"),
                                new object[] { exception }));

                // With a debugger attached the exception is rethrown rather than returned as a
                // failure. Writes made before the exception are not reversed here in either case.
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }

            // Reached only after a caught exception without a debugger. The failure result then
            // carries a null message list rather than an empty one.
            return _x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<_xxxx_x_x_xxxxx______xx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
        }
    }
}
