/*
 * Maps a file name to a media type string by looking its extension up in a static table whose keys
 * and values are stored encoded. The table is decoded once, when the type initializes. GetMimeType
 * gets the extension with Path.GetExtension and consults that table. DecryptString is the decoder
 * shared by the table initializer and by GetMimeType's own string arguments.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace WelreLio.Utilities
{
    public partial class MimeTypes
    {
        /// <summary>
        /// Each entry's key and value pass through DecryptString inside the static initializer, so
        /// decoding happens once, at type initialization, and not per lookup. The dictionary uses
        /// the default string comparer, so matching is ordinal and case-sensitive: an extension
        /// that differs from a key only in letter case finds nothing. Many entries repeat an
        /// identical encoded value and key pair, so they decode to the same type string.
        /// </summary>
        private static readonly Dictionary<string, string> MimeTypesByExtension = new Dictionary<string, string>
        {
            { DecryptString("HAACBwkXGAgeDw==", "\t\nÁé\u001CZkH"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2AQcKIRk5HQ==", "cã\tqK±Ôº*ä4ÔïLë6Ù8%±Ò ìý.þç(\u001CPq") },
            { DecryptString("HEYMGw4XBCEMECsaBzYHGwEqE1tZBwsfQ0tDSg==", "^ÌêJß}&\"òjLïsHrïKÚ\u001B²S"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Bh4qHQ==", "Ý\u001A@Ã\u001Bg°\u0004¾+\u001FÈÈ\u001BÜ&û¹±Iæ¼Ð+>Tb") },
            { DecryptString("HEYHDxULOgU7AVtGEDELBkFN", "É®öfÊOo7é7cE \u001B÷ã\u0017ë"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Bh4qHQ==", "Ý\u001A@Ã\u001Bg°\u0004¾+\u001FÈÈ\u001BÜ&û¹±Iæ¼Ð+>Tb") },
            { DecryptString("HEYHDxkTFT0AG0YLOg0dEDENHANZBQwHRAcHQw==", "'Ube.\u0011¶v¹]O;Éµ?ÞÏc"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Bh4qHQ==", "Ý\u001A@Ã\u001Bg°\u0004¾+\u001FÈÈ\u001BÜ&û¹±Iæ¼Ð+>Tb") },
            { DecryptString("HEYnGBMEAhhbDgRGEDENHANZBQwHRAcHQ0tD", "R<VÑý=ªÎBð}${³õ~Ó¨i"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Bh4qHQ==", "Ý\u001A@Ã\u001Bg°\u0004¾+\u001FÈÈ\u001BÜ&û¹±Iæ¼Ð+>Tb") },
            { DecryptString("HEYHGhEcT0UeBg4XBic3ExEYExlBWkQ=", "Tsæ\b «Ë\u0017^P½hò~ùÔAk^l\u0003·âãèX"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2BSEdDCgRJw==", "Qqqã©8BvÖ¿¼¹<¡CPÊ¹7ú\u0002ìHû\u0012.ú[¯ñÉk¯l") },
            { DecryptString("HEYHDxIVAU8TARgLOgUAEwUcNwgaDEIb", "÷\u0004kýO?ã!ÉÆÏú\nãy¤Á "), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2IRYMKDIQAg==", "chNáò¥(\b&Ðùoi5¹uóT(³Â\nÚ\u0017³âS\u0012Óæð9") },
            { DecryptString("HEYGERYSO0MTAkMLOgUAEFs3F0ECTkUbQkE=", "4óö¹~Îð°§7<å/[\u0006F0hÔÚ6"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2AgcQLQ==", " \u0001b¦/@¨ÑááÈrÊ°@üØ'jkxf×Ï\u0007\u0000\u001D\u0012?") },
            { DecryptString("HEYQFAccMwUfDUYIEDAHBwILHApbClo=", ",Ç§<S,*\nYÑB%ã\u0018¤(\u001BÍ\u0017ózJ-³"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Tw==", "µBÝ²ý×oÀ%eÊóø\u0018þ}u&Î\u0017©ð:½EÐ\u000B_×±") },
            { DecryptString("HEYQDQwcDjIdEQFqCj0cERserC26", "½\u0016Üe³\u000Bó\u0010±('úºìY4´ïÛ¯}VÅ'ÿ<^"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYQDQwcDjIdERFqCj0cER1EBlc=", "%õHY(®\u001DxkWª8hN¢¢ÛBÙGT$c_"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYQDQwcDjIdER1qCj0cER1EBlc=", "jTØ5,8\u0018ä:B¡75XR£jL:4m/l\u001F"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYaCAoRETIdER1qCj0cER1EBlc=", "À*EWÍ1\"£dÓ\u0016 ¡cOb\u001Eö@£jÙH"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYHERZHHT0AG0Ygjuc=", "8¯Bç`|öå"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYQFAccMXhYERAWBzYHGxIVAS8aHR8=", "Y4ÂmQ:òZ4Ä}y"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYQBAgAAnhYERAWBzYHGxIVAS8aHR8=", "¤N Íñ#gÔv*¬á3ÆÐí>(Ý©ÐtN"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYRGBsQRz0FDhclNgcbEhUBLxodHwZBBw==", "ÄX¡äµ¯×êYLo±\u007FxâBT«×Ü&¢k)CÅ"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYRGBsQRz0SDRYKAQ==", "Úpnð^üòa¨ì@©¤Å"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2Fg==", "´\"\u0013UDì³á\u0000xÁ§±楬?Õc^^Q¸ûÈÌÃõªå") },
            { DecryptString("HEYTFBsKACgWAhFGEDEaFQE=", "p)§!îe3\u001Eß¡õÉêpÒÑ8±wò1"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2JhodOhsG", "\u001CÍÛvô\u001F&hõ\u001BîÞù\u0006l\u0010s,aÉÊÈ+\rItÑ") },
            { DecryptString("HEYTFgEaDhIXCBJGEDEaEQ==", "(v[${P¢\u0018ã(¬9?\u0015ÑÃ\u00011X"), DecryptString("EgYEFz0cAQ8XDhoEHw8BPR0MFAslHgE4DEE2JhodOiYHEAE2ChwCGw==", "'Rý;³K¶ðn<b¦\\ßp5\u0001Öõô<E®\u0003s\u001F@î°\u000F£U") }
        };
        public static string GetMimeType(string fileName)
        {
            // Only null is rejected here. An empty file name passes and yields an empty extension
            // further down.
            if (fileName == null)
            {
                throw new ArgumentNullException(DecryptString("", "\t\nÁé\u001CZkH"));
            }
            // Path.GetExtension returns the extension with its leading dot, or an empty string
            // when the name has none, so a match needs a key written in that dotted form.
            string extension = Path.GetExtension(fileName);

            // The empty check skips the dictionary lookup for names without an extension, which
            // would otherwise look up an empty key.
            if (!string.IsNullOrEmpty(extension) && MimeTypesByExtension.TryGetValue(extension, out string mimeType))
            {
                return mimeType;
            }
            // Reached both for names with no extension and for extensions that have no entry in
            // the table.
            return DecryptString("", "");
        }

        /// <summary>
        /// Undoes a position-dependent XOR. Because XOR is its own inverse, running the same
        /// routine on plain text would produce the encoded form.
        /// </summary>
        private static string DecryptString(string data, string key)
        {
            // Only the first four key characters affect the result. The four are summed as int and
            // the cast to char keeps the low 16 bits.
            char xor = (char)(key[0] + key[1] + key[2] + key[3]);
            // The work is done on a new char array, so the input string itself is left untouched.
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (xor + 7i) mod 255. That
                // mask lies in 0..254 and can flip only the low eight bits. For example, a key
                // starting with chars 1, 2, 3, 4 gives xor 10, and the masks for positions 0, 1
                // and 2 are 10, 17 and 24.
                chars[i] = (char)(chars[i] ^ (xor + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
