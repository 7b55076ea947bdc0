/*
 * Holds two unrelated helpers. AttachmentScriptHandler stores script strings under generated
 * GUIDs. A caller registers a script, keeps the returned id to remove it later, and can ask for
 * all scripts joined into one string. OemEdition derives layout sizes, font sizes and a banner
 * source from whether the current edition equals OemEditionId. It also lets a device model from a
 * fixed list of six set the override edition and a static flag. Both classes decode their literals
 * with the same XOR routine.
 */
using System.Collections.Generic;
using WelreLio.__xx_xx__x____xxxxxx_x_x.____x___xxxxx_x_xx_xxxx.__x___x_xx_xxxx_x_x_x_x;
using WelreLio.__xx_xx__x____xxxxxx_x_x.____x___xxxxx_x_xx_xxxx.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using System;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class AttachmentScriptHandler
    {
        /// <summary>
        /// Keys are fresh GUIDs, so the same script can be stored several times under different
        /// ids.
        /// </summary>
        private Dictionary<Guid, string> _handledScripts = new Dictionary<Guid, string>();

        public bool IsHandlingScripts()
        {
            return _handledScripts.Count > 0;
        }

        /// <summary>
        /// Each script is prefixed with the same decoded separator, in the dictionary's enumeration
        /// order. With nothing registered, the result is an empty string.
        /// </summary>
        public string GetCombinedHandledScript()
        {
            string text = "";
            foreach (string item in _handledScripts.Values)
            {
                text = text + Decode("\u0085»½", "µNT7") + item;
            }
            return text;
        }

        /// <summary>
        /// Always adds a new entry, so registering an identical script twice gives two ids and two
        /// copies in the combined script.
        /// </summary>
        public Guid RegisterScript(string script)
        {
            Guid guid = Guid.NewGuid();
            _handledScripts[guid] = script;
            return guid;
        }

        /// <summary>
        /// Ids that are not registered are ignored.
        /// </summary>
        public void RemoveScript(Guid id)
        {
            if (_handledScripts.ContainsKey(id))
            {
                _handledScripts.Remove(id);
            }
        }

        /// <summary>
        /// Compares by string value and scans every entry, so the cost grows with the number of
        /// registered scripts.
        /// </summary>
        public bool IsScriptHandled(string script)
        {
            return _handledScripts.ContainsValue(script);
        }
        /// <summary>
        /// Each character is XORed with (seed + 7·i) mod 255, where seed is the sum of the key's
        /// first four characters; applying the same key twice restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i=0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    public class OemEdition
    {
        public const string OemEditionId = "ACR-2020-1";

        private const string ModelGa401Ivc = "GA401IVC";

        private const string ModelGz301Vvc = "GZ301VVC";

        private const string ModelGz301Vuc = "GZ301VUC";

        private const string ModelGz301Vfc = "GZ301VFC";

        private const string ModelGz301Vjc = "GZ301VJC";

        private const string ModelGz301Vic = "GZ301VIC";

        private static readonly string[] SupportedModels = new string[6] { ModelGa401Ivc, ModelGz301Vvc, ModelGz301Vuc, ModelGz301Vfc, ModelGz301Vjc, ModelGz301Vic };

        /// <summary>
        /// Set by ApplyForDeviceModel when one of the supported models matches.
        /// </summary>
        public static string OverrideEdition { get; set; }

        /// <summary>
        /// Every edition-dependent property compares this value with OemEditionId, so they all
        /// switch together.
        /// </summary>
        public static string Edition {
            get {
                return __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_x__x_xxx____x_xxx_x;
            }
        }

        /// <summary>
        /// Inserts a decoded separator and the edition before the last dot. For example,
        /// "report.v2.pdf" becomes "report.v2" + separator + edition + ".pdf". With no dot, a
        /// decoded separator and the edition are appended at the end; with a null or empty edition,
        /// the name is returned unchanged.
        /// </summary>
        public static string AppendEdition(string fileName)
        {
            if (string.IsNullOrEmpty(Edition))
            {
                return fileName;
            }
            int num = fileName.LastIndexOf('.');
            if (num == -1)
            {
                return fileName + Decode("ö", "\"\u0083(\u000B'À6Ôà") + Edition;
            }
            string arg = fileName.Substring(0, num);
            string text = fileName.Substring(num);
            return arg + Decode("\u009D", "\"\u0089È?oYo§Å?\u0003") + Edition + text;
        }

        /// <summary>
        /// 23 for the OEM edition and 132 for any other edition.
        /// </summary>
        public static int TopMargin
        {
            get
            {
                if (!(Edition == OemEditionId))
                {
                    return 132;
                }
                return 23;
            }
        }

        /// <summary>
        /// The OEM edition has its own value of 30; other editions reuse TopMargin, so both margins
        /// are 132 there.
        /// </summary>
        public static int ContentTopMargin
        {
            get
            {
                if (Edition == OemEditionId)
                {
                    return 30;
                }
                return TopMargin;
            }
        }

        /// <summary>
        /// OEM panels are 220 wide by 670 high (see PanelHeight); other editions use 125 by 165.
        /// </summary>
        public static int PanelWidth
        {
            get
            {
                if (!(Edition == OemEditionId))
                {
                    return 125;
                }
                return 220;
            }
        }

        public static int PanelHeight
        {
            get
            {
                if (!(Edition == OemEditionId))
                {
                    return 165;
                }
                return 670;
            }
        }

        public static Xwt.Drawing.Color BackgroundColor => Xwt.Drawing.Colors.White;

        /// <summary>
        /// The OEM edition gets a fixed decoded value; other editions look up localized text by a
        /// decoded key and append a decoded suffix.
        /// </summary>
        public static string BannerSource
        {
            get
            {
                if (Edition == OemEditionId)
                {
                    return Decode("ò¥", ";\f\u00BFö\u0080Ñ3");
                }
                return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("øª«½·¸È¬\u0096\u0094v~?NzT^]T,", ")\u0014=BC}\u0091"), 0, false) + Decode("\r", "");
            }
        }

        /// <summary>
        /// 24 for the OEM edition and 16 otherwise; SmallFontSize is 12 in either case.
        /// </summary>
        public static int FontSize => (!(Edition == OemEditionId)) ? 16 : 24;

        public static int SmallFontSize => (Edition != OemEditionId) ? 12 : 12;

        /// <summary>
        /// IsOemEdition and UsesOemLayout run the same test, so they always agree.
        /// </summary>
        public static bool IsOemEdition => Edition == OemEditionId;

        public static bool UsesOemLayout => Edition == OemEditionId;

        /// <summary>
        /// Returns -1 outside the OEM edition; inside it, FixedWidth and FixedHeight give 368 by
        /// 698.
        /// </summary>
        public static int FixedWidth
        {
            get
            {
                if (Edition != OemEditionId)
                {
                    return -1;
                }
                return 368;
            }
        }

        public static int FixedHeight
        {
            get
            {
                if (Edition != OemEditionId)
                {
                    return -1;
                }
                return 698;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the six supported models; any other value, including
        /// null, changes nothing. Nothing here undoes a match.
        /// </summary>
        public static void ApplyForDeviceModel(string model)
        {
            if (System.Linq.Enumerable.Contains(SupportedModels, model))
            {
                OverrideEdition = "ACR-2020-1";
                WelreLio.__xx__x___x_xxxx____x_x.__x_xx_x__xx___x_x___x__._x_xx___xxx_x____x____x_ = true;
            }
        }
        /// <summary>
        /// Same XOR decoding as in AttachmentScriptHandler, keyed by the sum of the key's first
        /// four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i=0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
