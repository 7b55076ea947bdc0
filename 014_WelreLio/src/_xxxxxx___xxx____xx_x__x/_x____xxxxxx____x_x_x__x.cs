/*
 * Turns calls into events for the UI layer: message boxes, choice prompts, a forwarded
 * notification, and a signal for whether any item is visible. The choice prompt returns whatever a
 * handler wrote into the shared event args, which works because event handlers run synchronously
 * before the method continues. Visibility is kept as a set of ids, and only a change between empty
 * and non-empty raises its event. Feature checks either throw when the restriction flag is set or
 * show a message built from text lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class _x____xxxxxx____x_x_x__x
    {
        public event EventHandler<______x______xx_x_____xx> _x_____xxxxx_x_x__xxxxx;
        public event EventHandler<__xxx__xxxx_x_xx__xxxx__> _____xxx___x____x__x__;
        public event EventHandler<__xxx__xxxx_x_xx__xxxx__> _x_xx__x_x_xx_xx__x_xxx;

        public event EventHandler<bool> _xx_xxx_xx_x___x__xx__x;

        /// <summary>
        /// A set, so repeated visible reports for one id count once.
        /// </summary>
        private readonly HashSet<Guid> _visibleIds = new HashSet<Guid>();

        public bool ___x_____x__x___x_x_ { get; set; }

        /// <summary>
        /// Single-button variant whose button label comes from a text lookup; nothing is raised
        /// when no handler is attached.
        /// </summary>
        public void __xxx_xx_xx_xxxxxxx___xx(string title, string message)
        {
            _____xxx___x____x__x__?.Invoke(
                this,
                new __xxx__xxxx_x_xx__xxxx__(title, message, new[] { __x____x____x___xxx__x_x.GetText(DecodeString("", ""), 0, false) }));
        }

        public void __xxx_xx_xx_xxxxxxx___xx(string title, string message, params string[] buttons)
        {
            _____xxx___x____x__x__?.Invoke(this, new __xxx__xxxx_x_xx__xxxx__(title, message, buttons));
        }

        /// <summary>
        /// Handlers answer by setting the result on the args; with no subscriber, the args' initial
        /// value is returned.
        /// </summary>
        public string __xxx_______xx_x_x___x_(string title, string message, params string[] options)
        {
            var args = new __xxx__xxxx_x_xx__xxxx__(title, message, options);
            _x_xx__x_x_xx_xx__x_xxx?.Invoke(this, args);
            return args.__xx_x______x_x__xx_xx_x;
        }

        /// <summary>
        /// Example: with the set empty, reporting id A visible grows the count from 0 to 1 and
        /// raises true; reporting A again leaves it at 1 and raises nothing; hiding A drops it to 0
        /// and raises false.
        /// </summary>
        public void _xxxxx___xx__xx_xx____x(Guid id, bool visible)
        {
            if (visible)
            {
                int prev = _visibleIds.Count;
                _visibleIds.Add(id);
                int after = _visibleIds.Count;
                if (prev == 0 && after > 0)
                {
                    _xx_xxx_xx_x___x__xx__x?.Invoke(this, true);
                }
            }
            else if (!visible)
            {
                int prev = _visibleIds.Count;
                if (_visibleIds.Contains(id))
                    _visibleIds.Remove(id);
                int after = _visibleIds.Count;
                // The after != prev check keeps a hide for an unknown id, while the set is already
                // empty, from raising false again.
                if (after != prev && after == 0)
                {
                    _xx_xxx_xx_x___x__xx__x?.Invoke(this, false);
                }
            }
        }

        public void __x__xx___xx______xx_x(______x______xx_x_____xx args)
        {
            _x_____xxxxx_x_x__xxxxx?.Invoke(this, args);
        }

        /// <summary>
        /// With the restriction flag on, no message is shown and the caller gets
        /// FeatureRestrictedException instead.
        /// </summary>
        public void _xx___xx___xx_xxxxxxx_xx(___x_xx_x___xxx_x__xxxx_.__xxxxxx_xx__x_x_x____x feature)
        {
            if (___x_____x__x___x_x_)
            {
                throw new FeatureRestrictedException(feature);
            }

            string message;
            // Stays null in all cases but one; concatenating null leaves the message text
            // unchanged.
            string suffix = null;
            switch (feature)
            {
                case ___x_xx_x___xxx_x__xxxx_.__xxxxxx_xx__x_x_x____x.TypesAndTags:
                    message = DecodeString("DesignerHelper_RequireTags", "_j@¿¥\u0089ü");
                    break;
                case ___x_xx_x___xxx_x__xxxx_.__xxxxxx_xx__x_x_x____x.FileAttachments:
                    message = DecodeString("DesignerHelper_RequireFileAttachments", "<v£\u0098Í<2Å\u0084Ì");
                    break;
                case ___x_xx_x___xxx_x__xxxx_.__xxxxxx_xx__x_x_x____x.MultipleAttachments:
                    message = DecodeString("ÈçùÆïÕÑË¯¢ºõ¯\u009C\u009C\u0083\u0097vaqZV]QTV()=.\u0012!\u0001&\u000Fë", "\u007F1¼!\u009D¯\u0018I*QôÀÑ");
                    break;
                case ___x_xx_x___xxx_x__xxxx_.__xxxxxx_xx__x_x_x____x.FileAttachmentsMovedToDesktop:
                    message = DecodeString("DesignerHelper_FileAttachmentsMovedToDesktop", "±²Ú/ú]^Ñ");
                    suffix = DecodeString("¼", "B\u009EúÀ\u00A0") + __x____x____x___xxx__x_x.GetText(DecodeString("", ""), 0, false);
                    break;

                // Any feature value without a case ends here with a generic exception that
                // includes that value.
                default:
                    throw new Exception(DecodeString("NotSupportedException", "t8Ü\u0016-ô\u0087Æ") + $"{feature}");
            }

            // The title and the message are each looked up separately, and the suffix is appended
            // to the looked-up message afterwards.
            __xxx_xx_xx_xxxxxxx___xx(
                __x____x____x___xxx__x_x.GetText(DecodeString("áÜÐÙ\u0086®¸¬¶\u0089\u0083Ú®smcy{Cy[k0&", "á´ç)>"), 0, false),
                __x____x____x___xxx__x_x.GetText(message, 0, false) + suffix);
        }

        /// <summary>
        /// Same routine as in the attachment wrapper: needs a key of four or more characters and
        /// XORs each character with (k + 7*i) % 255, where k sums the first four key characters.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = encoded.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (k + i * 7) % 255);
            }
            return new string(c);
        }
    }
}
