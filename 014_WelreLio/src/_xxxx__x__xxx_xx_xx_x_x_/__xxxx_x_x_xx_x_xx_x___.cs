/*
 * Reads and writes the settings of a brain and the colours of its thoughts. The read methods run
 * only when a flag on the brain info is set: they open a connection, query it and dispose it.
 * Otherwise they return a success response with no data. Every single-setting write goes through
 * one method, which the bulk settings method calls once per colour and for the font, the wallpaper
 * alignment and the markdown notes style. Writes register the record with the brain before and
 * after it is changed, store it, and may raise a change event. The thought-colour method follows
 * the same pattern inside a try block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.__xxxxx___xx____x__xx__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using static System.Diagnostics.Debugger;
using static System.String;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        public LogicGenericResponse<List<__x_x_xxx_____x_x__x___x>> _xx_xx_xx_____x__xxx_x(_x_x______x_x__xx_xxx__ brainInfo, DateTime startTime, DateTime endTime, Int32 maxCount)
        {
            // When the flag is false, the result is a success response with no list, so callers
            // must allow for a missing item.
            if (!brainInfo._x_x_x______xx_xx___x_x) return LogicResponse<LogicGenericResponse<List<__x_x_xxx_____x_x__x___x>>>.CreateSuccessResponse();
            // The using block disposes the connection once the time-range query with the given
            // maximum count has returned.
            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brainInfo))
                return LogicGenericResponse<List<__x_x_xxx_____x_x__x___x>>.CreateSuccessWithItem(connection._x__x_xxxx___xx___xxx___(startTime, endTime, maxCount));
        }
        public ___xxx_x__xx__xxxx__x__x.LogicBasicResponse __xxx__xx_____xxx__xx(__xx____xxx___x_x__x_x_ brain, 
            List<_x__xx___xxxxx_x_____x__> settings, 
            _x_xx____x____xx_x__x___ brainSettings, 
            FileStream wallpaperStream)
        {
            brain._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("ë«¨¼ô²\u008D\u009B´\u008Fde}NIMBS", "+Ý¬\t\u009B\u001A"));
            // Each colour entry becomes its own setting, keyed by the dictionary key, with the
            // converted value stored as text.
            foreach (var color in brainSettings.ColorDict) __xxx_xxxxx____x_x_x_xx_(brain, settings, color.Key, color.Value._xx__x_xxx_xxx_xxxx__xxx().ToString());
            __xxx_xxxxx____x_x_x_xx_(brain, settings, BrainSettingKey.Plex_Font_Name, brainSettings.FontName);
            __xxx_xxxxx____x_x_x_xx_(brain, settings, BrainSettingKey.WallpaperImageLocation, brainSettings.WallpaperAlignment.ToString());
            __xxx_xxxxx____x_x_x_xx_(brain, settings, BrainSettingKey.Markdown_Notes_Style, brainSettings.MarkdownNotesStyle);
            // This is the first attachment at the wallpaper location, or null when there is none;
            // it decides which of the branches below runs.
            var fileAttachmentThought = _xxxx__x__x_xxxx_xx__x_x(brain.___xxxx__xx___xx_____x_x, brain.__xx_x____xxxxx_xxx_x__, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___._x__x_xx_xx_x_xx___x_x__).Data.Attachments.FirstOrDefault(attachment => attachment.Location == _x__xx_x_x_x_xxx_x______.______x_xx___x__xx__);
            // There are four cases. With a stream and no attachment, a new one is created. With a
            // stream and an attachment, its content is replaced. With no stream and an attachment,
            // it is removed by id. With neither, nothing happens.
            if (wallpaperStream != null)
            {
                if (fileAttachmentThought == null)
                {
                    // The size is taken from the stream's Length and the timestamp from the
                    // current UTC time.
                    var attachment = new _x__xx_x_x_x_xxx_x______(brain.__xx_x____xxxxx_xxx_x__, brain.__xx_x____xxxxx_xxx_x__, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___._x__x_xx_xx_x_xx___x_x__, _x__xx_x_x_x_xxx_x______.______x_xx___x__xx__, _x__xx_x_x_x_xxx_x______.______x_xx___x__xx__, wallpaperStream.Length, DateTime.UtcNow, _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x, 0d);
                    _x__xx___xxx___x__x_x___(brain, attachment, true, wallpaperStream, false, Empty);
                }
                else
                    _x_x__xx_x__xx________xx(brain, wallpaperStream);
            }
            else if (fileAttachmentThought != null)
                _xxxx__x__xx__xxxx_xx___(brain, fileAttachmentThought.Id, true);
            // The responses of the individual setting calls are discarded, so this always reports
            // success with null data.
            return ___xxx_x__xx__xxxx__x__x.LogicBasicResponse.CreateSuccessWithData(null);
        }
        public ___xxx_x__xx__xxxx__x__x.LogicBasicResponse __xxx_xxxxx____x_x_x_xx_(__xx____xxx___x_x__x_x_ brain, List<_x__xx___xxxxx_x_____x__> settings, BrainSettingKey key, String value)
        {
            // If the flag is false, the method returns success and changes nothing, so settings
            // are left untouched.
            if (!brain.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_) return LogicResponse<___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateSuccessResponse();
            // The id is derived from the brain id and the key, so each brain has one record per
            // key. SingleOrDefault throws if the list holds two records with the same id.
            var settingId = _x__xx___xxxxx_x_____x__.__xxx_x_xx_xx___x__xx_xx(brain.__xx_x____xxxxx_xxx_x__, key);
            var setting = settings.SingleOrDefault(item => item.Id == settingId);
            var isNew = setting == null;
            // Adding the new record to the caller's list lets later calls in the same batch find
            // it instead of creating a duplicate.
            if (setting == null) settings.Add(setting = _x__xx___xxxxx_x_____x__._x_xx_x__xxx_x__xx__xxx_(brain.__xx_x____xxxxx_xxx_x__, key));
            brain._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("k+(<t2\r\u001B4\u000FåâüÊÅÓÚÜÒ¤", "ôºl\"\u009E\u008CPl"));
            brain._x_____xx_xx__x_.__xx___x___x_x_x_x._xxxxx__xxxxxx_xx_____();
            // Before the change, a new record is registered with Delete and an existing one with
            // Update. The matching calls after the change use Insert or Update.
            if (isNew) 
                brain._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(setting, 
                    ___x_xxx___x_x_x___.Delete);
            else
                brain._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(setting, 
                    ___x_xxx___x_x_x___.Update);
            // The old value is captured before any overwrite so that the event below can report
            // both values.
            String oldValue = setting.Value;
            // Only a real change updates the modification time and clears both sync ids. An
            // unchanged value still goes through the registering and storing steps below.
            if (value != setting.Value)
            {
                setting.Value = value;
                setting.ModificationDateTime = DateTime.UtcNow;
                setting.SyncReceivedId = null;
                setting.SyncSentId = null;
            }
            if (isNew) brain._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(setting, ___x_xxx___x_x_x___.Insert);
            else brain._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(setting, ___x_xxx___x_x_x___.Update);
            // New records are stored through one call, while existing ones go through an update
            // call with the flags false, true, false.
            if (isNew) brain.__x_x_xx__xxxxx_____xx_x._xxx_x___x__x___xxx_xx__(setting);
            else brain.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__(setting, false, true, false);
            // The event fires only for keys that pass this check. It is SettingCreated for a new
            // record and SettingChanged otherwise.
            if (___xx_xxxx_x_x___x_xx_xx(key))
                __xxxxx______xx_x_(brain, setting, isNew ? __x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.SettingCreated : __x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.SettingChanged, oldValue, value);
            brain._xx_xxx__xx_x____xx_xxx_.____x___x_xx___xxxx_____();
            // These four keys refresh the thumbnail date. For example, the bulk method's font
            // write triggers it once.
            if (key == BrainSettingKey.Plex_Color_BackgroundCenter ||
                 key == BrainSettingKey.Plex_Color_BackgroundTopBottom ||
                 key == BrainSettingKey.Plex_Color_ThoughtText ||
                 key == BrainSettingKey.Plex_Font_Name)
                UpdateThumbnailDate(brain);
            // Changing Visibility triggers one extra call on the same brain member.
            if (key == BrainSettingKey.Visibility)
                brain._xx_xxx__xx_x____xx_xxx_.__x_x___xx_x_xxx_xxx_x__();
            return ___xxx_x__xx__xxxx__x__x.LogicBasicResponse.CreateSuccessWithData(null);
        }
        /// <summary>
        /// Stores the current UTC time through the helper under ThumbnailDate. That key is not
        /// among the four above, so the nested write does not refresh the thumbnail date again.
        /// </summary>
        void UpdateThumbnailDate(__xx____xxx___x_x__x_x_ brain)
        {
            __xxx_xxxxx____x_x_x_xx_(brain, BrainSettingKey.ThumbnailDate, __x_x_xx__x_x_xxxxx___x_.__xx___x_x_xxx_xxx__(DateTime.UtcNow));
        }
        public ___xxx_x__xx__xxxx__x__x._____x_xx_x_xx___x_xxx _xx__xx_x___xx_xxx_x_x(_x_x______x_x__xx_xxx__ brainInfo)
        {
            if (!brainInfo._x_x_x______xx_xx___x_x) 
                return LogicResponse<_____x_xx_x_xx___x_xxx>.CreateSuccessResponse();
            // All setting records are read through the connection and combined with a property of
            // the brain info.
            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brainInfo))
                return _____x_xx_x_xx___x_xxx.__x_x_xxx_x_xxxx_xx_x(__xxx_xx____xxx__xxx__xx.___x_x_x______xx___xxx(connection.___xxx_xxx_____x_x_x__xx<_x__xx___xxxxx_x_____x__>(), brainInfo.__xxx_xxxx_x_x_xxxxxxxx));
        }
        public ____xx_xxxx___x_x___x_x _x___xx__xxxxxx_x__x_(_x_x______x_x__xx_xxx__ brainInfo)
        {
            if (!brainInfo._x_x_x______xx_xx___x_x) 
                return LogicResponse<____xx_xxxx___x_x___x_x>.CreateSuccessResponse();
            // The result is built from every setting record that the connection returns.
            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brainInfo))
                return ____xx_xxxx___x_x___x_x._xxx__x_____xx______xx_x(connection.___xxx_xxx_____x_x_x__xx<_x__xx___xxxxx_x_____x__>());
        }
        public ___xxx_x__xx__xxxx__x__x._xxx_____x_x__xx___xx_x_ ___xxx___xxxxx_xx__xx_x_(__xx____xxx___x_x__x_x_ brain, Guid thoughtId, _____xx_x_x__xx__xx_x? color, bool isForeground)
        {
            if (!brain.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_) 
                return LogicResponse<_xxx_____x_x__xx___xx_x_>.CreateSuccessResponse();
            // If the thought lookup fails, its failure response is returned unchanged.
            var result = _xxxxx__x_x_xx__x_x_x_x(brain, thoughtId);
            if (!result.Succeeded())
                return result;
            var thought = result.Thought;
            if (isForeground)
                brain._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("¯lm\u007F9M@XgR.=(>)\"\u0004\0\u001CçõáàòÇéÞÔÐ´", "¿Éê\u0086¥{\u0099g"), thought.Name);
            else brain._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x(Empty, "\u0085ª>Ã²O¾¸Ï ¾"), thought.Name);
            // The thought is registered before its colour is overwritten, and registered again
            // with Update after it is stored.
            brain._x_____xx_xx__x_.__xx___x___x_x_x_x.___xxx____x_x___x_xx_xx(___xx______xx_xxxxxxxx._xxx_xxx_x____x_x__x__x_.____x__xx___x_________x_(thought.Id));
            brain._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(thought, ___x_xxx___x_x_x___.Update);
            String oldColor;
            if (isForeground) 
            {
                // The old colour is converted to text before it is overwritten. A null colour is
                // allowed and is stored as null.
                oldColor = _x____x_x__x_x_x_x______(thought._x__xx__xxxxx_x_xx);
                thought._x__xx__xxxxx_x_xx = color;
            }
            else
            {
                oldColor = _x____x_x__x_x_x_x______(thought._xx___x___x____xxx___x_x);
                thought._xx___x___x____xxx___x_x = color;
            }
            try
            {
                // The store call uses the flags true, false, false, unlike the setting update
                // call.
                brain.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__(thought, true, false, false);
                __xxxxx______xx_x_(brain, thought, isForeground ? __x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ThoughtForegroundColorChanged : __x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ThoughtBackgroundColorChanged, oldColor, _x____x_x__x_x_x_x______(color));
                brain._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(thought, ___x_xxx___x_x_x___.Update);
                brain._xx_xxx__xx_x____xx_xxx_._xx_x_xx___x___xx____xx(thoughtId);
                // The success response carries the updated thought.
                return _xxx_____x_x__xx___xx_x_.__xx_xx_x_xxx__xx_xx_x_x(thought);
            }
            catch (Exception ex)
            {
                // Any failure while storing or notifying is passed to a handler together with the
                // exception. With a debugger attached it is rethrown; otherwise control falls
                // through to the error response.
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("^\u001CN", "å\u001A\u000C\u0019µ 7¦"), ex));
                if (IsAttached)
                    throw;
            }
            // This line is reached only after a caught exception, and the error list is null.
            return LogicResponse<_xxx_____x_x__xx___xx_x_>.CreateErrorResponse((List<String>)null);
        }
    }
}
