/*
 * Decides whether an attachment of the selected thought can become the thought's icon and, if so,
 * applies it. The check method, which IsEnabled also runs, needs three context flags, a thought
 * whose Kind is in SupportedKinds and at most one entry in _x_x____xxx_xx_x_xxxx__. It stores any
 * resolved thumbnail path in _iconSourcePath. The execute method reads that field, so it relies on
 * a check having run just before it, and it falls back to the first entry's own path when the
 * field is empty. The chosen file goes to the active __x_xx_xx_x____x___x__x object, or without
 * one to the _x__x__x__xx_____xx call keyed by the selected thought's Id.
 */
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Attachment.CopyToIcon")]
    public class CopyAttachmentToIconCommand : __x_x____x_x_xx_x___xx
    {
        /// <summary>
        /// Only thoughts of these three kinds qualify. The other icon commands test the same three
        /// values.
        /// </summary>
        private static readonly __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__[] SupportedKinds = new __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__[]
        {
            __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.__xxxxx_xx_xx_xx_x_x_x__,
            __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._x_xxxx_x_x_x_x___x__,
            __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._xxx_x__xxx_xx____x__
        };

        /// <summary>
        /// The check method writes this field and the execute method reads it, which couples the
        /// two calls. An empty value means the first entry's own path is used instead.
        /// </summary>
        private string _iconSourcePath;

        public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x parameter)
        {
            // Cleared first so that a failed check never leaves a path from an earlier selection
            // for execute to pick up.
            _iconSourcePath = "";
            if (!____xx___x__x__xxxxxxx__.__x_xxx____xxxx_xx_xxx
            || !____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____
            || !____xx___x__x__xxxxxxx__.__x__x_xx_x_x_xx__x__xx)
            {
                return false;
            }

            var thought = (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__;
            // A thought of any other kind, or more than one entry in the list, disables the
            // command.
            if (!SupportedKinds.Contains(thought.Kind)
            || _x_x____xxx_xx_x_xxxx__.Count > 1)
            {
                return false;
            }

            string specialFilePath;
            // When the flag is set and the lookup on the first entry's path succeeds, no thumbnail
            // is needed. The field stays empty, so execute uses that entry's path directly, and
            // specialFilePath is not used.
            if (_x_xx_xxxx_xxxx_x______x && Ixlerio._xx_x_xxx__x___x_xxxx_x._xxxx______x_xxx_x_xx_x(_x_x____xxx_xx_x_xxxx__[0]._xxx__x__x_xxx___x_x__xx, out specialFilePath))
            {
                _iconSourcePath = "";
                return true;
            }

            string thumbnailPath;
            // Otherwise a thumbnail path is resolved from two values of the current item. This
            // branch runs only when the flag is clear, the item exists and its own flag is set.
            if (!_x_xx_xxxx_xxxx_x______x
            && ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__ != null
            && ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x____xxx_xxxx____x_x_x
            && Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.____x_xx_x______x____(
                ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x____x_xx__xx_xxx_x.____x_x____xx_xx_xxxx__x(
                    ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x,
                    ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x,
                    false),
                out thumbnailPath))
            {
                string extension = Path.GetExtension(thumbnailPath);
                // If the extension contains the first Decode marker, everything from the first
                // occurrence of the second marker onward is cut off. The file name is then rebuilt
                // in the same directory with the shortened extension.
                if (extension.Contains(Decode("N", "\u0097¼^º#")))
                {
                    extension = extension.Remove(extension.IndexOf(Decode("\u0001", "E~\u001ADW¼ìy¹JÅæ")));
                    thumbnailPath = Path.Combine(Path.GetDirectoryName(thumbnailPath), Path.GetFileNameWithoutExtension(thumbnailPath) + extension);
                }

                // The thumbnail path is joined to a folder derived from the thought's Id.
                // Path.Combine returns thumbnailPath unchanged when it is already rooted.
                _iconSourcePath = Path.Combine(____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xx___xx____xxxxx.
                                                   ____x_xxxxx_____xx_x_xx_.__xx___x__xx__x__x___x_(((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id),
                                               thumbnailPath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enablement reruns the full check, which also refreshes _iconSourcePath, so execute sees
        /// the path from the latest enable query.
        /// </summary>
        public override bool IsEnabled(___________x_xxxxx_xx_x parameter)
        {
            return _xxx____xxx__x_xxx_xxxx_(parameter);
        }

        protected override void _xxx_xx________x_xx___x_(___________x_xxxxx_xx_x parameter)
        {
            // Uses the stored thumbnail path when there is one, otherwise the first entry's path.
            var sourcePath = !string.IsNullOrEmpty(_iconSourcePath) ? _iconSourcePath : _x_x____xxx_xx_x_xxxx__[0]._xxx__x__x_xxx___x_x__xx;
            if (sourcePath == null)
            {
                return;
            }

            // A missing file shows a message built from two localized texts and changes nothing.
            if (!File.Exists(sourcePath))
            {
                _x_xx__xx__x_xxx___x_xx_.Dialogs.
                                         ShowMessage(
                                             __xx__x___x__x__x_x____x.GetText(Decode(",\r\u001C\u0005\u001Cãî¼ØÔÓÏÖÔ®¯¿¬ñ\u00A0\u0084\u0098\u009EMee^pSCP", "ÖlªsÔ"),
                                                                                              0, false),
                                             __xx__x___x__x__x_x____x.GetText(Decode("\u0008) )\0\u000F\nX<ðÿóúÈÊËÛÈí\u0089°¶±\u0089\u0099»\u008Bfd\\qlUDZ\\\u0004 <2", ";e¡\u0003%J\u008E*"),
                                                                                              1, false));
                return;
            }

            // While the __x_xx_xx_x____x___x__x object is active, the path goes to it and the
            // selected thought is not updated directly.
            if (__x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ != null)
            {
                __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_._x_x_xx__x_____xxxx_xx_(sourcePath);
                return;
            }

            ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xxxx_xx__xx_x___xx(
                ____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__.Id, sourcePath);
        }

        /// <summary>
        /// Runs a character XOR in both directions. The seed is the sum of the key's first four
        /// characters, wrapped to a 16-bit char, so the key needs at least four characters.
        /// Position i is XORed with (seed + 7i) % 255, which always lies in 0..254. For example, a
        /// seed of 300 gives mask 45 at position 0 and 52 at position 1. Applying it twice with the
        /// same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^
                                       (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
