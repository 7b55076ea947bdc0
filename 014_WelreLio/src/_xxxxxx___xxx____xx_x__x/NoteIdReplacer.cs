using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public static class NoteIdReplacer
    {
        /// <summary>
        /// Service logger.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(
            Decode("", "öT}¸\u0096d"));

        private static readonly string LinkStart = string.Concat(
            Decode("°ÿìÀÊ\u008E\u0098", "Õv\u0004@,xsÌÛ6\u0089"),
            _x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___);

        private static readonly string MarkdownLinkStart = string.Concat(
            Decode("¡", ""),
            _x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___);

        private static readonly string LinkEnd = Decode(")", "ÅUÌ#\u001BB\u000BÜ\u008F¿kë%");

        private static readonly string MarkdownLinkEnd = Decode("Î", "á\u0089G57\u001D±åh");

        private static readonly string NoteIdPattern = Decode(
            "'QO5\u0008umk\u0016kf{\u0001QEV\u0017PâÖé¡Ýü\u0083è\u0083ëõë\u0083ïËÔ\u0095ÖeWj,b}\0i\u0004k2c*\u0005UAJ\u001B¬îÒí¬\u0096Ö\u009Båîéä\u0089õ",
            "ºà¹°ÐB>aÑå");

        private static readonly Regex NoteIdRegex = new Regex(NoteIdPattern, RegexOptions.Compiled);

        /// <summary>
        /// Replaces the note IDs in a file with other note IDs.
        /// </summary>
        /// <param name="oldNoteId">The note ID to replace.</param>
        /// <param name="newNoteId">The note ID to use as replacement.</param>
        /// <param name="idMapper">The mapping from old note IDs to replacement note IDs.</param>
        /// <param name="filePath">The path of the file to perform replacements on.</param>
        /// <param name="noteType">The type of the note.</param>
        public static void ReplaceIdsInFile(Guid oldNoteId, Guid newNoteId, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMapper, string filePath, WelreLio.Core.Model.NoteFormat noteType)
        {
            // fetch the file content
            if (File.Exists(filePath))
            {
                string original = File.ReadAllText(filePath);
                string replaced = ReplaceNoteIds(original, idMapper,
                    oldNoteId, newNoteId, noteType);

                if (noteType
                    == WelreLio.Core.Model.NoteFormat.MarkdownText)
                {
                    replaced = FixNoteIds(replaced, idMapper);
                }

                // alter the file and write the changes
                if (!original.Equals(replaced))
                {
                    File.WriteAllText(filePath, replaced);
                }
            }
        }

        /// <summary>
        /// Fixes the note IDs in the provided content.
        /// </summary>
        /// <param name="content">The content that needs to be fixed.</param>
        /// <param name="idMapper">The mapping from old note IDs to replacement note IDs.</param>
        /// <returns>The content with the note IDs fixed.</returns>
        public static string FixNoteIds(string content, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMapper)
        {
            var sb = new StringBuilder();
            MatchCollection matches = NoteIdRegex.Matches(content);

            int position = 0;
            foreach (Match match in matches)
            {
                var length = match.Groups[1].Index -
                             position;
                sb.Append(content.Substring(position,
                    length));
                var oldId = Guid.Parse(match.Groups[1].Value);
                var newId =
                    idMapper._x__x_xxxx_x__x_x__xxxxx(oldId);
                var newIdText = newId.ToString();
                sb.Append(newIdText);
                position += length + newIdText.Length;
            }

            sb.Append(content.Substring(position));
            return sb.ToString();
        }

        /// <summary>
        /// Replaces all note IDs with new ones. Converts the internal links to new note IDs.
        /// </summary>
        /// <param name="content">The content of the note.</param>
        /// <param name="idMapper">The mapping from old note IDs to replacement note IDs.</param>
        /// <param name="oldNoteId">The old note ID.</param>
        /// <param name="newNoteId">The new note ID.</param>
        /// <param name="noteType">The type of the note.</param>
        /// <returns>The content of the note with all note IDs replaced with new ones.</returns>
        public static string ReplaceNoteIds(string content,
            WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMapper,
            Guid oldNoteId, Guid newNoteId,
            WelreLio.Core.Model.NoteFormat noteType)
        {
            var sb = new StringBuilder();
            int position = 0;
            string linkStart =
                noteType == WelreLio.Core.Model.NoteFormat.MarkdownText
                ? MarkdownLinkStart
                : LinkStart;
            string linkEnd =
                noteType == WelreLio.Core.Model.NoteFormat.MarkdownText
                ? MarkdownLinkEnd
                : LinkEnd;


            while (true)
            {
                int start = content.IndexOf(
                    linkStart, position,
                    StringComparison.InvariantCultureIgnoreCase);
                if (start == -1)
                {
                    sb.Append(
                        content.Substring(position));
                    break;
                }

                start += linkStart.Length;
                sb.Append(
                    content.Substring(position,
                        start - position));
                int end = content.IndexOf(
                    linkEnd, start,
                    StringComparison.InvariantCultureIgnoreCase);
                if (end == -1)
                {
                    sb.Append(content.Substring(start));
                    break;
                }

                var link = content.Substring(
                    start,
                    end - start);

                // fetch the ID
                var parts = link.Split('/');
                if (parts.Length <= 2) // internal link only
                {
                    // it's possible for internal links to have broken IDs, so just log it and
                    // continue without replacing it
                    try
                    {
                        // convert the old ID to the replacement note ID
                        var oldId = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(parts[0]);
                        var newId = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(
                            idMapper._x__x_xxxx_x__x_x__xxxxx(oldId));
                        parts[0] = newId;
                    }
                    catch (Exception)
                    {
                        logger.____xxxxx___xx__xx_x__x_(
                            WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                            Decode("Gifzx@\u000BFV`7/'/\u0006J6-6Â\u00ADýõÑÀÔÒ\u009Eªªó´\u008E\u009C\u008A\u0085Ç%w#g\u0001\u0005\u000FBU-8r5\t\t\u0005U\u000Bêæý¸ñÉÙ\u0094Ù§é½¸º\u008C\u008A\u009A\u009Ff", ""), new object[] { link }),
                            80); // internal link ID references invalid note ID
                    }

                    sb.Append(parts[0]);
                    if (parts.Length == 2)
                    {
                        // has section data
                        sb.Append(Decode(
                            "{", "î?{ª#\u0092¶8pùHü\u0088") + parts[1]);
                    }
                }
                else
                {
                    if (parts.Length == 4)
                    {
                        try
                        {
                            if (WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(
                                    parts[1]) == oldNoteId)
                            {
                                parts[1] = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(
                                    newNoteId);

                                // convert the old ID to the replacement note ID
                                var oldId = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(
                                    parts[2]);
                                var newId = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(
                                    idMapper._x__x_xxxx_x__x_x__xxxxx(oldId));
                                parts[2] = newId;
                            }
                        }
                        catch (Exception)
                        {
                            logger.____xxxxx___xx__xx_x__x_(
                                WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                                Decode("àú×ÿÛÏßÐÑÝËÌË\u008DðûóÿøÐÓÜÒêÖÑøûøÓÜÖ¾¯~ÍÉÃÌÑ|N¬]\\WÙÙØßÔ÷íÏÍÕÐûÔ÷æåøëîÚÛ¯¬²ÉÒÓÊÖ¾Çøâùî÷ÃÊòç¨Ü\u0086´\u007F~", "Ú{\u000Eö7\u0092"), new object[] { link }),
                                101); // link ID references invalid note ID
                        }

                        sb.Append(parts[0]);
                        for (int index = 1; index < 4; index++)
                        {
                            sb.Append(Decode(
                                "[", "m¾nÙ\u0096Ë\u0083") + parts[index]);
                        }
                    }
                    else
                    {
                        sb.Append(link);
                    }
                }

                position = end;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Generates an XOR decoded string.
        /// </summary>
        /// <param name="data">The bytes to be decoded.</param>
        /// <param name="key">The key used for decoding.</param>
        /// <returns>The XOR decoded string.</returns>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for(int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (((seed + (index * 7)) % 255)));
            }
            return new string(chars);
        }
    }
}
