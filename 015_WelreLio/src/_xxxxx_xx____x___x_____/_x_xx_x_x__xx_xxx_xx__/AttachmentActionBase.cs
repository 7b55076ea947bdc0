/*
 * Base for attachment actions, with static lookups for the current attachment source and a helper
 * that turns an attachment into edit text and an import mode. CurrentAttachmentSource prefers one
 * source and falls back to a second. HasAttachmentSource checks a flag before it checks either
 * source, and IsAttachmentSourceEnabled builds on both properties.
 */
using System;
using WelreLio.__x___x__x__x___xxx_x.___x__x___xx_x__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio.__x___x__x__x___xxx_x._xx__x_x_____x_x_x_xx;
using SkiaSharp;


namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    public abstract class AttachmentActionBase : __xx_xxx___xx__xx_x___
    {

        /// <summary>
        /// Returns the first source when it is non-null, and otherwise the second, which may itself
        /// be null.
        /// </summary>
        public static IAttachmentSource CurrentAttachmentSource
        {
            get
            {
                var file = __x___xx_x__xx_x_xx___xx.___x_x__x_xxxxxx__xxx___;
                if (file != null)
                    return file;

                return __xx____xx_x_xxxx__xx__x._x__xx_xxx_xx_x______xxx;
            }
        }

        /// <summary>
        /// False whenever the leading flag is set, whatever the sources hold. Otherwise it is true
        /// if the first source exists or the second flag is true.
        /// </summary>
        public static bool HasAttachmentSource
        {
            get
            {
                if (_xx____xx_xx_x_xxx__x___.___xxxxx__xxx_x_xx_x_x__)
                    return false;

                return (__x___xx_x__xx_x_xx___xx.___x_x__x_xxxxxx__xxx___ != null ||
                    __xx____xx_x_xxxx__xx__x._x_x_x____xx_xx___xxxx__);
            }
        }

        /// <summary>
        /// The &amp;&amp; stops at HasAttachmentSource, so CurrentAttachmentSource is read only
        /// when a source is expected. Its two properties are then passed to a check on another
        /// object.
        /// </summary>
        public static bool IsAttachmentSourceEnabled
        {
            get
            {
                return (HasAttachmentSource && true == 
                    (__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx as __xx___x_x_x_x_xxxxxx_).
                    _____xxx____x_x___xx___(
                    CurrentAttachmentSource._x__xxx_____x___xx_xx___,
                        CurrentAttachmentSource.Id));
            }
        }

        /// <summary>
        /// Both outputs get defaults first, so every path that returns has set them.
        /// </summary>
        protected void GetEditContent(
            AttachmentFileInfo attachment,
            bool allowMultiLine,
            out string? text,
            out ImportSource editMode)
        {
            text = "";
            editMode = ImportSource.SingleLine;

            // The two path-based types give the file path, and they use multi-line mode only when
            // allowMultiLine is set.
            if (attachment.Type ==
                 ____xxx_xx__xxxx___x__xx.____x_x___xx____x________ ||
                attachment.Type ==
                 ____xxx_xx__xxxx___x__xx.__x__xxx___x_x_____xxxx_)
            {
                text = attachment.FilePath;

                editMode = allowMultiLine ?
                    ImportSource.MultiLine :
                    ImportSource.SingleLine;
            }
            else if (attachment.Type ==
                 ____xxx_xx__xxxx___x__xx._x_x_x__x___x_xxxx)
            {
                text = attachment.Location;
                editMode = ImportSource.Object;
            }
            else
                throw new Exception($"{AttachmentActionBase.DecodeString("tFJNM!(&<\u0004G\u000F\u0001\u0008âéùõúÈÙ\u0094Ï»¹µíþ", "")}{attachment.Type}");

        }
        /// <summary>
        /// Builds a seed by adding the first four key chars, so the key needs at least four
        /// characters. Each char is XORed with (seed + 7*i) mod 255. With a seed of 100, i=2 uses
        /// the mask 114.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {  //string 'xor'
            char seed = (char)(key[0] + key[1] +
             key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }


}
