/*
 * Removes an attachment and reports the outcome as a _x_xx______x_xx_xx_x_x__ result. An entity
 * built from the attachment is added, paired entries and an optional file step may be recorded,
 * the attachment is removed, and ____xxxxx_xxxx_xxxx_ is called; any exception in that work is
 * logged and returned as a failure carrying its message. The remaining methods first test a brain
 * flag and return the early __x_x__x_x____x_x_xxxxx result when it is false. Two of them collect
 * thoughts or link ids around the thought keyed by WebLinks._xxx__x_xxxx________x_x, make the same
 * three preparatory calls and hand off to another method of this class. Two overloads open a
 * disposable connection per call and wrap the query result with ______belretec_.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public partial class _x_xxxxxx______xx_x____x
    {
        /// <summary>
        /// On success the result comes from __x_x__x__xxxx__xxxxxx__ with an empty attachment list.
        /// On any caught exception it comes from
        /// ___xxx__xxx_x__xxx_x_xxx&lt;...&gt;.__xxx___xx_x_xx_xxx_x with a list holding only the
        /// exception message. The steps after the try run only on success, because the catch
        /// returns.
        /// </summary>
        private WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__ _xxx___xxx__x_xx__x__x(_x_xxx_xxxxxx__x_x_xxx context, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x attachment, bool recordUndo, bool trashFile)
        {
            // Stays Guid.Empty unless the source type is _x_xx___xxx____xx___; the check after the
            // try uses it to decide whether ___x_x_x___x_xxx_xxx_x is called for the source.
            Guid sourceThoughtId = Guid.Empty;
            // Runs before the try, so an exception here leaves the method instead of becoming a
            // failure result; it gets an array holding only the attachment id, then the source id
            // with false.
            context.__x_x__xxxxx____x____xx.___xx_xxx___xx_xxx_xx_(new Guid[]
            {
                attachment.Id
            })._xx___x_xx_______x__x_xx(attachment.SourceId, false);
            try
            {
                // Applies only when recordUndo is false: if the check on the brain and attachment
                // is true, the message is logged with code 1011 and thrown. The outer catch then
                // logs it again with 1090 and returns it as the failure message.
                if (!recordUndo && this.___xxxx_xxxxxx_x_x_x_xx_._____x_x_x___x_xx____x_(context.___x__x_xx__xxx______xxx, attachment))
                {
                    // Location and SourceId are the first and second format arguments.
                    string message = string.Format(___xxx__x___x__xx_x_x("vUxG^0\u00083#7\n\u0002S\u0013ò¨é÷ñ×Î\u0092Ø®£î´¨\u0097\u008B\u0092\u0090mb`a<FRXKK5my{\u0016\u0001\u0019\u0004^öäüïÍÌ\u008FØØ²®\u00A0ù\u0088\u0086\u009E\u0085\u0099j%2XTSOVT./?,eF\u0016D\u0006¢ÚÿâìÆÉ\u0089\u009Aºù²", ""), attachment.Location, attachment.SourceId);
                    ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(message, Array.Empty<object>()), 1011);
                    throw new Exception(message);
                }
                // Only these two source types lead to a call on __x_x__xxxxx____x____xx with an
                // array holding the source id; any other source type skips both calls and leaves
                // sourceThoughtId empty.
                if (attachment.SourceType == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____._x_xx___xxx____xx___)
                {
                    context.__x_x__xxxxx____x____xx._x_xx_xxx_xxxx_xx_xx__(new Guid[]
                    {
                        attachment.SourceId
                    });
                    sourceThoughtId = attachment.SourceId;
                }
                else if (attachment.SourceType == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx_______x_x___x_x_xxx)
                {
                    context.__x_x__xxxxx____x____xx.__xx__x____xxxx_xxx(new Guid[]
                    {
                        attachment.SourceId
                    });
                }
                // Built before anything is stored, so the same instance serves the add, the
                // removal after a failed trash call, and every recorded entry below.
                WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_ deletedAttachment = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_._xx_x__x_x__x_xxxxx__(attachment);
                try
                {
                    context.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_>(deletedAttachment);
                }
                catch
                {
                    // A failed add is swallowed only when a lookup by attachment.Id finds a
                    // _xxx_xxxxx_xx___x_xxxx_; when the lookup returns null, the original
                    // exception is rethrown into the outer catch.
                    if (context.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_>(attachment.Id) == null)
                    {
                        throw;
                    }
                }
                // Everything in this block depends on recordUndo, including the trashFile step.
                // With recordUndo false, no entries are recorded and trashFile has no effect.
                if (recordUndo)
                {
                    // Branches are tested in order, so an attachment flagged as both IsWallpaper
                    // and IsIcon takes only the wallpaper branch. Each branch calls
                    // __xx__x____x__xx_x__x_x_ with its own string and no arguments. The icon
                    // branch and the last branch also pass the SourceId converted by
                    // __xxx__x__xxx___xxxx__ to __x_x___x_xx_x_xx_xxx__x.
                    if (attachment.IsWallpaper)
                    {
                        context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", "ãkvÁ\u0001Å"), Array.Empty<string>());
                        context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._x_xx_xx____x_xxx_xx__xx();
                    }
                    else if (attachment.IsBrainIcon)
                    {
                        context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", "Z\\Ùü40\u0093`\u0019 3"), Array.Empty<string>());
                    }
                    else if (attachment.IsIcon)
                    {
                        context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", "îlôØ\u009DÎä[xa9"), Array.Empty<string>());
                        context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx.__x_x___x_xx_x_xx_xxx__x(WelreLio.___xx_x_x_x_x__xx____x__.___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_.__xxx__x__xxx___xxxx__(attachment.SourceId));
                    }
                    else if (attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____x_x__xxx_xx_xxxx)
                    {
                        // Type ____x_x__xxx_xx_xxxx gets only the string call here, without the
                        // SourceId call of the last branch.
                        context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("»\u009B\u0098k%V|LBZPn&:>*+", ""), Array.Empty<string>());
                    }
                    else
                    {
                        context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("\b\n\u000F\u001DWÒâãúêÆëÅÌÞ¥¥¹¾\u008C\u009D", ""), Array.Empty<string>());
                        context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx.__x_x___x_xx_x_xx_xxx__x(WelreLio.___xx_x_x_x_x__xx____x__.___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_.__xxx__x__xxx___xxxx__(attachment.SourceId));
                        context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xx_x_x_x_xx_x_x__xxxxx_();
                    }
                    // Records deletedAttachment tagged Delete and the attachment tagged Insert
                    // through _xxxxx__x_x___x___xx_xxx. The closing calls of this block record the
                    // opposite tags through __x_x______xx___x_x_.
                    context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_>(deletedAttachment, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Delete);
                    context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Insert);
                    if (trashFile)
                    {
                        // Ten types qualify for the file step; for any other type trashFile
                        // changes nothing.
                        if (attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___ || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____xx_xx___xxx____x_xx || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x_____xxxxx__x_x_xx__xx || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___xx_____xxx_xx__xxxx_ || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_x_xxxxx__xx__ || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_ || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._xxx_x_xxx_xxxx_xx_x_x_ || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_ || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.__xxxx__xxx_x_x__xxxxxxx || attachment.Type == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____x_x__xxx_xx_xxxx)
                        {
                            // When the field equals its type's default, a new trashId is created
                            // and passed to _xx______x_xxxxx__x. Otherwise ___x__xxxx___xx___xxxxx
                            // gets a one-element set, and no trash entries are recorded.
                            if (this.___xx__xx___x_xxx_xxx__.___x_x_xxx_xx__x___x_x_x == default)
                            {
                                Guid trashId = Guid.NewGuid();
                                try
                                {
                                    this.___xxxx_xxxxxx_x_x_x_xx_._xx______x_xxxxx__x(context.___x__x_xx__xxx______xxx, attachment, trashId);
                                }
                                catch
                                {
                                    // If the call fails, the entity given to the earlier add is
                                    // removed again before the rethrow, so the outer catch reports
                                    // the failure without that record left in place.
                                    context.__xx_xxx_____x_x____x_._xxxxx__xxxx___x__x__xxx<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_>(deletedAttachment);
                                    throw;
                                }
                                // The same trashId links both entries to the call above:
                                // RestoreAttachmentFromTrash goes through
                                // _xxxxx__x_x___x___xx_xxx, and MoveAttachmentToTrash goes through
                                // __x_x______xx___x_x_.
                                context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.RestoreAttachmentFromTrash, trashId);
                                context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.MoveAttachmentToTrash, trashId);
                            }
                            else
                            {
                                this.___xxxx_xxxxxx_x_x_x_xx_.___x__xxxx___xx___xxxxx(context.___x__x_xx__xxx______xxx, new HashSet<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>
                                {
                                    attachment
                                });
                            }
                        }
                    }
                    context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xxxxx_xx___x_xxxx_>(deletedAttachment, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Insert);
                    context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Delete);
                }
                // Runs whether or not recordUndo is set. The attachment itself is removed, and
                // then ____xxxxx_xxxx_xxxx_ gets the attachment cast to _x__x__xxxxxx_x__x_x, the
                // value from ________x_x__x_xx_xx_x_x for Deleted, the name and a null string.
                context.__xx_xxx_____x_x____x_._xxxxx__xxxx___x__x__xxx<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment);
                this.____xxxxx_xxxx_xxxx_(context, (WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)attachment, this.________x_x__x_xx_xx_x_x(attachment, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.Deleted), attachment.Name, (string)null);
            }
            catch (Exception ex)
            {
                // Catches every exception in the try, including the one thrown after a true check.
                // It logs it with code 1090 and returns its message, so the source refresh and the
                // calls below are skipped.
                ____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("\u0017C\u0007", ""), new object[]
                {
                    ex
                }), 1090);
                return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new List<string>
                {
                    ex.Message
                });
            }
            // Reached only on success, and only for _x_xx___xxx____xx___ sources; the recorded
            // source id is passed with true.
            if (!sourceThoughtId.Equals(Guid.Empty))
            {
                this.___x_x_x___x_xxx_xxx_x(context, sourceThoughtId, true);
            }
            // IsWallpaper or IsBrainIcon attachments also cause a __x_x__xxx__xxxx_xxxx_x_ call
            // with the context.
            if (attachment.IsWallpaper || attachment.IsBrainIcon)
            {
                this.__x_x__xxx__xxxx_xxxx_x_(context);
            }
            return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(new List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>());
        }

        /// <summary>
        /// Returns the early result, changing nothing, when the flag __x__xxx_______x_x__x is
        /// false. Otherwise it looks up the thought keyed by WebLinks._xxx__x_xxxx________x_x for
        /// the context. If that lookup returns null, it creates one with
        /// WebLinks.____x__xxx_xxx_xxxx__x_x and adds it, so the container exists before it is
        /// passed on.
        /// </summary>
        public WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._x__x_xx_____xxx_xxx____ ___xxx_x_x_x______xx__x(_x_xxx_xxxxxx__x_x_xxx context, Guid thoughtId)
        {
            if (!context.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
            {
                return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._x__x_xx_____xxx_xxx____>.__x_x__x_x____x_x_xxxxx();
            }
            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ containerThought = context.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(WebLinks._xxx__x_xxxx________x_x(context.______x_____xxxxxx____x_));
            if (containerThought == null)
            {
                containerThought = WebLinks.____x__xxx_xxx_xxxx__x_x(context.______x_____xxxxxx____x_);
                context.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(containerThought);
            }
            // These three calls run in this order, after the container is ensured and before the
            // target thought is looked up; the link-id method below makes the same three calls.
            context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", ":\u0010üÜÖ{"), Array.Empty<string>());
            context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xx_x___x_xxxxx_x_xxxx();
            context.__x_x__xxxxx____x____xx._xxxx_x_xx_xx_xxx_x_();
            // The lookup result goes into the list as returned, so a thoughtId that finds nothing
            // puts a null element in it.
            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = context.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(thoughtId);
            // Passes the container, the one-element list, the _x_xxxxxxxx_x___xx__x_x value and
            // false, with null for all four maps and for the name function.
            return this._xxx_xx__xxx_x____xxxx_(context, containerThought, new List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>
            {
                thought
            }, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x._x_xxxxxxxx_x___xx__x_x, false, (Dictionary<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___________x_x__x__xxx, List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>>)null, (Dictionary<Guid, List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x>>)null, (Dictionary<Guid, string>)null, (Dictionary<Guid, List<string>>)null, (Func<Guid, string>)null);
        }

        /// <summary>
        /// Unlike the method above, this one does not create the container thought; it only reads
        /// links through _xx__x_x_x____xx_xxx with the same WebLinks key.
        /// </summary>
        public WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xx_xx___x_x__xx____x __x_x_x__xxxx_x_____xxx_(_x_xxx_xxxxxx__x_x_xxx context, Guid thoughtId)
        {
            _x___x__xxxx___xx__x___x brain = context.___x__x_xx__xxx______xxx;
            if (!brain.__x__xxx_______x_x__x)
            {
                return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xx_xx___x_x__xx____x>.__x_x__x_x____x_x_xxxxx();
            }
            // Keeps ids of links whose ThoughtIdB equals thoughtId, so only that side of each link
            // is compared. Example: links L1 (B = thoughtId), L2 (B = another id) and L3 (B =
            // thoughtId) give [L1, L3]. An empty list is still passed on after the preparatory
            // calls.
            List<Guid> linkIds = (from matchingLink in (from link in context.__xx_xxx_____x_x____x_._xx__x_x_x____xx_xxx(WebLinks._xxx__x_xxxx________x_x(context.______x_____xxxxxx____x_))
                                                         where link.ThoughtIdB == thoughtId
                                                         select link).ToList<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___________x_x__x__xxx>()
                                  select matchingLink.Id).ToList<Guid>();
            context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("\u001E<=\u000FI;\u001B\u000CêäÅððÓÊÜÏ", " Òeò\u000C\u009F°tR"), Array.Empty<string>());
            context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xx_x___x_xxxxx_x_xxxx();
            context.__x_x__xxxxx____x____xx._xxxx_x_xx_xx_xxx_x_();
            // The collected ids, possibly none, go to ___xx__xxx___x_xxxx_x__ with the same
            // context.
            return this.___xx__xxx___x_xxxx_x__(context, linkIds);
        }

        /// <summary>
        /// Tests _xxxxxx_xx______xx_x_xx_, a different brain flag from the methods above. When it
        /// is false, the early result is returned without opening a connection.
        /// </summary>
        public WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx>> _x__xx__xxxxx__xxx_x_xxx(_x___x__xxxx___xx__x___x brain, Guid thoughtId, int maxCount, bool includeRelated)
        {
            if (!brain._xxxxxx_xx______xx_x_xx_)
            {
                return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx>>>.__x_x__x_x____x_x_xxxxx();
            }
            // Opens a connection from _xx__xx_____x__x____xx__ for this call only. The query runs
            // and its result is wrapped by ______belretec_ before the using block disposes the
            // connection.
            using (WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework._x_xx_x_xx_xx_xx__xx_x connection = this._xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(brain))
            {
                return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx>>.______belretec_(connection.___xxx_x_x____x__x_x_x_x(thoughtId, maxCount, includeRelated));
            }
        }

        /// <summary>
        /// Follows the same flow as the thought overload, but passes from, to and maxCount straight
        /// to the query; nothing here compares from with to.
        /// </summary>
        public WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx>> _x__xx__xxxxx__xxx_x_xxx(_x___x__xxxx___xx__x___x brain, DateTime from, DateTime to, int maxCount)
        {
            if (!brain._xxxxxx_xx______xx_x_xx_)
            {
                return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx>>>.__x_x__x_x____x_x_xxxxx();
            }
            using (WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework._x_xx_x_xx_xx_xx__xx_x connection = this._xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(brain))
            {
                return WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx>>.______belretec_(connection._x_x_x_xxxx__xxx_x__xx(from, to, maxCount));
            }
        }
    }
}
