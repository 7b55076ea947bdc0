/*
 * Applies a style to a brain. Each color, the font name, the wallpaper alignment and the markdown
 * notes style are stored as settings through one shared setting writer, and the wallpaper
 * attachment is then added, replaced or removed. The setting writer finds the setting in the
 * caller's list or creates it. It records the setting on a brain member before and after changing
 * the value, persists it, and runs follow-up calls for some keys. Two readers load every setting
 * through a connection opened from a brain info. A color setter changes one thought's primary or
 * secondary color, and the batch methods call it twice per thought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._x__xx________xx___x___x;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// The result of each setting write is not inspected. Every path that completes returns the
        /// same result built from null. Color values are converted and turned into strings before
        /// they are written, and the alignment is stored through ToString.
        /// </summary>
        public ___xxx_xxxxx_x__xx__x_xx ____xx____xx_x__x_x____x(
            _xx_xx_xxxxxx_x_x_x_x_x brain,
            List<_x___x_xx_xx___xxx__xx_> settings,
            _x____x_____xx_xxxx_x_ style,
            System.IO.FileStream wallpaperStream)
        {
            brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", "\u000Cz\u0015î\u00A0"));
            // The same settings list goes to every write, so a setting created by one write is
            // found by any later write in this call instead of being created again.
            foreach (var entry in style.ColorDict)
            {
                _xx_x_x_x___xxx_x_______(
                    brain,
                    settings,
                    entry.Key,
                    entry.Value.______xx___x____x_x_x_x_().ToString());
            }

            _xx_x_x_x___xxx_x_______(
                brain,
                settings,
                BrainSettingKey.Plex_Font_Name,
                style.FontName);
            _xx_x_x_x___xxx_x_______(
                brain,
                settings,
                BrainSettingKey.WallpaperImageLocation,
                style.WallpaperAlignment.ToString());
            _xx_x_x_x___xxx_x_______(
                brain,
                settings,
                BrainSettingKey.Markdown_Notes_Style,
                style.MarkdownNotesStyle);

            // Only the first attachment whose Location matches the constant is used, and
            // FirstOrDefault yields null when there is none. That null decides whether a new
            // attachment is built or the existing one is replaced.
            var wallpaperAttachment = _xxxx_____x_x_xxx_x_x_xx(
                    brain._xx_xx___x_x_x_x_x___x_x,
                    brain.___x__x_x_xxxxxxx_x_x__,
                    ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._xx__x_x_xx____xx__x_x)
                .Data.Attachments
                .FirstOrDefault(attachment =>
                    attachment.Location == ___x_____xxx__x_x_______._____x___xx__x_xxx__xxxx);

            // There are four outcomes. With a stream and no attachment, a new attachment is
            // created. With a stream and an attachment, the stream is handed on for replacement.
            // With no stream but an attachment, that attachment is removed by Id. With neither,
            // nothing happens.
            if (wallpaperStream != null)
            {
                if (wallpaperAttachment == null)
                {
                    // The brain member is passed for both of the first two parameters, and the
                    // location constant for two parameters. The size comes from
                    // wallpaperStream.Length, with the current UTC time and a zero double.
                    var newAttachment = new ___x_____xxx__x_x_______(brain.___x__x_x_xxxxxxx_x_x__,
                        brain.___x__x_x_xxxxxxx_x_x__,
                        ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._xx__x_x_xx____xx__x_x,
                        ___x_____xxx__x_x_______._____x___xx__x_xxx__xxxx,
                        ___x_____xxx__x_x_______._____x___xx__x_xxx__xxxx, wallpaperStream.Length, DateTime.UtcNow,
                        _xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____, 0d);
                    _x__x____xx_x__x___xxxx_(brain, newAttachment, true,
                        wallpaperStream, false, "");
                }
                else
                {
                    _xxx_x_xxxx_x_xx___xx_x_(brain, wallpaperStream);
                }
            }
            else
            {
                if (wallpaperAttachment != null)
                {
                    __x__xxxxxxxxxx____xx_x_(brain,
                        wallpaperAttachment.Id, true);
                }
            }

            return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }
        
        /// <summary>
        /// Returns a non-success result without touching the list when the brain flag is false. The
        /// setting Id is derived from the brain member and the key, so each key maps to one Id per
        /// brain. SingleOrDefault throws if the list holds two settings with that Id.
        /// </summary>
        public ___xxx_xxxxx_x__xx__x_xx _xx_x_x_x___xxx_x_______(
            _xx_xx_xxxxxx_x_x_x_x_x brain, List<_x___x_xx_xx___xxx__xx_> settings,
            BrainSettingKey key, string value)
        {
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return ServiceResult<___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }

            var settingId = _x___x_xx_xx___xxx__xx_._x_xx_xx_xx_x_xx___x__x_(
                brain.___x__x_x_xxxxxxx_x_x__, key);

            var setting = settings
                .SingleOrDefault(s =>
                    s.Id == settingId);
            // isNew is fixed here, before setting is reassigned, because three later branches
            // choose between insert-style and update-style calls from it.
            var isNew = setting == null;

            if (setting == null)
            {
                setting = _x___x_xx_xx___xxx__xx_.____xx_xx__x_x_xx(
                    brain.___x__x_x_xxxxxxx_x_x__, key);
                // A created setting joins the caller's list, so the caller keeps seeing it after
                // this method returns.
                settings.Add(setting);
            }

            brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("´\u0086\u008B\u0099ÓVigXSIFXn!?&0\u000E\0",
                "qx´C¿\u0089üpl3"));
            brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___xx_x_x_xxx__x_x_x_x();

            // Before the change, a new setting is recorded with Delete and an existing one with
            // Update. The calls after the change pair these with Insert or Update in the same
            // order.
            if (isNew)
            {
                brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<_x___x_xx_xx___xxx__xx_>(
                    setting, __x__xxx__x_xxxx__x__xxx.Delete);
            }
            else
            {
                brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<_x___x_xx_xx___xxx__xx_>(
                    setting, __x__xxx__x_xxxx__x__xxx.Update);
            }

            // oldValue is taken before any assignment so the earlier value can be passed at the
            // end. When value equals the stored value, no field changes, not even the modification
            // time or the sync ids, yet all later calls still run.
            var oldValue = setting.Value;
            if (value != setting.Value)
            {
                setting.Value = value;
                setting.ModificationDateTime = DateTime.UtcNow;
                setting.SyncReceivedId = null;
                setting.SyncSentId = null;
            }

            if (isNew)
            {
                brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<_x___x_xx_xx___xxx__xx_>(
                    setting, __x__xxx__x_xxxx__x__xxx.Insert);
            }
            else
            {
                brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<_x___x_xx_xx___xxx__xx_>(
                    setting, __x__xxx__x_xxxx__x__xxx.Update);
            }

            if (isNew)
            {
                // New settings go through one persistence call and existing ones through another
                // with the flags false, true, false.
                brain._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<_x___x_xx_xx___xxx__xx_>(
                    setting);
            }
            else
            {
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<_x___x_xx_xx___xxx__xx_>(
                    setting, false, true, false);
            }

            // Only keys that pass this check reach the call below. It receives the setting cast to
            // another type, code 101 for a new setting or 601 for an existing one, and the old and
            // new values.
            if (_____x_x_xx____xxx____x_(key))
            {
                _xx____x_xxxxx__x_____x_(
                    brain, (___x__x_x_xxx___xx___x_x)setting,
                    (__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx)(isNew
                        ? 101
                        : 601), oldValue, value);
            }

            brain._x_xx_xx_xxx_x_xxx_xxxx_._xxx___xx_x__xxx_xx_____();
            // A change to either background color, the thought text color or the font name also
            // writes ThumbnailDate with the current UTC time through the helper below.
            if (key == BrainSettingKey.Plex_Color_BackgroundCenter ||
                key == BrainSettingKey.Plex_Color_BackgroundTopBottom ||
                key == BrainSettingKey.Plex_Color_ThoughtText ||
                key == BrainSettingKey.Plex_Font_Name)
            {
                __xxxxxx____x_x__xxx_x_(brain);
            }

            if (key == BrainSettingKey.Visibility)
            {
                brain._x_xx_xx_xxx_x_xxx_xxxx_.__xx_x_xx_xxx__x_xxx__x();
            }
            return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        private void __xxxxxx____x_x__xxx_x_(_xx_xx_xxxxxx_x_x_x_x_x brain)
        {
            // This goes through a three-argument overload that takes no settings list, unlike the
            // writer above.
            _xx_x_x_x___xxx_x_______(
                brain, BrainSettingKey.ThumbnailDate,
                _xxxx_xxxxxxxx______x___._x_x__x_xxxxx_x_xxxx_x__(DateTime.UtcNow));
        }
        
        /// <summary>
        /// Returns a non-success result when the brain info flag is false. The connection is
        /// disposed by the using block after all settings have been read and passed on with a
        /// second brain info member.
        /// </summary>
        public _x_x___xx_xx_x_x___xxx _xx___x_x_xx__x_xx_x_x(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__)
            {
                return ServiceResult<_x_x___xx_xx_x_x___xxx>.__xxx_xxx___x______xx_();
            }

            using (var connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(
                brainInfo))
            {
                return _x_x___xx_xx_x_x___xxx.__xxx_xx__x_____xx__x_x_(
                    ____xxxx___x_xxxxxx__x_x._xxxxxx______x_x_xx_xxx_(
                        connection.__xx_x_xx_xx_xxxxx____x_<_x___x_xx_xx___xxx__xx_>(),
                        brainInfo.__xx_xxx__xx_xxx__xxx_));
            }
        }

        /// <summary>
        /// Follows the same flag check and connection handling as the reader above, but builds its
        /// result from the settings alone.
        /// </summary>
        public _xx_x_xx__x_x_xx_x_xx__ __xx___x_xx___x_xxxxxxx(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__)
            {
                return ServiceResult<_xx_x_xx__x_x_xx_x_xx__>.__xxx_xxx___x______xx_();
            }

            using (var connection =
                _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo)) {
                return _xx_x_xx__x_x_xx_x_xx__._x_xxx__x___x__x__x_xx__(
                    connection.__xx_x_xx_xx_xxxxx____x_<_x___x_xx_xx___xxx__xx_>());
            }
        }

        /// <summary>
        /// Sets either the primary or the secondary color of one thought. A failed thought lookup
        /// is returned unchanged, and a null color is stored as null.
        /// </summary>
        public _x__x___x_x_x___xx_x__x _xxxxx_x_x_x_xx__x_xxxx(_xx_xx_xxxxxx_x_x_x_x_x brain,
            Guid thoughtId, _xx__xxx__x_x______x_? color, bool isPrimaryColor)
        {
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return ServiceResult<_x__x___x_x_x___xx_x__x>.__xxx_xxx___x______xx_();
            }

            var result = __xx_x_x__x__xx_xxxxx__x(brain,  thoughtId);
            if (!result.IsSuccess())
            {
                return result;
            }
            var thought = result.Thought;

            if (isPrimaryColor)
            {
                brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("ÆôÅÇ\u0081åØ°\u009Fº¶\u0095\u0080\u0086\u0081ºkyw~RH[[X\0%=7-",
                    "%¥ôÓué©°Í\u0087"), thought.Name);
            }
            else
            {
                brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("\u001D!22J8\u0017\rÔïáàûËÞóÙÜ\u00ADª¦´\u0097\u0087\u0094´\u0091jbf",
                        "·²\u009E?XÛ\u008B¶m@"),
                    thought.Name);
            }

            // These two calls come before the try block. If a later step throws, the matching
            // record at the end of the try block is never made.
            brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(thought.Id));
            brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<_xx_xxxx_x___x__x_x_xx__>(thought, __x__xxx__x_xxxx__x__xxx.Update);
            string oldColor = null;
            if (isPrimaryColor)
            {
                // The old color is converted before the field is overwritten, so the call below
                // gets the previous and the new value in the same converted form. The code is 201
                // for primary and 204 for secondary.
                oldColor = _xx____x__xx__x___x____x(thought._x_x_x_x__xx_x_xxx);
                thought._x_x_x_x__xx_x_xxx = color;
            }
            else
            {
                oldColor = _xx____x__xx__x___x____x(thought.____xx__x_x___xx__x___x_);
                thought.____xx__x_x___xx__x___x_ = color;
            }

            try
            {
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<_xx_xxxx_x___x__x_x_xx__>(
                    thought, true, false, false);
                 
                _xx____x_xxxxx__x_____x_(brain, (___x__x_x_xxx___xx___x_x) thought,
                    (__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx) (isPrimaryColor ? 201 : 204), oldColor,
                    _xx____x__xx__x___x____x(color));

                brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<_xx_xxxx_x___x__x_x_xx__>(
                    thought, __x__xxx__x_xxxx__x__xxx.Update);
                brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(thoughtId);

                return _x__x___x_x_x___xx_x__x.___xx_x__x_x__xxxx_x_xx(thought);
            }
            catch (Exception ex)
            {
                // The exception is logged with code 1358 and rethrown only while a debugger is
                // attached. Otherwise control falls through to the failure result built from a
                // null list.
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(
                    _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                        _x____xx_x__xx_xx__xxx_("X\u001AL", ""), ex), 1358);
                if (System.Diagnostics.Debugger.IsAttached) throw;
            }

            return ServiceResult<_x__x___x_x_x___xx_x__x>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
        }

        /// <summary>
        /// Clears colors on a list of thoughts. A list with more than one id leads to one call with
        /// no thought name. Otherwise the first thought's name is passed.
        /// </summary>
        public ___xxx_xxxxx_x__xx__x_xx ___x__x_x___xx__xx_xxxx(
            _xx_xx_xxxxxx_x_x_x_x_x brain, List<Guid> thoughtIds)
        {
            if (thoughtIds.Count > 1)
            {
                brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", "ÀW\n·pE9+\u001DlA"));
            }
            else
            {
                _xx_xxxx_x___x__x_x_xx__ firstThought = _xx_x__xx_x___xx_xxxx__x(brain._xx_xx___x_x_x_x_x___x_x,
                    thoughtIds.FirstOrDefault()).Thought;
                brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("£\u0093ac=YMMNDt*#7+\t\u0013\u000F\u0017\u0010æÚã÷ïÃßÀÒ§º", "ZÐ7\u0094M\u009C&"),
                    firstThought.Name);
            }

            foreach (Guid id in thoughtIds)
            {
                _xx_xxxx_x___x__x_x_xx__ thought = _xx_x__xx_x___xx_xxxx__x(
                    brain._xx_xx___x_x_x_x_x___x_x, id).Thought;

                // Passing null clears the primary and then the secondary color. Each call runs its
                // own flag check, records and persistence for that thought.
                _xxxxx_x_x_x_xx__x_xxxx(brain, thought.Id, null, true);
                
                _xxxxx_x_x_x_xx__x_xxxx(brain, thought.Id, null, false);

                _x__x___xx____x_x_xxx__x(brain, thought.Id, "");

                // Only thoughts whose property equals the constant have an attachment looked up,
                // and the first attachment of the given type is removed by Id.
                if (thought.___x__x__x_x_xxxxxxx__x.__x____xxxxxx_x_xx_x_xx ==
                    _x____x_x___x___xxxxx_x_._xxx_x__xx__x_xxx___xx_)
                {
                    var attachment = 
                        _xxxx_____x_x_xxx_x_x_xx(
                            brain._xx_xx___x_x_x_x_x___x_x, thought.Id,
                            ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x)
                        .Data.Attachments
                                .Find(a =>
                                    a.Type == _xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx);

                    __x__xxxxxxxxxx____xx_x_(brain, attachment.Id, true);
                }
            }

            return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        /// <summary>
        /// Sets both colors on each thought: primary first, then secondary, although the parameters
        /// list secondaryColor first. After both color calls, each thought is recorded with Update
        /// once more.
        /// </summary>
        public ___xxx_xxxxx_x__xx__x_xx ___xx__xx___x________(
            _xx_xx_xxxxxx_x_x_x_x_x brain,
            List<Guid> thoughtIds, _xx__xxx__x_x______x_? secondaryColor, _xx__xxx__x_x______x_? primaryColor)
        {
            brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("{[X,d\u00019,\u0012\u0008 \u0013íü÷ÿêæÃßÕ³»", "D,cZ\u0013Â±Â\u0008"));

            foreach (Guid id in thoughtIds)
            {
                var thought =
                    _xx_x__xx_x___xx_xxxx__x(brain._xx_xx___x_x_x_x_x___x_x,
                        id).Thought;
                
                _xxxxx_x_x_x_xx__x_xxxx(brain, thought.Id, primaryColor,
                    true);
                _xxxxx_x_x_x_xx__x_xxxx(brain, thought.Id, secondaryColor, false);
              
                brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(thought.Id));
                brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<_xx_xxxx_x___x__x_x_xx__>(thought, __x__xxx__x_xxxx__x__xxx.Update);
            }
            
            return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }
    }
}
