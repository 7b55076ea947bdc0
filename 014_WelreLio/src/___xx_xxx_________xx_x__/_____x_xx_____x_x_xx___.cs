/*
 * Partial-class methods that work on the brain held by a context: a batch call over a list of ids
 * with progress reporting, a private routine that rebuilds a record from an attachment and
 * optionally applies it, two methods that collect a parent record or link ids before delegating,
 * and two query overloads that run on a short-lived connection. Each public method first tests a
 * boolean on the brain and returns early with a value from a static generic factory when it is
 * false. The attachment routine wraps all its steps in one try block. Any exception there,
 * including the one it throws itself, is logged and becomes a result holding the exception
 * message. The follow-up calls after that block run only when no exception escaped.
 */
namespace WelreLio.___xx_xxx_________xx_x__
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
    using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
    using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
    using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// Returns the early factory value when the brain flag is false, and otherwise runs the
        /// per-id call for each id with the same context and flag. It returns a result built from
        /// an empty list whatever those calls do, and does not collect their return values.
        /// </summary>
        public __x_x____xxx_x______xxx _xxxx______xx_x___xx_xx(___xxxxx__xxx___x_x___xx context, List<Guid> ids, bool flag, Action<int> progress)
        {
            if (!context._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
            {
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>._xx_xx__x_x_x_xxx_x__xx_();
            }

            context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("i-.>v\r\u0003\0\u001B\rçÈäãÿÆÄÞß¯¼¼", "S%d_%¦u\u009B)¨é`"));
            context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._x___xx____x__xx__x___();
            foreach (Guid id in ids)
            {
                ___xx_xxxxx__x_xxxx_x__(context, id, flag);

                if (progress != null)
                {
                    // Progress is the id's first index times 100 divided by the count, so it runs
                    // from 0 up to (n-1)*100/n. With 4 ids it reports 0, 25, 50 and 75. A
                    // duplicated id reports the percentage of its first position each time it
                    // appears.
                    progress((int)((ids.IndexOf(id) * 100d) / ids.Count));
                }
            }

            return __x_x____xxx_x______xxx._x__x__xx__x_x_x_x_xxxx(new List<_x____x____x_xx_x___x_xx>());
        }

        /// <summary>
        /// Rebuilds a record from the attachment and, when apply is true, performs type-specific
        /// calls and registrations. It returns a result built from an empty list on success, or one
        /// carrying the exception message on failure.
        /// </summary>
        private __x_x____xxx_x______xxx _xx______x__xx__xxx__x(___xxxxx__xxx___x_x___xx context, _x____x____x_xx_x___x_xx attachment, bool apply, bool restoreFile)
        {
            // Guid.Empty marks that no reload is needed; only the first source-type branch sets a
            // real id.
            Guid thoughtToReload = Guid.Empty;
            // Runs before the try block, so an exception from this chained call is not caught here
            // and is not turned into a failure result.
            context.__xx____x___xx__xx_x___._x__x_xxxxx___xxxx_x__(new[] { attachment.Id })._x__xx___xx_x__xx_xx_x(attachment.SourceId, false);
            try
            {
                _x_xx_x_x____xxxxx___xx_ restored;
                // When apply is false and the static check on the brain and attachment returns
                // true, the routine logs a message built from the attachment's Location and
                // SourceId with code 1033. It then throws, which leads to the outer catch. That
                // catch logs again with code 1112 and returns the message as a failure.
                if (!apply && __x____xx_xx___xx__xx_.___x____xxxxx__xxxxxx_x(context._xx___xxx_x_x__xxx__x_x_, attachment))
                {
                    String message = String.Format(__x_xxxx___x_xxxxx_xx__x("7\u00169\0\u001FóÉìâôËÅ\u0092Ð³ç¨´°\u0090\u008FÑ\u0099nc.thWKRPR## {\u0007\u0011\u0019\u0004\nö¬¾ºÕÀÆÅ\u009D·£½¬\u008C\u0083Î\u009B\u0099rn`9HF^EY-dq\u0019+\u0012\u000C\u0017\u0013ïìþã¤\u0085×\u0083Çá\u009B\u00A0£¯\u0087\u008EÈÙz9r", "xYÓ¸Üd\u0016"), attachment.Location, attachment.SourceId);
                    ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(message), 1033);
                    throw new Exception(message);
                }

                if (attachment.SourceType == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x_xx_x____xxxxx__x__xx)
                {
                    context.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new[] { attachment.SourceId });
                    thoughtToReload = attachment.SourceId;
                }
                else if (attachment.SourceType == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___xxxx____xxx___xx_xx)
                {
                    context.__xx____x___xx__xx_x___._x___x__x_xxx__x_xx__(new[] { attachment.SourceId });
                }

                // The rebuilt record is stored before any apply work, so it exists even when apply
                // is false.
                restored = _x_xx_x_x____xxxxx___xx_._x___x_xx_x_x____xx__(attachment);
                try
                {
                    // If storing throws, the failure is ignored when a record of the rebuilt type
                    // is already found under attachment.Id. Otherwise the exception goes on to the
                    // outer catch.
                    context.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<_x_xx_x_x____xxxxx___xx_>(restored);
                }
                catch
                {
                    if (context.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_x_xx_x_x____xxxxx___xx_>(attachment.Id) == null)
                    {
                        throw;
                    }
                }

                if (apply)
                {
                    // The flags are tested in this order and only the first match runs. An
                    // attachment that is both wallpaper and icon takes only the wallpaper branch.
                    if (attachment.IsWallpaper)
                    {
                        context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "ÇQ\u0004\\¦Û§k\u008F1,\u0086¨\u0087:Þù÷"));
                        context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xxx__xxxxxxx__x_xx_x_();
                    }
                    else if (attachment.IsBrainIcon)
                    {
                        context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "\u001DUÒOÍ,mÊ\u009A"));
                    }
                    else if (attachment.IsIcon)
                    {
                        context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", ""));
                        context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(attachment.SourceId));
                    }
                    else if (attachment.Type == _x__xxxxx___x____x___xxx._x_____xxxxx___xx__x___x)
                    {
                        context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("¢\u0090bb:_GEUC[\u0017)#5\u0013\u001C", "^+\u0013["));
                    }
                    else
                    {
                        context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("\u008C\u008E\u0083\u0081Û®af}oEfZA] \"<=1\u0012", ""));
                        context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(attachment.SourceId));
                        context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._x___xx____x__xx__x___();
                    }

                    // These two registrations pass restored with Delete and attachment with
                    // Insert. The pair at the end of the apply block uses a different method with
                    // the operations swapped.
                    context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_x_xx_x_x____xxxxx___xx_>(restored, __xxx_____xxxx_xx_x___x.Delete);
                    context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_x____x____x_xx_x___x_xx>(attachment, __xxx_____xxxx_xx_x___x.Insert);
                    if (restoreFile)
                    {
                        // The file step runs only when restoreFile is true and the attachment Type
                        // is one of the ten listed values. For any other type it is skipped
                        // silently.
                        if (attachment.Type == _x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_ || attachment.Type == _x__xxxxx___x____x___xxx._x___x__xxxxx_____ || attachment.Type == _x__xxxxx___x____x___xxx._x__xx__x_xx__xxxx_x___x || attachment.Type == _x__xxxxx___x____x___xxx._xxxxxxxx_xxx_______xxx_ || attachment.Type == _x__xxxxx___x____x___xxx.__xx__x__xx_x___xx_x___x || attachment.Type == _x__xxxxx___x____x___xxx.__x__xx_xxxxxx___xx_x_ || attachment.Type == _x__xxxxx___x____x___xxx.__xxx_____xx__x__x___xx_ || attachment.Type == _x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x || attachment.Type == _x__xxxxx___x____x___xxx.__xx__xx__xx_x_xxxx_x___ || attachment.Type == _x__xxxxx___x____x___xxx._x_____xxxxx___xx__x___x)
                        {
                            if ((int)__x_x_x__xxxxxx____xxx_._x_x___x__xx__x_____xxx_ == 0)
                            {
                                // One new id is shared by the static call and the two
                                // registrations below, so all three refer to the same value.
                                Guid trashId = Guid.NewGuid();

                                try
                                {
                                    __x____xx_xx___xx__xx_.___x____xxx____x_xx_x___(context._xx___xxx_x_x__xxx__x_x_, attachment, trashId);
                                }
                                catch
                                {
                                    // If the static call fails, the rebuilt record is passed to
                                    // the same context method later applied to the attachment. The
                                    // exception is then rethrown, so the registrations below are
                                    // not made.
                                    context.__xxxx___x___xx_xxx_x___._x__xxxx_xx___x_xx__x__x<_x_xx_x_x____xxxxx___xx_>(restored);
                                    throw;
                                }

                                context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_x____x____x_xx_x___x_xx>(attachment, __xxx_____xxxx_xx_x___x.RestoreAttachmentFromTrash, trashId);
                                context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_x____x____x_xx_x___x_xx>(attachment, __xxx_____xxxx_xx_x___x.MoveAttachmentToTrash, trashId);
                            }
                            else
                            {
                                // When the static value is not 0, the attachment is passed alone
                                // in a one-element set instead of using a new id.
                                __x____xx_xx___xx__xx_._xxx____x__x_xx__x_xxxxx(context._xx___xxx_x_x__xxx__x_x_, new HashSet<_x____x____x_xx_x___x_xx>
                                {
                                    attachment
                                });
                            }
                        }
                    }

                    context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_x_xx_x_x____xxxxx___xx_>(restored, __xxx_____xxxx_xx_x___x.Insert);
                    context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_x____x____x_xx_x___x_xx>(attachment, __xxx_____xxxx_xx_x___x.Delete);
                }

                context.__xxxx___x___xx_xxx_x___._x__xxxx_xx___x_xx__x__x<_x____x____x_xx_x___x_xx>(attachment);

                // The helper result for the Deleted value and the attachment's Name are passed
                // along with a null last argument.
                _x_xxxxx_xx__xx_____x_xx(context, attachment,
                    _xxxx_x__xx_x_xx_____(attachment, _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Deleted), attachment.Name, null);
            }
            catch (Exception e)
            {
                // The exception is logged with code 1112. Returning here skips the reload and the
                // call below, even if thoughtToReload was already set.
                ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u00865q", "\u008Aî¸ËÖ\u009D"), e), 1112);
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new List<String>
                {
                    e.Message
                });
            }

            // Runs only when the first source-type branch ran and the try block finished without
            // an exception.
            if (!thoughtToReload.Equals(Guid.Empty))
            {
                _xx_xx_____xx__xxx___x__(context, thoughtToReload, true);
            }

            // This check does not depend on apply, so it also runs when apply was false.
            if (attachment.IsWallpaper || attachment.IsBrainIcon)
            {
                _x__x_xx__x___x________(context);
            }

            return __x_x____xxx_x______xxx._x__x__xx__x_x_x_x_xxxx(new List<_x____x____x_xx_x___x_xx>());
        }

        /// <summary>
        /// Finds the parent record under an id derived from a context field, creating and storing
        /// it when absent. The fetched thought, which may be null, is passed in a one-item list
        /// together with fixed options and null trailing arguments.
        /// </summary>
        public _xxxx___x____x_xx_x_x_ ___x__x_x____x__xx_xx_(___xxxxx__xxx___x_x___xx context, Guid thoughtId)
        {
            if (!context._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
            {
                return _____xx_xxxxxxx__x__xx<_xxxx___x____x_xx_x_x_>._xx_xx__x_x_x_xxx_x__xx_();
            }

            _xxx_x__x_x_x_____xx__x parent = context.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_xxx_x__x_x_x_____xx__x>(_xxx_x_xx_____xxx_xx_xxx._xx_______xx_xx_xxxxx_(context.___xxxx__xxx___xx_xx_x));
            if (parent == null)
            {
                parent = _xxx_x_xx_____xxx_xx_xxx.__xxxx__xxxxxxx___xxx__x(context.___xxxx__xxx___xx_xx_x);
                // Storing the new parent first means later lookups under the same derived id find
                // it instead of creating another.
                context.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<_xxx_x__x_x_x_____xx__x>(parent);
            }

            context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "\u0018õæê@(}Ë"));
            context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_.__x_____x_xxxxxxxx_x___x();
            context.__xx____x___xx__xx_x___._xx__x____xx___xxxx__xx();

            // The thought is fetched after the three context calls above, so it reflects any
            // changes they make.
            _xxx_x__x_x_x_____xx__x thought = context.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_xxx_x__x_x_x_____xx__x>(thoughtId);
            return _x_xxx_x____xx_x_xxx_x__(context, parent, new List<_xxx_x__x_x_x_____xx__x>
            {
                thought
            }, _x_xxx__xxxx__xx__x_x__x.___xxx______xxx____xx_x, false, null, null, null, null, null);
        }

        /// <summary>
        /// Passes the ids of all links under the derived parent id whose ThoughtIdB equals
        /// thoughtId. The list is empty when none match.
        /// </summary>
        public _x__x__xx__xxxx___xxx _xxx_x_xxxxxx_xxx___xxx_(___xxxxx__xxx___x_x___xx context, Guid thoughtId)
        {
            ____xxxxx_xxxx_____xxx brain = context._xx___xxx_x_x__xxx__x_x_;
            if (!brain._____x__xxxxx__x____)
            {
                return _____xx_xxxxxxx__x__xx<_x__x__xx__xxxx___xxx>._xx_xx__x_x_x_xxx_x__xx_();
            }

            // The ids are collected before the context calls below run, so those calls cannot
            // change which links are chosen.
            List<Guid> linkIds = context.__xxxx___x___xx_xxx_x___.___xxx_x_xxx__x_x__xxx__(_xxx_x_xx_____xxx_xx_xxx._xx_______xx_xx_xxxxx_(context.___xxxx__xxx___xx_xx_x)).Where(link => link.ThoughtIdB == thoughtId).ToList().Select(link => link.Id).ToList();
            context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "1É«\u0008DÂ\u0083n"));
            context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_.__x_____x_xxxxxxxx_x___x();
            context.__xx____x___xx__xx_x___._xx__x____xx___xxxx__xx();
            return _xx_x_x_x_x__xxx_x__xx_(context, linkIds);
        }

        /// <summary>
        /// Tests a different brain flag from the methods above. The connection is disposed by the
        /// using block when the query call returns.
        /// </summary>
        public ____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>> __x__x_xx_x_xx_xxx_x_x_x(____xxxxx_xxxx_____xxx brain, Guid id, int count, bool flag)
        {
            if (!brain._xx_xx__x_xxxx_xxx_xxxxx)
            {
                return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>>>._xx_xx__x_x_x_xxx_x__xx_();
            }

            using (_xxxx__xx___xxxx_x___xx_ connection = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(brain))
            {
                return ____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>>.__x_xx_x____xx_xx____xxx(connection.____x_xxx__xxxx____x_xx_(id, count, flag));
            }
        }

        /// <summary>
        /// Overload that queries by a time range and count rather than by id, with the same flag
        /// check and connection handling.
        /// </summary>
        public ____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>> __x__x_xx_x_xx_xxx_x_x_x(____xxxxx_xxxx_____xxx brain, DateTime from, DateTime to, int count)
        {
            if (!brain._xx_xx__x_xxxx_xxx_xxxxx)
            {
                return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>>>._xx_xx__x_x_x_xxx_x__xx_();
            }

            using (_xxxx__xx___xxxx_x___xx_ connection = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(brain))
            {
                return ____xx_x_x_xxxx___xxx<List<_xx__x_x_xxx___xx_xx_x__>>.__x_xx_x____xx_xx____xxx(connection.__x__x_x______xx___x__x(from, to, count));
            }
        }
    }
}
