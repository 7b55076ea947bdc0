/*
 * Wraps an attachment model together with a preview string, exposing the attachment's type, ids,
 * name, location and source kind as read-only properties that read straight from it. The preview
 * has two layers: a base value set by the constructor or the preview setter, and an optional
 * override that wins on read whenever it is non-null. A display property picks the location for
 * external links and the effective preview for every other type, and ToString joins labels with
 * these values.
 */
using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class _____xx_xx__x_x_xx__x__
    {
        /// <summary>
        /// Every pass-through property reads this field, so after the parameterless constructor it
        /// must be assigned before any of them is read, or they throw NullReferenceException.
        /// </summary>
        private WelreLio.Core.Model.Attachment _item;
        private string _preview;
        private string _previewOverride;

        public WelreLio.Core.Model.Attachment _____x_____xxx_x_x____x
        {
            get { return _item; }
            set
            {
                _item = value;
            }
        }

        public WelreLio.Core.Model.AttachmentType _x_x_xxxx_xx_xx__x_x_xxx
        {
            get { return _item.Type; }
        }

        public Guid _x_xx_x_x__xxxxxxx_xxxxx
        {
            get { return _item.Id; }
        }

        public Guid __x_x__xxxx_xxx_xxxx__
        {
            get { return _item.SourceId; }
        }

        public string _xx__xx_x_xx_x_x_xxxxxxx
        {
            get { return _item.Name; }
        }

        public string _x__x_xx_xxxxx__x_______
        {
            get { return _item.Location; }
        }

        public string _x_xx_xx_x_xxx_xx_xx__
        {
            get
            {
                // External links show their location; every other type shows the effective
                // preview, so setting an override changes this value too.
                if (_x_x_xxxx_xx_xx__x_x_xxx != WelreLio.Core.Model.AttachmentType.ExternalLink) return _____x___xx_x__x_xx_xxxx; else return _x__x_xx_xxxxx__x_______;
            }
        }

        public WelreLio.Core.Model.Attachment.SourceKind __xx____xx_x_x_____xxx__
        {
            get { return _item.SourceType; }
        }

        /// <summary>
        /// Reads return the override when it is non-null, else the base preview; writes touch only
        /// the base, so an active override keeps hiding a newly set value.
        /// </summary>
        public string _____x___xx_x__x_xx_xxxx
        {
            get { return _previewOverride ?? _preview; }
            set { _preview = value; }
        }

        /// <summary>
        /// Base preview as stored, ignoring any override.
        /// </summary>
        public string _x__xxx_xxxxx_x____x__x
        {
            get { return _preview; }
        }

        /// <summary>
        /// Passing null clears the override, and reads fall back to the base preview.
        /// </summary>
        public void ____x_______x______x__x_(string previewOverride)
        {
            _previewOverride = previewOverride;
        }

        public override string ToString()
        {
            return String.Concat(DecodeString("", "PHS8"), $"{_____x_____xxx_x_x____x}",
                DecodeString("ßÚVp`r#", "IQ$5Ëupñ!ý"), $"{_x_x_xxxx_xx_xx__x_x_xxx}",
                DecodeString("çò\u0090\u0084Ú", "*\u000BÆÏÅT¿³\u0008MjÒ\u0087ëMg"), $"{_x_xx_x_x__xxxxxxx_xxxxx}",
                DecodeString("CV.ëþàúÅîÊ\u0088", "X\u008Cö\u0093\u0017ÐHwÙÜ/UÂ\u000C"), $"{__x_x__xxxx_xxx_xxxx__}",
                DecodeString("ÏÊ¿\u0099mb3", "\u001CµÍD\u0010çÏ-´"), _xx__xx_x_xx_x_x_xxxxxxx,
                DecodeString("", "ºÖÒÒÅAÇh,\u0081"), _x__x_xx_xxxxx__x_______,
                DecodeString("\u0018\u001B\u0011&%%=\u00008\n\näµ", ""), $"{__xx____xx_x_x_____xxx__}",
                DecodeString("U\u00A0ËáöýÏìØÔÚ\u0096¬\u00A0³ß", "ÔMåq/ÏLÀ¾\u009A"), _____x___xx_x__x_xx_xxxx,
                DecodeString("Ï", ""));
        }

        public _____xx_xx__x_x_xx__x__() { }

        public _____xx_xx__x_x_xx__x__(WelreLio.Core.Model.Attachment item, string preview)
        {
            _item = item;
            _____x___xx_x__x_xx_xxxx = preview;
        }

        /// <summary>
        /// Needs a key of at least four characters; k is their sum, and each character is XORed
        /// with (k + 7*i) % 255, because % binds tighter than ^, so running it twice with the same
        /// key restores the input.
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
