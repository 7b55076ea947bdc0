/*
 * Rewrites the dependency references inside a memory file on disk. SaveToMemory reads the file and
 * passes its text through ReplaceDependencyIds, which finds each start/end tag pair (Markdown or
 * non-Markdown tags, chosen by format) and maps the ids between them to stream ids from the
 * Dependency. For Markdown text the result then goes through SaveImagesInJson, which maps each
 * regex match the same way. The file is written back only when the text changed. Tag strings,
 * separators, the regex and log messages are produced at runtime by DecodeString.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Sys;
using WelreLio.Sys.Logs;

namespace WelreLio.Core
{
    public static class FileBasedMemory
    {
        public static void SaveToMemory(Guid morphTypeId, Guid parentSkillId, Dependency iod, string memoryPath, Constants.StreamableFormat dataToBeWritten)
        {
            // A missing file is left alone: nothing is created and no error is raised.
            if (File.Exists(memoryPath))
            {
                string text = File.ReadAllText(memoryPath);
                string text2 = FileBasedMemory.ReplaceDependencyIds(text, iod, morphTypeId, parentSkillId, dataToBeWritten);
                // Image ids are mapped only for Markdown, and after the tag pass, so this step
                // sees the already rewritten text.
                if (dataToBeWritten == Constants.StreamableFormat.MarkdownText)
                {
                    text2 = FileBasedMemory.SaveImagesInJson(text2, iod);
                }
                // Comparing first skips the write, and so any change to the file's timestamp, when
                // no id changed.
                if (!text.Equals(text2))
                {
                    File.WriteAllText(memoryPath, text2);
                }
            }
        }
        /// <summary>
        /// Each character is XORed with (c + 7i) mod 255, where c is the 16-bit sum of the key's
        /// first four characters. Further key characters have no effect, and a key shorter than
        /// four characters throws IndexOutOfRangeException.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// Copies the text, replacing capture group 1 of every regex match with the stream id that
        /// the Dependency returns for that Guid. Guid.Parse throws FormatException, which is not
        /// caught here, when a group is not a Guid.
        /// </summary>
        public static string SaveImagesInJson(string fileContent, Dependency dependency)
        {
            StringBuilder stringBuilder = new StringBuilder();
            MatchCollection matchCollection = FileBasedMemory._dependencyRegexpression.Matches(fileContent);
            int num = 0;
            foreach (Match current in matchCollection)
            {
                // num is the cursor into fileContent. For example, with num 0 and group 1 at index
                // 10, characters 0 to 9 are copied, the 36-character new id is appended and num
                // becomes 46.
                int num2 = current.Groups[1].Index - num;
                stringBuilder.Append(fileContent.Substring(num, num2));
                Guid guid = Guid.Parse(current.Groups[1].Value);
                Guid guid2 = dependency.CreateStreamIdWhenOneDoesNotExist(guid);
                string value = guid2.ToString();
                stringBuilder.Append(value);
                // Advancing by the new id's length skips exactly the old group only when group 1
                // has the 36-character length that Guid.ToString() produces.
                num += num2 + value.Length;
            }
            stringBuilder.Append(fileContent.Substring(num));
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Scans tag pairs left to right and copies everything outside the tags unchanged. The
        /// slash-separated payload between each pair is handled by its number of parts: with one or
        /// two parts the first part is mapped to a stream id, with four parts the second and third
        /// are rewritten only when the second equals morphTypeId, and any other count is copied as
        /// is.
        /// </summary>
        public static string ReplaceDependencyIds(string fileContent, Dependency dependency, Guid morphTypeId, Guid parentSkillId, Constants.StreamableFormat format)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int num = 0;
            string text = format != Constants.StreamableFormat.MarkdownText ? FileBasedMemory._tagStart : FileBasedMemory._tagStartMarkdown;
            string text2 = format != Constants.StreamableFormat.MarkdownText ? FileBasedMemory._tagEnd : FileBasedMemory._tagEndMarkdown;
            while (true)
            {
                // Tag searches ignore case, so a tag in any casing matches.
                int num2 = fileContent.IndexOf(text, num, StringComparison.InvariantCultureIgnoreCase);
                if (num2 == -1)
                {
                    break;
                }
                // num2 moves past the start tag, so the copied segment ends with the tag. For
                // example, a tag of length 4 found at 5 with num 0 copies characters 0 to 8, and
                // the payload starts at 9.
                num2 += text.Length;
                stringBuilder.Append(fileContent.Substring(num, num2 - num));
                int num3 = fileContent.IndexOf(text2, num2, StringComparison.InvariantCultureIgnoreCase);
                if (num3 == -1)
                {
                    // With no end tag, the final Append copies the rest of the text unchanged,
                    // starting just after the start tag.
                    num = num2;
                    break;
                }
                string text3 = fileContent.Substring(num2, num3 - num2);
                string[] array = text3.Split(new char[]
                {
                    '/'
                });
                if (array.Length <= 2)
                {
                    try
                    {
                        Guid guid = GuidFormatter.Parse(array[0]);
                        string text4 = GuidFormatter.FormatAsId(dependency.CreateStreamIdWhenOneDoesNotExist(guid));
                        array[0] = text4;
                    }
                    catch (Exception)
                    {
                        // When the first part fails to parse, the payload is logged and its
                        // original text is kept.
                        FileBasedMemory._logger.Warning(LoggerMessage.Define(FileBasedMemory.DecodeString("¤\u0088\u0099\u009B\u009Bb-`t\u0002YQEM l\u0014\u000F(,O\u001F\u0013÷âöü\u0080ÈÈ\u0095Ò¬¾´«åÆ\u0096Ä\u0086#'1lwO^\u0014W+';w)\u000C\0\u001FZïçû¶ÿÁ\u008BßÖ¤®¨¼¹\u0087", "åôpØÇ^OK"), new object[]
                        {
                            text3
                        }), 81);
                    }
                    stringBuilder.Append(array[0]);
                    if (array.Length == 2)
                    {
                        // The parts are rejoined with a decoded separator; a single part has
                        // nothing after it.
                        stringBuilder.Append(FileBasedMemory.DecodeString("õ", "£\u008B\u0010F©l") + array[1]);
                    }
                }
                else if (array.Length == 4)
                {
                    try
                    {
                        // The second part becomes parentSkillId and the third becomes its stream
                        // id. A failure parsing the third part leaves the second part already
                        // replaced.
                        if (GuidFormatter.Parse(array[1]) == morphTypeId)
                        {
                            array[1] = GuidFormatter.FormatAsId(parentSkillId);
                            Guid morphTypeQualifierId = GuidFormatter.Parse(array[2]);
                            string text5 = GuidFormatter.FormatAsId(dependency.CreateStreamIdWhenOneDoesNotExist(morphTypeQualifierId));
                            array[2] = text5;
                        }
                    }
                    catch (Exception)
                    {
                        FileBasedMemory._logger.Warning(LoggerMessage.Define(FileBasedMemory.DecodeString("þÞ¯¡±¿Â\u009D\u009F×\u008Eg\u007Fg~\u0002ne~ze%=)\u0008\u000C\nV\u0012â«üöÔÂÝ\u008F\u009C¸ú¬øòÆ\u0099\u009C\u0092p*}qqM\rCR.%p91\u0011L\u0011\u001F¡åàòôÂÂ×Ý", "Óü\u009DJ_]"), new object[]
                        {
                            text3
                        }), 102);
                    }
                    // Four parts are always rejoined with the decoded separator, whether or not
                    // they were rewritten.
                    stringBuilder.Append(array[0]);
                    for (int i = 1; i < 4; i++)
                    {
                        stringBuilder.Append(FileBasedMemory.DecodeString("\u009A", "pì\u009E¹\u0015£ZÓ") + array[i]);
                    }
                }
                else
                {
                    // Payloads with three, or five or more, parts pass through unchanged.
                    stringBuilder.Append(text3);
                }
                // num points at the end tag, so the next copied segment starts with it.
                num = num3;
            }
            stringBuilder.Append(fileContent.Substring(num));
            return stringBuilder.ToString();
        }
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("WelreLio.Core.Utilities.FileBasedMemory");
        /// <summary>
        /// Each start tag is a decoded prefix followed by MemoryTags.DependencyStart; the Markdown
        /// variant uses a different prefix.
        /// </summary>
        private static readonly string _tagStart = string.Concat(FileBasedMemory.DecodeString("Yèõëó¡\u0081", "Ìð\u008C/Á÷H\u008DtmR\""), MemoryTags.DependencyStart);
        private static readonly string _tagStartMarkdown = string.Concat(FileBasedMemory.DecodeString("i", "a$<\u007FÙ³Ð´J\nÃ+\u0098"), MemoryTags.DependencyStart);
        private static readonly string _tagEnd = FileBasedMemory.DecodeString("Ñ", "\u008E\u008B}\\W=\u00AD");
        private static readonly string _tagEndMarkdown = FileBasedMemory.DecodeString("L", "\u0001.RãBøÏò\u0080");
        /// <summary>
        /// Static initializers run in declaration order, so this field must stay above
        /// _dependencyRegexpression, which builds the compiled regex from it.
        /// </summary>
        private static readonly string _dependencyRegex = FileBasedMemory.DecodeString("\u0004ph\u0014k\u0014\u0012\nuJAZ\"°ª·ô±Å÷Ê\u0080Â\u009Dà\u0089äÊÖÊ¬Î+4u6DtK\u0003C\u001Ea\u000EeH\u0013\\\u000B&´¦«ø\u008DÁóÎ\u008Dñ·ø\u0084ñÈÇ¨Ò", "pý½ø+ë®)");
        private static readonly Regex _dependencyRegexpression = new Regex(FileBasedMemory._dependencyRegex, RegexOptions.Compiled);
    }
}
