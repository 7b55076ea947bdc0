/*
 * Supplies attachment helpers shared by command classes. CurrentAttachmentSource picks a source,
 * using ___xxx____xx_x__x___x when it has one and otherwise falling back to _x__x_xx_xx_xx_xx___.
 * HasAttachmentSource and HasAttachmentPermission build on that choice and act as gates.
 * GetAttachmentLocation maps an attachment's kind to a location string and a storage choice. For
 * any kind it does not handle, it throws an exception whose message comes from DecodeString.
 */
using WelreLio._x__x_xxxxx_xxx_x_x__xx.____xx_x_xx___x_xxxxx_xx_;
using WelreLio._x__x_xxxxx_xxx_x_x__xx.____xxxxx__x___x______xx_;
using WelreLio.___xx__xx_____x______x;
using WelreLio._x___xx_x_xx___x_x_xxxx.___xxxx___x___x_x__xx;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.____x___x___x_x_____x_;
using WelreLio._x_____xxx_x__xx_xx___.__x__xx_x___xx__x_;
using WelreLio._x_x___xx_x____xxx_x_x__;
using WelreLio._x_x__x__x_xx_x_x______x;
using WelreLio._____xx___x__xxx___x.___xxx_x___xxx___x;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xx__xxx_xxx___xx_xx_x;
using System;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
    public abstract class AttachmentCommandBase : ______x_x___x_x___x_
    {
        /// <summary>
        /// The first source takes priority whenever it is non-null. The fallback is returned as is
        /// and may itself be null.
        /// </summary>
        public static IAttachmentSource CurrentAttachmentSource
        {
            get
            {
                if (___xxx____xx_x__x___x.______xx_x_x__x___x_xx != null)
                {
                    return ___xxx____xx_x__x___x.______xx_x_x__x___x_xx;
                }

                return _x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_;
            }
        }

        public static bool HasAttachmentSource
        {
            get
            {
                // While this flag is set, no source is reported, even if one exists.
                if (_xxxx__xxx_xxx_xx_x_x._x____x__x_xx_xxx__x)
                {
                    return false;
                }

                // The source counts as present if the first source is non-null or the fallback
                // holder says it has one.
                return ___xxx____xx_x__x___x.______xx_x_x__x___x_xx != null || _x__x_xx_xx_xx_xx___._xxxx____xxxx__x__x_xx__;
            }
        }

        public static bool HasAttachmentPermission
        {
            get
            {
                // The && short-circuits, so the cast and the permission call run only after
                // HasAttachmentSource has passed. Both arguments are read from the same
                // CurrentAttachmentSource.
                return HasAttachmentSource && ((__xxxx_xx__x__xxxx_x)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._____xx_x___x________x(CurrentAttachmentSource.__xx__xxxxx_xxxx_x______, CurrentAttachmentSource.Id);
            }
        }

        /// <summary>
        /// Channel and Image attachments share one location field, and useSecondary picks Secondary
        /// or Primary storage. Location attachments read a different field and always use All, so
        /// useSecondary is ignored.
        /// </summary>
        protected void GetAttachmentLocation(_____xx_xx__x_x_xx__x__ attachment, bool useSecondary, out string location, out ____xxxxxx____x___x__x_ storage)
        {
            location = "";
            storage = ____xxxxxx____x___x__x_.Primary;
            if (attachment._x_x_xxxx_xx_xx__x_x_xxx == __x___x__xx_x_xx_xx_xxxx.Channel || attachment._x_x_xxxx_xx_xx__x_x_xxx == __x___x__xx_x_xx_xx_xxxx.Image)
            {
                location = attachment._____x___xx_x__x_xx_xxxx;
                storage = (useSecondary ? ____xxxxxx____x___x__x_.Secondary : ____xxxxxx____x___x__x_.Primary);
                return;
            }

            if (attachment._x_x_xxxx_xx_xx__x_x_xxx == __x___x__xx_x_xx_xx_xxxx.Location)
            {
                location = attachment._x__x_xx_xxxxx__x_______;
                storage = ____xxxxxx____x___x__x_.All;
                return;
            }

            // The kind value is appended to the decoded message, so the error names the kind that
            // was not handled.
            throw new Exception(DecodeString("ÐâöâÑÍÌÂØ\u00A0ë³\u00AD\u0094\u0086\u008D\u009D\u0091aef9T^^P\u0006c", "¦Ãi±ðK") + attachment._x_x_xxxx_xx_xx__x_x_xxx);
        }

        private static string DecodeString(string text, string key)
        {
            var num = (int)key[0] + (int)key[1] + (int)key[2] + (int)key[3];
            var chArray = text.ToCharArray();
            for (var index = 0; index < chArray.Length; ++index)
            {
                // Each char is XORed with (sum of key[0..3] + 7 * index) % 255. For a key sum of
                // 400, index 0 uses 145 and index 1 uses 152. The mask stays below 255, and
                // running the routine again with the same key gives back the input. A key shorter
                // than four chars throws.
                chArray[index] = (char)((int)chArray[index] ^ (num + index * 7) % (int)byte.MaxValue);
            }

            return new string(chArray);
        }
    }
}
