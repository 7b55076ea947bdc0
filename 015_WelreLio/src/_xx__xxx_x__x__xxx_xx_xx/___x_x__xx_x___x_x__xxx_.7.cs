/*
 * Part of a VBox-based notes editor that builds a text for a note and passes it to
 * _x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx. _xx_x__x__xx__x___x___x_ picks one of two forms.
 * One comes from ___x__xxxx______x_x_xx and is built around the note's _x_x___xx__x_xxxxx_x_x_
 * field. The other is built around urlThought, a value computed from members of
 * _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_. Both forms end with the type text from
 * _xxxxx__xx_xxx_x_xxx_xx. The file also declares static state shared by every instance: a logger,
 * a compiled URL regex, two dictionaries, and small private types.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using Ixlerio;
using Ixlerio._x_xxx__xxx___x_x;
using WelreLio.__x___x_x___xxx_xxx__x;
using WelreLio.__x___x_x___xxx_xxx__x.__x_xxxx__x_xx_xxxxx___;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx.__x_xxxxx_x_xx_x_xx_x;
using WelreLio.___x_xx_x_xx_x__xxxx__x__.__xx___xx__x_x____x;
using WelreLio.___x_xx_x_xx_x__xxxx__x__.__x_xxxx__x__xx______;
using WelreLio.___x_xx_x_xx_x__xxxx__x__.___xxx_x_x__x_x_x_;
using WelreLio.____x___xxxxx_x_xx_xxxx.____x_x_xxxxx____xx_x_;
using WelreLio.____x___xxxxx_x_xx_xxxx.__x__x___xx_xxx_x_xx_x_;
using WelreLio.___x_xx_x_xx_x__xxxx__x__.__xxx___x___x____x_x_;
using System.Text.RegularExpressions;
using _xx___xxxx_xxxxx______x;
using Xwt;
using _xx_xxxx_x_xxxxxxx___x;
using _x__xxx_x_____xx_xx_x;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WelreLio.__x____x__x_xx_xxxx_xxx;
using WelreLio.___x_xx_x_xx_x__xxxx__x__;
using __x____x__x_xx_xxxx_xxx.____x_xxxx_xxx__x_____;
using WelreLio.__x___x_x___xxx_xxx__x.__xxx___xxx___xx;
using WelreLio.__x___x_x___xxx_xxx__x.__xxx__x__x____xxxx;



namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class ___x_x__xx_x___x_x__xxx_ : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Returns without doing anything when note is null. Otherwise it makes exactly one call to
        /// ____xx_x__xxxx_xx_xx_xx and discards that call's out value.
        /// </summary>
        public void _xx_x__x__xx__x___x___x_(__x_____x_x__xx_x___ note, bool useBelleRen)
        {
            if (note == null)
                return;

            // Starting empty means that when the flag below is false, the check at the branch
            // sends control to the first form.
            string urlThought = "";
            if (_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
                urlThought = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, false);

            // The non-short-circuit | evaluates both bools. A true useBelleRen forces the
            // ___x__xxxx______x_x_xx form even when urlThought is non-empty.
            if (String.IsNullOrEmpty(urlThought) | useBelleRen)
                _x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx(___x__xxxx______x_x_xx(note), out _);
            else
                _x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx
                    (___xx_x___xxxxx___x_x_("\u0012", "") + urlThought + ___xx_x___xxxxx___x_x_("\r\u007F", "¿\u001B\u0083ñ\\ ³¢Wn") + _xxxxx__xx_xxx_x_xxx_xx(note) + ___xx_x___xxxxx___x_x_("G", "\u0095\u001Bb[¥hwU¿\u007Fº=Ò")
                    , out _);
        }

        /// <summary>
        /// Concatenates five parts in order: a prefix literal, the static call's result on the note
        /// field, a separator, the note type text, and a suffix. Each literal part is produced by
        /// ___xx_x___xxxxx___x_x_ from two string arguments.
        /// </summary>
        public string ___x__xxxx______x_x_xx(__x_____x_x__xx_x___ note)
        {
            return ___xx_x___xxxxx___x_x_("µ", "") + Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___._____x___x_xxx__x___x_(note._x_x___xx__x_xxxxx_x_x_, true) + ___xx_x___xxxxx___x_x_("û\u0085", "Í\\J2¬ã\u009D\u0014í") + _xxxxx__xx_xxx_x_xxx_xx(note) + ___xx_x___xxxxx___x_x_("\u000B", "");
        }

        /// <summary>
        /// Resolves an INativeClientUtilities instance through a generic lookup on every call, then
        /// forwards folder to it and returns that result unchanged.
        /// </summary>
        public string ____xxxxxxx_xxx_x___xxxx(long folder)
        {
            return __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<INativeClientUtilities>()._x_x__x__xxx__xx_xx_xxxx(folder);
        }
        /// <summary>
        /// Casts note to _x_xxx___x_xxxxxx__xxxxx, so a note of any other type throws
        /// InvalidCastException.
        /// </summary>
        private string _xxxxx__xx_xxx_x_xxx_xx(__x_____x_x__xx_x___ note)
        {
            string type;
            // When BrainId equals that member, the second argument is null and the flag is false.
            // Otherwise the helper gets the value from _x_x_x___x__x_xx__xx__x and true.
            if (((_x_xxx___x_xxxxxx__xxxxx)note).BrainId == _x_x_x__x_xxxxx______x_.__xxx____x_xx___x_xx_xx_)
                type = _x_x_x__x_xxxxx______x_._xx_______xxx_xx_xx_xxxx(note, null, false);
            else
                type = _x_x_x__x_xxxxx______x_._xx_______xxx_xx_xx_xxxx(note, _x_x_x___x__x_xx__xx__x._xxxx___x_x__xxx_x_xx_xx(_x_x_x__x_xxxxx______x_), true);
            return type;
        }




        /// <summary>
        /// Created once, during static initialisation of the class.
        /// </summary>
        private static readonly ILogger _xx__x_xx_______x___xx_ = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(___xx_x___xxxxx___x_x_("", "ëw¨\u000E§²%<"));
        private static bool ___xxx_xx__x__x____x___ = false;
        /// <summary>
        /// Matches an http, ftp or https scheme, then dot-separated host segments of word
        /// characters or hyphens. An optional trailing run follows, which must end in a character
        /// other than '.' or ','.
        /// </summary>
        private static readonly string __xxxx__x_xx__x___x__xx_ = @"(http|ftp|https):\/\/[\w-]+(\.[\w-]+)+([\w.,@?^=%&amp;:\/~+#-]*[\w@?^=%&amp;\/~+#-])";
        /// <summary>
        /// RegexOptions.Compiled makes construction slower in exchange for faster repeated
        /// matching.
        /// </summary>
        private static readonly Regex __xx__xxx_xxx_x_xx_x_x_ = new Regex(__xxxx__x_xx__x___x__xx_, RegexOptions.Compiled);
        /// <summary>
        /// Static, so entries persist across all editor instances for the life of the process. Each
        /// key pairs a Guid with an int and maps to a DateTime and an int.
        /// </summary>
        private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> _x__xxxx_x__x__xx_xx_x_ = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();
        private static Dictionary<Guid, _x____x_xx__x____xx____> __x__xx_x_x___xx___xx___ = new Dictionary<Guid, _x____x_xx__x____xx____>();

        private static readonly string __x_______x_x____xx_x = ___xx_x___xxxxx___x_x_("!\"7:\u0001\u0018", "ô;ÒE");

        #region Private Classes
        /// <summary>
        /// Holds an id, a scale and a value, none of which can change after construction.
        /// </summary>
        private class _xxx__x__x__xxxxxxxxx___
        {
            public readonly Guid _x_x____xx_x_xxxx__xx__;
            public readonly float _xxx_____xxx_xx__xxxx_xx;
            public readonly float _x__xxxxx___xx_xx_x____;
            public readonly DateTime ___x__xx___xxx__x_xxxx_x;

            public _xxx__x__x__xxxxxxxxx___(Guid id, float scale, float value)
            {
                // The timestamp is taken in UTC when the object is constructed, not when it is
                // first used.
                ___x__xx___xxx__x_xxxx_x = DateTime.UtcNow;
                _x_x____xx_x_xxxx__xx__ = id;
                _xxx_____xxx_xx__xxxx_xx = scale;
                _x__xxxxx___xx_xx_x____ = value;
            }
        }
        /// <summary>
        /// Explicit values 0 to 3 keep the numbers fixed if members are reordered.
        /// </summary>
        internal enum __xx_____xxxx_x_x_xx__xx
        {
            _x_xxx__x_x__xxxx_x_xxx_ = 0,
            _xxxxxxxxxx_xxxx__xxx_x = 1,
            _x_xx_xxx_x_x_x_xxxx____ = 2,
            ____x___x__xx_xx_xx_x_ = 3,
        };

        /// <summary>
        /// Explicit values 0 to 5 keep the numbers fixed if members are reordered.
        /// </summary>
        private enum _xxxxxx_xx__xxx___xxx__
        {
            _x__x___x_x___x____x__ = 0,
            __x_x___x__x__x__xxx___ = 1,
            _____xx_xx_x_xx_xxx_xx_x = 2,
            ______x_x__x_xx_x___ = 3,
            _x_______x_xxx_xxx__x_xx = 4,
            _xx____xx___x_x__x_xx___ = 5,
        }

        #endregion

    }

}
