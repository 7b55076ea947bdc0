/*
 * Maps generic attachment change kinds to type-specific ones, and updates attachments and thought
 * settings held by a brain object. Each update method follows the same path: look up the entity,
 * return early on failure or when nothing changes, change it in memory, save it through the
 * brain's store, then pass its id to a notification member of the brain. Exceptions in the update
 * step are logged with a numeric tag. They are rethrown only when a debugger is attached, and
 * otherwise become error results. The settings-applying method also runs hooks before and after
 * its save when the brain's hook member is present.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// Refines a created, changed-content or deleted change type into the variant that matches
        /// the attachment's type. Five attachment types each have their own variant. For any other
        /// type, the attachment's flag selects the note variant, and otherwise the generic value is
        /// returned unchanged. For example, a Deleted change on an attachment of the type listed
        /// first returns DeletedIcon. Any other change type throws.
        /// </summary>
        __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx ______xx____xx____xx___(__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx changeType)
            {
                // The switch is checked before the flag, so a matched type wins even when the flag
                // is also set.
                if (changeType == __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedContent)
                {
                    switch (attachment.Type)
                    {
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedIcon;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedNote;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x___x_xx____x_x_x_x_xx_: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedNoteAsset;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.____x__xxx___x_xx__x_x_x: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedMarkdownImage;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x_xxxx___x_xx___x: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedDynamicWallpaperImage;
                    }
                    // Reached only for types not listed in the switch; a set flag maps them to the
                    // note variant rather than the generic one.
                    if (attachment._x_xxx_x_xx__x__xxx__x) return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedNote;
                    return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedContent;
                }

                // Same scheme as the block above, using the Deleted family of values.
                if (changeType == __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Deleted)
                {
                    switch (attachment.Type)
                    {
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.DeletedIcon;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.DeletedNote;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x___x_xx____x_x_x_x_xx_: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.DeletedNoteAsset;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.____x__xxx___x_xx__x_x_x: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.DeletedMarkdownImage;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x_xxxx___x_xx___x: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.DeletedDynamicWallpaperImage;
                    }
                    if (attachment._x_xxx_x_xx__x__xxx__x) return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.DeletedNote;
                    return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Deleted;
                }

                // Same scheme again, using the Created family of values.
                if (changeType == __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created)
                {
                    switch (attachment.Type)
                    {
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedIcon;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedNote;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x___x_xx____x_x_x_x_xx_: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedNoteAsset;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.____x__xxx___x_xx__x_x_x: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedMarkdownImage;
                        case __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x_xxxx___x_xx___x: return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedDynamicWallpaperImage;
                    }
                    if (attachment._x_xxx_x_xx__x__xxx__x) return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedNote;
                    return __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created;
                }

                // Any change type other than these three ends here; the exception text ends with
                // the formatted change type.
                throw new Exception(_x____xx_x__xx_xx__xxx_("!\u0001\0\u001Cèâö¹ÄÂÈÔÉ¯¾ñµ°\u0082\u0084\u0092\u0092`keqpH\r@B2,p", "ïèú\u0094:«ï\u0087q") + string.Format("{0}", changeType));
            }
        /// <summary>
        /// Converts an attachment from one of two source types to its paired type and records its
        /// new location. Any other type yields an error result without saving.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xxx_x___x_xxx______x(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid attachmentId, string location)
        {
            // When the brain's guarding flag is false, the result type's early value is returned
            // before any lookup, so nothing is read or written.
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();

            try
            {
                // If the lookup yields null, reading Type below throws a NullReferenceException,
                // and the catch turns it into an error result carrying its message.
                var attachment = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(attachmentId);

                if (attachment.Type == __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____)
                {
                    attachment.Type = __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.___x__xx___xx_xxx_xxx__x;
                }
                else if (attachment.Type == __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_)
                {
                    attachment.Type = __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__xxx_xxxx_xxxx__xxxxxx;
                }
                else
                {
                    // Unsupported types leave the attachment untouched, because this return comes
                    // before Location is set or anything is saved.
                    return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new string[] { _x____xx_x__xx_xx__xxx_("ÂüïÁËÇÑ\u009C¢¾¥¹¼\u008E\u0080\u0091\u0095w*eaoC", "$*\u00AD\u008F{\u0083f\u00A0") });
                }
                // Location is set after the type change, so both reach the store in the one save
                // below.
                attachment.Location = location;
                // Saved with all three flags false, unlike the thought saves below, which pass
                // true as the first flag.
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(attachment, false, false, false);
                // The notification runs only after the save returns; a throwing save skips it.
                brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x_xxxx_x_xx__x_x_x_xx(new Guid[] { attachment.Id });

                return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("]\u001DI", "¢e ýBè$Oso\u0019g¨ÀkË6"), new object[] { ex }), 4250);

                // With a debugger attached the exception propagates instead of becoming an error
                // result.
                if (System.Diagnostics.Debugger.IsAttached) throw;

                // The error result carries only the exception message, not its type or stack.
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new string[] { ex.Message });
            }
        }

        /// <summary>
        /// Sets one boolean field in a thought's settings and saves the thought, skipping the save
        /// when the value already matches.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _____x___x__________x__(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid thoughtId, bool value)
        {
            var thoughtResult = _xx_x__xx_x___xx_xxxx__x(brain._xx_xx___x_x_x_x_x___x_x, thoughtId);
            // A failed lookup yields an error result with a null error list, so callers receive no
            // message explaining the failure.
            if (!thoughtResult.IsSuccess()) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);

            var thought = thoughtResult.Thought;
            if (thought.___x__x__x_x_xxxxxxx__x.______x_x_x____xxxxxx__x == value) // thought already set as requested
                return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
            // The settings are read, changed and assigned back through the property, so the
            // thought's setter receives the whole updated settings object.
            var settings = thought.___x__x__x_x_xxxxxxx__x;
            settings.______x_x_x____xxxxxx__x = value;
            thought.___x__x__x_x_xxxxxxx__x = settings;
            try
            {
                // Only the save and the notification sit inside the try; the lookup and the
                // in-memory change happen before it.
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(
                        thought, true, false, false);
                // Notifies through a different member than the attachment method uses, passing a
                // one-element id array.
                brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { thought.Id });
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("Ô\u0086À", "EËú£3µ\u007F$\u0099"), new object[] { ex }), 4282);

                // If the save throws, the thought in memory already holds the new value even
                // though an error result is returned.
                if (System.Diagnostics.Debugger.IsAttached) throw;

                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
            }
            // Reached only after both the save and the notification returned without throwing.
            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }
        /// <summary>
        /// Same flow as the boolean setter above, for an integer field. For example, asking for 3
        /// when 3 is already stored returns success without saving or notifying.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _x_x____x____x_xx____x__(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid thoughtId, int value)
        {
            var thoughtResult = _xx_x__xx_x___xx_xxxx__x(brain._xx_xx___x_x_x_x_x___x_x, thoughtId);
            if (!thoughtResult.IsSuccess()) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
            var thought = thoughtResult.Thought;
            if (thought.___x__x__x_x_xxxxxxx__x.__x_xxx______x___xx_xxx_ == value) // thought already set as requested
                return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
            var settings = thought.___x__x__x_x_xxxxxxx__x;
            settings.__x_xxx______x___xx_xxx_ = value;
            thought.___x__x__x_x_xxxxxxx__x = settings;
            try
            {
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(
                        thought, true, false, false);
                brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { thought.Id });
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("Aq5", "#µT\rÐd\n\u0015È\u0013Õ"), new object[] { ex }), 4315);

                if (System.Diagnostics.Debugger.IsAttached) throw;

                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
            }
            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        /// <summary>
        /// Computes the settings a thought should have and applies them only when they differ,
        /// returning the thought's settings either way. recordChange is forwarded as the save's
        /// first flag, which the setters above fix at true.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x> __x_xx___xx__x_xx__x_x_x(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid thoughtId,
            bool recordChange = true)
        {
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x>>.__xxx_xxx___x______xx_();

            // The second lookup is a fallback used only when the first returns null; both are
            // different members of the same store.
            var thought = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(thoughtId);
            if (thought == null) thought = brain._xx_____x___xx__xx_x_x__._xxx_xx_xx__x___x_xx__xx<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(thoughtId);
            // When neither lookup finds the thought, the message with the id appended is both
            // logged and returned as the only error.
            if (thought == null)
            {
                string message = _x____xx_x__xx_xx__xxx_("'\n\u001C\u0017ïó®öýÏßÝÙË£í½¸\u008D\u0087Ð\u0091\u0091t-yrQZYYYe8;5\u0014\u000F\u0007\u0002S¤ßúöÕÀÆÁõ§ðñ", "\u008Aã@µ\u00189)") + string.Format("{0}", thoughtId);
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(message, Array.Empty<object>()), 4341);
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x>>.__xxxx_xx_xxxxx_xx_x__(new string[] { message });
            }

            // Calls the overload that takes the thought itself to compute the target settings; its
            // errors are passed through unchanged.
            var settingsResult = __x_xx___xx__x_xx__x_x_x(brain, thought);
            if (!settingsResult.IsSuccess()) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x>>.__xxxx_xx_xxxxx_xx_x__(settingsResult.Errors);

            var settings = settingsResult.Item;

            // The comparison uses a value computed from each settings object, not the objects
            // themselves. When the two values match, nothing is saved, hooked or notified, and the
            // current settings are returned.
            if (thought.___x__x__x_x_xxxxxxx__x._____xxxxx_xx_x__x_x_x_x() != settings._____xxxxx_xx_x__x_x_x_x())
            {
                try
                {
                    // The hook member is optional. The before-hook is called ahead of the
                    // assignment, so at that point the thought still holds its old settings.
                    if (brain._x_x__xx__x_x_xxxxx___xx != null)
                        brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(
                            thought, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                    thought.___x__x__x_x_xxxxxxx__x = settings;


                    // The last flag is true here, unlike every other save in this file.
                    brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(
                            thought, recordChange, false, true);

                    // The after-hook and the id-based call run only after the save returns, and
                    // only when the hook member exists.
                    if (brain._x_x__xx__x_x_xxxxx___xx != null)
                    {
                        brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(
                                thought, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                        brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(
                            _xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____._xxx____x_____x_x_____(thought.Id));
                    }


                    // Notification comes last, after the save and any hooks.
                    brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { thought.Id });
                }
                catch (Exception ex)
                {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u0006´ö", ""), new object[] { ex }), 4373);

                    // If the save or a later step throws, the thought in memory keeps the new
                    // settings while an error result with a null list is returned.
                    if (System.Diagnostics.Debugger.IsAttached) throw;

                    return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x>>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
                }
            }

            // Returns the thought's current settings: the new ones after an applied change, or the
            // unchanged ones when the comparison matched.
            return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x>
                .__xxxxxxx____xx___x____x(thought.___x__x__x_x_xxxxxxx__x);
        }
    }
}
