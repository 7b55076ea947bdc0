/*
 * Removes one attachment from its source, optionally records undo steps and moves the stored
 * content to a trash location, and reports any failure as a result object rather than an
 * exception. Two public methods work on a thought that is looked up, or created, from an id
 * derived from the context: one links it to a target thought, the other removes its links whose
 * ThoughtIdB is a given thought. Both open an undo entry and then hand off to another helper. Two
 * overloads read a list of items through a connection opened on the session, by thought or by time
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public partial class ___xx_____xxx_x_xxxxx___
    {
        /// <summary>
        /// Order matters: the source is updated, the source-type work runs, a deleted-attachment
        /// record is inserted, undo steps are registered, the attachment record is deleted and a
        /// Deleted change is reported. Any exception inside the try is logged with code 1108 and
        /// becomes a failure result carrying ex.Message. The thought refresh and the follow-up for
        /// wallpaper or brain-icon attachments run only after success. A successful call returns a
        /// result built from an empty attachment list.
        /// </summary>
        private _x_x_xxxx___x__xxxx__xx.ClientThoughtResult ___x__x__x_____xx_xx___(_xx_xxxx___xx_x_xxxxxx_x context, ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment, bool recordUndo, bool moveBlobToTrash)
        {
            // Guid.Empty means no thought needs refreshing; only the first SourceType branch sets
            // a real id.
            Guid modifiedThoughtId = Guid.Empty;

            // This call sits outside the try, so an exception here reaches the caller instead of
            // becoming a failure result.
            context._xxx__x_x_x_x_xx__x_x__x.____xxx______x_xxx_x____(new[] { attachment.Id }).___xx___xxxx___x_x__xx_x(attachment.SourceId, false);

            try
            {
                ____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_ deletedAttachment;

                // When recordUndo is true this check is skipped entirely; only an unrecorded
                // removal can be refused here.
                if (!recordUndo && ____xx_xxxxx___x_x______.___xx_____x_x_____(context._________xxx_x__x_xx__xx, attachment))
                {
                    string message = string.Format(__x___xx____x___xx_xxx_x("A\\cN!9\u0013:\u0014\u000E\u0001\u001B\\êù±þþÊÞÑ\u009B£§´÷¿\u0091\u0098\u0092\u0099jduyj\u0005IKS2<<vpD\u001F\u001A\u0010ó§ýýóÖÆÕ\u0098Ñ£»±©Â\u0081\u0091\u0087\u008Ecc:;c]DV]-!64\u0015RO\rMù«ÁöÕÕÍÐ\u0086ã±à¥", ""), attachment.Location, attachment.SourceId);
                    ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(message), 1024);
                    // The throw is caught by the method's own catch, so the caller receives a
                    // failure result holding this message, and the message is logged a second time
                    // with code 1108.
                    throw new Exception(message);
                }

                if (attachment.SourceType == ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._x_xxx__xxxxxx_xxxx__x_x)
                {
                    context._xxx__x_x_x_x_xx__x_x__x._____x__x_xxxx_xxx____x_(new[] { attachment.SourceId });
                    modifiedThoughtId = attachment.SourceId;
                }
                else if (attachment.SourceType == ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._xxx___x__x_xxx_x____x_)
                {
                    context._xxx__x_x_x_x_xx__x_x__x.____xx____xxx_xx_x__x_x_(new[] { attachment.SourceId });
                }

                // The record is created before either branch below, so the undo steps and the
                // trash rollback can refer to the same instance.
                deletedAttachment = ____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_.__x_____xx___xx__xx_xxx_(attachment);

                try
                {
                    // An insert that fails is tolerated when a record with attachment.Id already
                    // exists. For example, a record left by an earlier attempt makes the lookup
                    // non-null, so the exception is swallowed and removal continues.
                    context.__x_xxx_x__x_xx___xx____.__x__x_xx_x_xxx____xx__<____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(deletedAttachment);
                }
                catch
                {
                    if (context.__x_xxx_x__x_xx___xx____.__xxx____x_x_x_x___x___x<____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(attachment.Id) == null)
                        throw;
                }

                // Exactly one undo label is chosen. The flags are tested in order: wallpaper,
                // brain icon, icon, then the specific Type, then the fallback. An attachment that
                // is both wallpaper and icon gets only the wallpaper label.
                if (recordUndo)
                {
                    if (attachment.IsWallpaper)
                    {
                        context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("\u009F¿¼°È¿\u0091\u0096l|tO~JADZ2,\"", "&V%)eÁ\u009CÂxP\u0084t\r@ôÛ\u0099è"));
                        context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx.__xxx__x_xx____xxx_x();
                    }
                    else if (attachment.IsBrainIcon)
                    {
                        context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("", "¥Xp<ëâ["));
                    }
                    else if (attachment.IsIcon)
                    {
                        context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("\u00020\u0001\u0003]9ííîäÔÇÄÜ", "}D\u008C\tMæ¡£"));
                        context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx._xx_x__xxxx__xx__x_x_xxx(__xx__x_x__x_xxx__xxxx_._x_x__xx_x__x_x__xx_x__x.___x_x_x____xx____xxxxx_(attachment.SourceId));
                    }
                    else if (attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._xxx_x_xxxxx__xxx_x)
                    {
                        context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("xZ_-g\u001422\0\u0018\u0016(äøàäé", ""));
                    }
                    else
                    {
                        context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("", "\u001FÆþ½öHãSè"));
                        context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx._xx_x__xxxx__xx__x_x_xxx(__xx__x_x__x_xxx__xxxx_._x_x__xx_x__x_x__xx_x__x.___x_x_x____xx____xxxxx_(attachment.SourceId));
                        context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx._xxxx___x_xx______x__x_x();
                    }

                    // These two calls register deletedAttachment with Delete and attachment with
                    // Insert. The pair at the end of this block registers the opposite operations
                    // on a different method.
                    context._x___x______xx_____x___.____x___xxxxxxx__x_x____<____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(deletedAttachment, ____xx_xxxxx__x__xx_._xxx_xxx_xxx_xx__xxxxx__.Delete);
                    context._x___x______xx_____x___.____x___xxxxxxx__x_x____<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(attachment, ____xx_xxxxx__x__xx_._xxx_xxx_xxx_xx__xxxxx__.Insert);

                    if (moveBlobToTrash)
                    {
                        // Content is moved only for the ten Type values listed here. Any other
                        // type keeps its content even when moveBlobToTrash is true.
                        if (attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._x_xx_xxx__xxxxxxx_xxx
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.___xx__xx__x___xx__x
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__xx__xx_x_x_x__x____xx
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._x_xx__x_xxxxxxx___x_
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._x_x___x_xxxx____x_xx_
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___xx____x__xx__xx__
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.____x_x_xxxxx_xx__x__xx
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._xx_xx_xxxxx__x_x_xx__xx
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._xxx___xx_x_x___xxx_x_
                            || attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._xxx_x_xxxxx__xxx_x)
                        {
                            // The default value of this static field takes the trash-key path. The
                            // other two branches make the same call on a one-element set.
                            if (__xx_xx__x_x_xx__xx___xx._xx_x_x____x__x_xxx_xx_ == default(____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_))
                            {
                                // One new key is shared by the move and by both registered steps,
                                // so restoring and re-trashing refer to the same trash entry.
                                Guid trashKey = Guid.NewGuid();

                                try
                                {
                                    ____xx_xxxxx___x_x______._x__xxxx_xx_____x_x_____(context._________xxx_x__x_xx__xx, attachment, trashKey);
                                }
                                catch
                                {
                                    // If the move fails, the deleted-attachment record inserted
                                    // above is removed before rethrowing, so no stale record
                                    // survives the failure.
                                    context.__x_xxx_x__x_xx___xx____._____x__xxx__x____x____x<____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(deletedAttachment);
                                    throw;
                                }

                                context._x___x______xx_____x___.____x___xxxxxxx__x_x____<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(attachment, ____xx_xxxxx__x__xx_._xxx_xxx_xxx_xx__xxxxx__.RestoreAttachmentFromTrash, trashKey);
                                context._x___x______xx_____x___._xxxxx__x_x_x_xxxxxx_<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(attachment, ____xx_xxxxx__x__xx_._xxx_xxx_xxx_xx__xxxxx__.MoveAttachmentToTrash, trashKey);
                            }
                            else if (__xx_xx__x_x_xx__xx___xx._xx_x_x____x__x_xxx_xx_ == ____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_.VulcanClient)
                            {
                                ____xx_xxxxx___x_x______.__x__x_x_x__x__x__x___x_(context._________xxx_x__x_xx__xx, new HashSet<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> { attachment });
                            }
                            else
                            {
                                ____xx_xxxxx___x_x______.__x__x_x_x__x__x__x___x_(context._________xxx_x__x_xx__xx, new HashSet<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> { attachment });
                            }
                        }
                    }

                    context._x___x______xx_____x___._xxxxx__x_x_x_xxxxxx_<____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(deletedAttachment, ____xx_xxxxx__x__xx_._xxx_xxx_xxx_xx__xxxxx__.Insert);
                    context._x___x______xx_____x___._xxxxx__x_x_x_xxxxxx_<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(attachment, ____xx_xxxxx__x__xx_._xxx_xxx_xxx_xx__xxxxx__.Delete);
                }

                // The attachment record is deleted only after every earlier step succeeds. A
                // failure before this point leaves it in place.
                context.__x_xxx_x__x_xx___xx____._____x__xxx__x____x____x<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(attachment);

                // The change is reported with the attachment's current Name and a null final
                // argument.
                _x_xxx____xx____xxxx_x_x(context, attachment, _x__xx_______x_x_xx_x_x(attachment, ____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__.___xx_x___xx__xx_xx__x__.Deleted), attachment.Name, null);
            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("r j", "\u0016 YyYv°5Y{"), ex), 1108);
                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>.__x_xxx_x_______x_x_x_xx(new List<string> { ex.Message });
            }

            // This is reached only on success, because the catch returns early.
            if (!modifiedThoughtId.Equals(Guid.Empty))
                ___x___x_xxx_x___x___xx(context, modifiedThoughtId, true);

            // Both flags lead to the same follow-up call on the context.
            if (attachment.IsWallpaper || attachment.IsBrainIcon)
                _x__xxx_x_x_x_x___xx___x(context);

            return _x_x_xxxx___x__xxxx__xx.ClientThoughtResult.FromAttachments(new List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>());
        }

        /// <summary>
        /// When the session flag is false, the method returns the helper's result without touching
        /// anything. Otherwise it reuses or creates the thought keyed from the context and opens an
        /// undo entry. It then passes that thought and a one-element list holding the target to the
        /// helper, with a fixed kind value, false and five nulls.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx._x_xxx_x__x____x___xxx _xxxx_x_xx__x__x__xx__x(_xx_xxxx___xx_x_xxxxxx_x context, Guid targetThoughtId)
        {
            if (!context._________xxx_x__x_xx__xx.___x_x___xx__xx__xxxx_)
                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_x_x_xxxx___x__xxxx__xx._x_xxx_x__x____x___xxx>._x___xxxxxx_xxx_xxxxx__x();

            var iconThought = context.__x_xxx_x__x_xx___xx____.__xxx____x_x_x_x___x___x<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(__xxxx_xx______xx___x_x.____x_x_x__x_x__xx___xx(context._x_xx_xx__x__x_x_x));

            // The missing thought is created and inserted before the undo entry opens, so its
            // creation is not bracketed by that entry.
            if (iconThought == null)
            {
                iconThought = __xxxx_xx______xx___x_x._xx___x__xxxxxx__xxx___x(context._x_xx_xx__x__x_x_x);
                context.__x_xxx_x__x_xx___xx____.__x__x_xx_x_xxx____xx__<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(iconThought);
            }

            context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("j();u2\0\u001E#\u0016êùôòÕ", "M«\u008C¹ÀºT\u008Fì\u009B»{æ»3¸|\u00AD"));
            context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx._x___x_x_____x____x_x__x();
            context._xxx__x_x_x_x_xx__x_x__x.__x_x_xx_xxx__x_x__x__();

            // The lookup result is not checked. If no thought has targetThoughtId, a null is
            // placed in the list handed to the helper.
            var targetThought = context.__x_xxx_x__x_xx___xx____.__xxx____x_x_x_x___x___x<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(targetThoughtId);

            return _xx_x_x_x__x__xxx_xx__x_(context, iconThought, new List<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x> { targetThought }, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx.__x_x__x____x__xx__xx_x_, false, null, null, null, null, null);
        }

        /// <summary>
        /// Collects the ids of links from the context-keyed thought whose ThoughtIdB equals
        /// thoughtId and passes them to the helper. An empty list still opens the undo entry and
        /// calls the helper.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientOperationResult _x__x__xx___xxx______x_(_xx_xxxx___xx_x_xxxxxx_x context, Guid thoughtId)
        {
            _x_xxx_xxx_x_xx__xx____ session = context._________xxx_x__x_xx__xx;
            if (!session.___x_x___xx__xx__xxxx_)
                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_x_x_xxxx___x__xxxx__xx.ClientOperationResult>._x___xxxxxx_xxx_xxxxx__x();

            // The first ToList fixes the matching links before the ids are projected. Only
            // ThoughtIdB is compared, so a link whose ThoughtIdA is thoughtId is not collected.
            List<Guid> linkIds = context.__x_xxx_x__x_xx___xx____._x_xxxx__xx_xx_xxxx__x(__xxxx_xx______xx___x_x.____x_x_x__x_x__xx___xx(context._x_xx_xx__x__x_x_x))
                .Where(link => link.ThoughtIdB == thoughtId)
                .ToList()
                .Select(link => link.Id)
                .ToList();

            // The undo entry opens and the other context call runs before the helper receives the
            // ids, in the same order as in the linking method.
            context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("\u0013#04L<\u001E\u0007\u0017ëØûõÔÏÇÂ", "'â\u0095¦\u0081,ïa"));
            context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx._x___x_x_____x____x_x__x();
            context._xxx__x_x_x_x_xx__x_x__x.__x_x_xx_xxx__x_x__x__();

            return __x___x___x_xxx_x__x(context, linkIds);
        }

        /// <summary>
        /// Checks a different session flag from the two methods above. The result is built inside
        /// the using block, so the list is produced before the connection is disposed, and disposal
        /// still happens if the query throws.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<List<____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>> ______xxx_xx__x_xx_xx__x(_x_xxx_xxx_x_xx__xx____ session, Guid thoughtId, int maxCount, bool includeAll)
        {
            if (!session.___x_xx_xxxxx_xxxx_xx___)
                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_x_x_xxxx___x__xxxx__xx.ClientValueResult<List<____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>>>._x___xxxxxx_xxx_xxxxx__x();

            using (var connection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(session))
            {
                return _x_x_xxxx___x__xxxx__xx.ClientValueResult<List<____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>>.Success(connection._xxx_x_x__xx_xx__x__xx_(thoughtId, maxCount, includeAll));
            }
        }

        /// <summary>
        /// Same pattern as the overload above, but it filters by the from and to times instead of a
        /// thought. The maxCount and range values are passed through unchecked.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<List<____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>> ______xxx_xx__x_xx_xx__x(_x_xxx_xxx_x_xx__xx____ session, DateTime from, DateTime to, int maxCount)
        {
            if (!session.___x_xx_xxxxx_xxxx_xx___)
                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_x_x_xxxx___x__xxxx__xx.ClientValueResult<List<____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>>>._x___xxxxxx_xxx_xxxxx__x();

            using (var connection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(session))
            {
                return _x_x_xxxx___x__xxxx__xx.ClientValueResult<List<____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>>.Success(connection._x_x__x_xx_xxxxx__x_xx_(from, to, maxCount));
            }
        }
    }
}
