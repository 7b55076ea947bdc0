/*
 * Saves a brain's visual settings, changes thought colours and reads stored settings rows. Each
 * setting change runs through the per-key setting method. That method finds or creates the setting
 * in the caller's list, brackets the value change with two calls on the same brain member,
 * persists the setting and triggers key-specific follow-up work. The colour methods follow the
 * same order: a call with the prior state, the change, a save, then a call with the final state.
 * The multi-thought methods loop over the single-thought colour method. The two request-based
 * readers open their own connection, read every settings row and dispose the connection on return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.___xx_xxx_________xx_x__.__x___xx_x_x_____x_xx;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// Writes every colour entry, the font name, the wallpaper alignment and the markdown notes
        /// style through the per-key setting method and ignores each returned result. It then
        /// reconciles the wallpaper attachment against the given stream. The result is always built
        /// with null, whichever wallpaper branch runs.
        /// </summary>
        public _x__x__xx__xxxx___xxx _xx__xx__xx__x___x__xx__(
            ___xxxxx__xxx___x_x___xx brain,
            List<__xxxxxxx_xx__xx_x_xxx> settings,
            _x_x_xxxxx_xxx___x_x___x visualSettings,
            FileStream wallpaperStream)
        {
            brain.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("èª¯½÷³\u0082\u009A·\u008Eeb|MHBCP", "Z>·mC\ráf¦Ñê"));
            // One setting write per entry in the colour dictionary, keyed by the dictionary key,
            // with the value's converted form stored as a string.
            foreach (var entry in visualSettings.ColorDict)
            {
                __x__x__xxx_xxxxxx__xx_x(
                    brain, settings,
                    entry.Key,
                    entry.Value._____xx__xx_xx_____xx_xx().ToString());
            }

            __x__x__xxx_xxxxxx__xx_x(
                brain, settings,
                BrainSettingKey.Plex_Font_Name,
                visualSettings.FontName);
            // The WallpaperImageLocation key stores the alignment enum's name, not a file path.
            __x__x__xxx_xxxxxx__xx_x(
                brain, settings,
                BrainSettingKey.WallpaperImageLocation,
                visualSettings.WallpaperAlignment
                    .ToString());
            __x__x__xxx_xxxxxx__xx_x(
                brain, settings,
                BrainSettingKey.Markdown_Notes_Style,
                visualSettings
                    .MarkdownNotesStyle);
            // Finds at most one attachment whose Location equals the fixed wallpaper location on
            // the brain-level record. Null means no wallpaper is stored yet.
            var fileAttachment =
                __x___xxx______xx___xxx(brain._xx___xxx_x_x__xxx__x_x_, brain.___xxxx__xxx___xx_xx_x,
                        _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___x_x___x___xxxx_x___x_)
                    .Data.Attachments.FirstOrDefault(attachment =>
                        attachment.Location == _x____x____x_xx_x___x_xx.__x_x_____x_xxxxx_x_x);
            // Three cases: a stream and no attachment creates one, a stream with an attachment
            // takes the other stream path, and no stream removes an existing attachment by id.
            // With no stream and no attachment, nothing happens.
            if (wallpaperStream != null)
            {
                if (fileAttachment == null)
                {
                    // The new reference uses the same brain member for both of its first two
                    // identifiers, the stream's Length as its size and the current UTC time.
                    var wallpaperImageRef = new _x____x____x_xx_x___x_xx(
                        brain.___xxxx__xxx___xx_xx_x, brain.___xxxx__xxx___xx_xx_x,
                        _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___x_x___x___xxxx_x___x_,
                        _x____x____x_xx_x___x_xx.__x_x_____x_xxxxx_x_x,
                        _x____x____x_xx_x___x_xx.__x_x_____x_xxxxx_x_x, wallpaperStream.Length,
                        DateTime.UtcNow, _x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_, 0.0);
                    __xx_xx__x_xx_xx___x__(
                        brain,
                        wallpaperImageRef, true, wallpaperStream, false, "");
                }
                else
                {
                    _xx_xxxxxx___x_x___xx_xx(
                        brain,
                        wallpaperStream);
                }
            }
            else if (fileAttachment != null)
            {
                ___xx_xxxxx__x_xxxx_x__(
                    brain, fileAttachment.Id, true);
            }

            return _x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
        }

        /// <summary>
        /// Upserts a single setting, identified by the brain and the key, in the caller-supplied
        /// list. A new setting is appended to that list, so the caller sees it afterwards.
        /// </summary>
        public _x__x__xx__xxxx___xxx __x__x__xxx_xxxxxx__xx_x(
            ___xxxxx__xxx___x_x___xx brain,
            List<__xxxxxxx_xx__xx_x_xxx> settings, BrainSettingKey key, string value)
        {
            // Returns early from the generic result helper when the brain flag is false. Nothing
            // is created, changed or recorded.
            if (!brain._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
            {
                return _____xx_xxxxxxx__x__xx<_x__x__xx__xxxx___xxx>
                    ._xx_xx__x_x_x_xxx_x__xx_();
            }

            var settingId = __xxxxxxx_xx__xx_x_xxx._x_x_xx_xxx____x_x_x_x(brain.___xxxx__xxx___xx_xx_x,
                key);
            var setting = settings.SingleOrDefault(existing =>
                existing.Id == settingId);
            // isNew is captured before the creation branch replaces the null, and every later step
            // chooses its call pair from it.
            bool isNew = setting == null;
            if (setting == null)
            {
                setting = __xxxxxxx_xx__xx_x_xxx._x__x__xx__xxx__xxx__x(brain.___xxxx__xxx___xx_xx_x, key);
                settings.Add(setting);
            }

            brain.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "-ÕÍç\u0090ÞH"));
            brain.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_.__x_x__x_x_xxxxxxxxxx();
            // This first call runs before the value is assigned, so it sees the prior state. A new
            // setting is paired Delete here with Insert afterwards; an existing one gets Update
            // both times.
            if (isNew)
            {
                brain.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<__xxxxxxx_xx__xx_x_xxx>(
                    setting,
                    __xxx_____xxxx_xx_x___x.Delete);
            }
            else
            {
                brain.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<__xxxxxxx_xx__xx_x_xxx>(
                    setting,
                    __xxx_____xxxx_xx_x___x.Update);
            }

            // The old value is kept so the later record call can pass both the previous and the
            // new value.
            var oldValue = setting.Value;
            // When the value is unchanged, the value, the timestamp and the sync ids stay as they
            // are, but every surrounding call still runs.
            if (value != setting.Value)
            {
                setting.Value = value;
                setting.ModificationDateTime = DateTime.UtcNow;
                // Clearing both sync ids whenever the value changes means the changed setting no
                // longer carries sync ids from the earlier value.
                setting.SyncReceivedId = null;
                setting.SyncSentId = null;
            }

            if (isNew)
            {
                brain.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<__xxxxxxx_xx__xx_x_xxx>(
                    setting,
                    __xxx_____xxxx_xx_x___x.Insert);
            }
            else
            {
                brain.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<__xxxxxxx_xx__xx_x_xxx>(
                    setting,
                    __xxx_____xxxx_xx_x___x.Update);
            }

            if (isNew)
            {
                brain.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<__xxxxxxx_xx__xx_x_xxx>(setting);
            }
            else
            {
                brain.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<__xxxxxxx_xx__xx_x_xxx>(
                    setting, false, true, false);
            }

            // Only keys accepted by the predicate are recorded. The code is 101 for a new setting
            // and 601 for an update, for example a first-time font write passes 101 with a null
            // old value.
            if (_x____x___x___xx__x_x___(key))
            {
                _x_xxxxx_xx__xx_____x_xx(brain, (_x___xxxxx________x_x__x)setting,
                    (_xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx)(isNew ? 101 : 601), oldValue, value);
            }

            brain.__xx____x___xx__xx_x___.___x______xxxx_xx_x_x_xx();
            // These four keys stamp a fresh ThumbnailDate, because the background colours, thought
            // text colour and font are the keys listed here.
            if (key == BrainSettingKey.Plex_Color_BackgroundCenter ||
                key == BrainSettingKey.Plex_Color_BackgroundTopBottom ||
                key == BrainSettingKey.Plex_Color_ThoughtText ||
                key == BrainSettingKey.Plex_Font_Name)
            {
                _x__x_xx__x___x________(brain);
            }

            if (key == BrainSettingKey.Visibility)
            {
                brain.__xx____x___xx__xx_x___.__x___x__xxx____x____xxx();
            }

            return _x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
        }

        /// <summary>
        /// Stores the current UTC time, formatted by the shared helper, under the ThumbnailDate
        /// key.
        /// </summary>
        private void _x__x_xx__x___x________(___xxxxx__xxx___x_x___xx brain)
        {
            __x__x__xxx_xxxxxx__xx_x(brain, BrainSettingKey.ThumbnailDate,
                _xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.___x_x___xxxx__xxx_xx__x(DateTime.UtcNow));
        }

        /// <summary>
        /// Returns the generic result at once when the request flag is false. Otherwise it reads
        /// every settings row over a connection built from the request and passes the rows, with a
        /// second request value, to a helper before wrapping the outcome.
        /// </summary>
        public _____xxx__xx_xx_______xx _xxxx__xxxxxxxx______(
            ____xxxxx_xxxx_____xxx request)
        {
            if (!request._xx_xx__x_xxxx_xxx_xxxxx)
            {
                return _____xx_xxxxxxx__x__xx<_____xxx__xx_xx_______xx>._xx_xx__x_x_x_xxx_x__xx_();
            }

            // The using block disposes the connection as soon as the result is built, including
            // when the read throws.
            using (var connection =
                   _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(request))
            {
                return _____xxx__xx_xx_______xx.__x_xxx__xxxx_x____xx_x(
                    _xx_x__xxx______xxx__xx_._xxx_____x_xx_xx___x__xx(
                        connection._xxxxxxxxxx__xxx_xxxx_x<__xxxxxxx_xx__xx_x_xxx>(),
                        request._x_x_x_x____x_____x___x_));
            }
        }

        /// <summary>
        /// Same guard and connection handling as the reader above, but the raw settings rows are
        /// wrapped without the extra request value.
        /// </summary>
        public ___x_xxxx__x_x_xx_x_xx_x __x_xxxxxxxx_xx__x__x_x(
            ____xxxxx_xxxx_____xxx request)
        {
            if (!request._xx_xx__x_xxxx_xxx_xxxxx)
            {
                return _____xx_xxxxxxx__x__xx<___x_xxxx__x_x_xx_x_xx_x>
                    ._xx_xx__x_x_x_xxx_x__xx_();
            }

            using (var connection =
                   _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(request))
            {
                return ___x_xxxx__x_x_xx_x_xx_x
                    .__xx___xx_xx_x_x_xxx_x_(
                        connection
                            ._xxxxxxxxxx__xxx_xxxx_x<__xxxxxxx_xx__xx_x_xxx>());
            }
        }

        /// <summary>
        /// Sets or clears, with a null colour, the primary or secondary colour of one thought. The
        /// lookup result is returned unchanged when it does not pass its check.
        /// </summary>
        public _x_x_______xx_xxx_____x
            ____x_xx_xxx_x_x__x_x___(___xxxxx__xxx___x_x___xx brain, Guid thoughtId,
                _xx_x_xx_x_x___xx_xxxx_? color, bool primary)
        {
            if (!brain._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
            {
                return _____xx_xxxxxxx__x__xx<_x_x_______xx_xxx_____x>
                    ._xx_xx__x_x_x_xxx_x__xx_();
            }

            var result = _xxx_xx_x___x__x______x_(brain, thoughtId);
            if (!result.___x_x_x_______x_x_x_x__())
            {
                return result;
            }

            var thought = result.Thought;
            if (primary)
            {
                brain.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("|^SQk\u001F6.5\0\0\u0003\u001AìÿÔöÒÂÉÇÓ¶¤µ\u009B°\u008A\u0082\u0086", ""),
                    thought.Name);
            }
            else
            {
                brain.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("½\u0081\u0092\u0092+_vnu@@CZ,?\u00108\u0003\u000C\t\u0007\u0013öäõÛðÊÂÆ", "¥óµ\u0099×ë%VÐÖ"),
                    thought.Name);
            }

            // The prior-state call runs before the field is assigned. The old value must also be
            // read before the assignment, or it would equal the new colour.
            brain.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(
                _x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(thought.Id));
            brain.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_xxx_x__x_x_x_____xx__x>(
                thought,
                __xxx_____xxxx_xx_x___x.Update);
            string oldValue = primary
                ? _xx_xx__x_______xxxxxx_x(thought._xxxx_x_____x____xxxxxx_)
                : _xx_xx__x_______xxxxxx_x(thought.__x__x__xx_x__x_x__xxx_x);

            if (primary)
            {
                thought._xxxx_x_____x____xxxxxx_ = color;
            }
            else
            {
                thought.__x__x__xx_x__x_x__xxx_x = color;
            }

            // The field is already assigned before this try, so if saving fails the in-memory
            // thought keeps the new colour.
            try
            {
                brain.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<_xxx_x__x_x_x_____xx__x>(
                    thought, true, false, false);
                // The code is 201 for the primary colour and 204 for the secondary colour. Both
                // colours are passed as strings produced by the same converter.
                _x_xxxxx_xx__xx_____x_xx(brain, (_x___xxxxx________x_x__x)thought,
                    (_xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx)(primary ? 201 : 204),
                    oldValue,
                    _xx_xx__x_______xxxxxx_x(color));
                brain.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_xxx_x__x_x_x_____xx__x>(
                    thought,
                    __xxx_____xxxx_xx_x___x.Update);
                brain.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new Guid[]
                    { thoughtId });
                return _x_x_______xx_xxx_____x.__xx____xx_x_x__xx___xxx(
                    thought);
            }
            catch (Exception e)
            {
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(
                    _xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                        __x_xxxx___x_xxxxx_xx__x("\u0092À\u008A", "MðCh(\u0019A©\u0086Ö"), new object[] { e }),
                    1358);
                // The exception is rethrown only under an attached debugger. Otherwise it is
                // logged with code 1358 and execution falls through to the null-list result.
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }

            return _____xx_xxxxxxx__x__xx<_x_x_______xx_xxx_____x>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
        }

        /// <summary>
        /// Resets the given thoughts: both colours are set to null and the string property is set
        /// to empty. For matching thoughts, an attachment of one fixed type is also removed.
        /// </summary>
        public _x__x__xx__xxxx___xxx _xx_______xx__x_x__x____(
            ___xxxxx__xxx___x_x___xx brain, List<Guid> thoughtIds)
        {
            // Lists with two or more ids use a generic label. Any other count takes the
            // single-thought branch, so an empty list looks up Guid.Empty through FirstOrDefault.
            if (thoughtIds.Count > 1)
            {
                brain.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "%n\u008Bm$xïªý\u007FsÝ"));
            }
            else
            {
                var firstThought =
                    _______x_xx________x_xx_(brain._xx___xxx_x_x__xxx__x_x_,
                        thoughtIds.FirstOrDefault()).Thought;
                brain.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("·\u0087\u0094\u0098ÐEaqzP`^_[7%';\u0003\u0004\n&\u000Fëû÷ëÔÎËÆ", "Ý½D\u0003\u0086A"),
                    firstThought.Name);
            }

            foreach (var thoughtId in thoughtIds)
            {
                var thought =
                    _______x_xx________x_xx_(brain._xx___xxx_x_x__xxx__x_x_, thoughtId).Thought;
                // Each of these calls runs the full colour method. That includes its flag check,
                // its own labelled call and its save, once for primary and once for secondary.
                ____x_xx_xxx_x_x__x_x___(brain, thought.Id, null, true);
                ____x_xx_xxx_x_x__x_x___(brain, thought.Id, null, false);
                ___xxx_xx______xxxxxxxx(brain, thought.Id, "");
                // Only thoughts whose property equals the specific enum value have an attachment
                // removed. The attachment is the first one of the fixed type in the thought's
                // attachment list.
                if (thought.__x____x__xxxx_x__xx___.__xxxxx_x_xx_xx__x___ ==
                    _x__x_x_xxx_x_x_xxxxx___.______x____x_xx_xx__x_xx)
                {
                    var attachment = __x___xxx______xx___xxx(
                        brain._xx___xxx_x_x__xxx__x_x_, thought.Id,
                        _x____x____x_xx_x___x_xx
                                ._xxx_x_xx_x__x___x_x_
                                .__x_xx_x____xxxxx__x__xx)
                            .Data.Attachments.Find(candidate =>
                                candidate.Type ==
                                _x__xxxxx___x____x___xxx.__xx__x__xx_x___xx_x___x);
                    ___xx_xxxxx__x_xxxx_x__(brain,
                        attachment.Id, true);
                }
            }

            return _x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
        }

        /// <summary>
        /// Applies one colour pair to every listed thought. The secondary colour comes first among
        /// the parameters, but primary is applied first.
        /// </summary>
        public _x__x__xx__xxxx___xxx __xxx___x__x_____x_x_xx(
            ___xxxxx__xxx___x_x___xx brain, List<Guid> thoughtIds,
            _xx_x_xx_x_x___xx_xxxx_? secondaryColor, _xx_x_xx_x_x___xx_xxxx_? primaryColor)
        {
            brain.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x(" \u0012çå¿ÈþÕÙÑïª¦¥°¶\u0091¯\u009C\u0096m{c", "\u009FÁ\"ñú÷ñ\"è\u0084'"));
            foreach (var thoughtId in thoughtIds)
            {
                var thought = _______x_xx________x_xx_(
                        brain._xx___xxx_x_x__xxx__x_x_, thoughtId)
                    .Thought;
                ____x_xx_xxx_x_x__x_x___(brain, thought.Id, primaryColor,
                    true);
                ____x_xx_xxx_x_x__x_x___(brain, thought.Id, secondaryColor,
                    false);
                // After both colour changes, each thought gets the same id-based call and an
                // Update call, so every thought in the list is processed twice through this path.
                brain.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(
                    _x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(thought.Id));
                brain.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_xxx_x__x_x_x_____xx__x>(
                    thought,
                    __xxx_____xxxx_xx_x___x.Update);
            }

            return _x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
        }
    }
}
