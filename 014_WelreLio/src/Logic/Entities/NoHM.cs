/*
 * Holds two static helpers: one cleans and formats strings, the other rewrites link tags inside
 * entity text after it is received. TextSanitizer flattens free text to a single line of at most
 * 1024 characters, cuts names to a fixed length, and capitalises lowercase names word by word.
 * Name formatting reads a word list from an embedded resource on first use and caches it in a
 * static list shared by later calls. LinkRewriter reads a file, replaces the GUIDs inside each
 * link tag with the linked node's id, then, for Markdown only, replaces GUIDs in "{bn}…{/bn}"
 * links as well. It writes the file back only if the text changed. Each class has its own copy of
 * DecodeString, which builds several literal strings at run time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Data;
using WelreLio.Data.Logging;

namespace WelreLio.Logic.Entities
{
    public class TextSanitizer
    {
        private static readonly ILogger Logger = LogManager.GetLogger("");

        /// <summary>
        /// Null means the word list has not been loaded yet; it is filled once by
        /// GetSaveNameFormatting and reused by every later call.
        /// </summary>
        private static List<string> exceptionsToNameFormatting = null;

        /// <summary>
        /// Turns text into one line for storage: newlines and tabs become spaces, outer whitespace
        /// is trimmed, and anything past 1024 characters is cut after a log entry.
        /// </summary>
        public static string GetSaveText(string text)
        {
            text = text.Replace('\n', ' ');
            text = text.Replace('\t', ' ');
            // Trimming comes before the length check, so leading and trailing whitespace never
            // counts toward the 1024 limit.
            text = text.Trim();
            if (text.Length > 1024)
            {
                Logger.Log(LogFormatter.Format(DecodeString("òÛßÇÑ¶©·ú\u008F\u0089\u0082\u0093Ý`tp\u007FDLJR\u001D)**y\u000C\u0002\0\u0012\u0008ë¤±ÞíÉÃÀÞ¬\u00ADð¤¶\u008A\u0099\u009F\u009E\"aqa{\u0005ORO& ;v)\u000C\u0002\u0001W", "ê\u007FqÆzæó\u009B"), Array.Empty<object>()), 26);
                // Keeps the first 1024 characters, so a 1500-character text after trimming loses
                // its last 476.
                text = text.Substring(0, 1024);
            }
            return text;
        }

        /// <summary>
        /// Cuts parValue to exactly parFixedLength characters; the value must be at least that
        /// long, or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ShortenToFixedLength(string parValue, int parFixedLength, bool parKeepFileExtension)
        {
            string returnValue;
            if (parKeepFileExtension)
            {
                string ext = Path.GetExtension(parValue);
                // The stem is cut to leave room for the extension: "report.txt" at length 8 gives
                // ".txt" plus "repo", so "repo.txt". With no extension, GetExtension yields an
                // empty string and this acts like plain truncation.
                returnValue = parValue.Substring(0, parFixedLength - ext.Length) + ext;
            }
            else
            {
                returnValue = parValue.Substring(0, parFixedLength);
            }
            return returnValue;
        }

        /// <summary>
        /// Capitalises the first letter of each space-separated word of a lowercase name, but
        /// leaves inner words that appear in the loaded word list as they are. If the list holds
        /// "of", "lord of war" becomes "Lord of War".
        /// </summary>
        public static string GetSaveNameFormatting(string name)
        {
            // If lowercasing changes the name, it already has capitals and is returned untouched,
            // so formatting runs only on fully lowercase input.
            if (!name.ToLower().Equals(name))
            {
                return name; // Contains some already set formatting
            }
            string[] partsOfName = name.Split(' ');
            // Lazy load: the resource is scanned only on the first call, and later calls reuse the
            // list even if it came out empty.
            if (exceptionsToNameFormatting == null)
            {
                exceptionsToNameFormatting = new List<string>();
                string contentOfDictionary = "";
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Takes the first manifest resource whose name ends with the decoded suffix and
                // has non-empty content.
                foreach (var resource in assembly.GetManifestResourceNames())
                {
                    if (resource.EndsWith(DecodeString("ÂìðÖúÛÉ¦ºþ£¦\u0091", "&\u0083¿(^êÑ")))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(resource))
                        {
                            if (stream != null)
                            {
                                using (StreamReader sr = new StreamReader(stream))
                                {
                                    contentOfDictionary = sr.ReadToEnd();
                                }
                            }
                        }
                        // Breaking only on non-empty content lets an empty matching resource fall
                        // through to the next match.
                        if (contentOfDictionary != "")
                        {
                            break;
                        }
                    }
                }
                // Now I have a large block of text to seperate in individual words
                string[] totalLines = contentOfDictionary.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // Trimming each line also strips a trailing carriage return, so a resource saved
                // with CRLF line endings still yields clean words.
                for (int i = 0; i < totalLines.Length; ++i)
                {
                    totalLines[i] = totalLines[i].Trim();
                }
                foreach (string someLine in totalLines)
                {
                    // Blank lines and lines starting with "//" are skipped as comments; every
                    // other line can add several space-separated words.
                    if (!string.IsNullOrWhiteSpace(someLine) && !someLine.StartsWith("//"))
                    {
                        exceptionsToNameFormatting.AddRange(someLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }
            string returnValue = "";
            for (int i = 0; i < partsOfName.Length; ++i)
            {
                string aPart = partsOfName[i];
                bool isException = false;
                // The first and last words are always capitalised, even when listed, so a one-word
                // name is always capitalised.
                if (i != 0 && i < partsOfName.Length - 1) // Skip first and last part. Both need to be uppercase.
                {
                    for (int e = 0; e < exceptionsToNameFormatting.Count; ++e)
                    {
                        // The comparison is exact and case-sensitive, and the name is all
                        // lowercase here, so only lowercase entries in the list can ever match.
                        if (exceptionsToNameFormatting[e].Equals(aPart))
                        {
                            isException = true;
                            break;
                        }
                    }
                }
                // Empty parts from repeated spaces are dropped instead of adding extra separators.
                if (aPart.Length > 0)
                {
                    if (!isException)
                    {
                        aPart = char.ToUpper(aPart[0]) + aPart.Substring(1);
                    }
                    // Each word is followed by a one-character separator built by DecodeString;
                    // the final Trim removes any trailing whitespace from the joined result.
                    returnValue += aPart + DecodeString("¢", "\r\u00A0¢2M\u007FO@");
                }
            }
            return returnValue.Trim();
        }

        /// <summary>
        /// Reverses the character scrambling of a literal: each character is XORed with (seed +
        /// 7·i) % 255. The key must have at least four characters, and only the first four are
        /// used. Since XOR is its own inverse, running the result through again with the same key
        /// gives back the input.
        /// </summary>
        private static string DecodeString(string parValue, string parKey)
        {
            // The sum of the four key characters is cast to char, so it wraps at 65536.
            char seed = (char)(parKey[0] + parKey[1] + parKey[2] + parKey[3]);
            char[] chars = parValue.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                // The % binds tighter than ^, so the mask is always in the range 0–254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }


    /// <summary>
    /// Rewrites the GUIDs inside link tags in received entity text. It uses AnchorContext to map
    /// each linked GUID to the local node's GUID.
    /// </summary>
    public static class LinkRewriter
    {
        private static readonly ILogger Logger
            = LogManager.GetLogger("NodeAnchorXX");
        /// <summary>
        /// The HTML and Markdown tag pairs are chosen by tuple type in ProcessTextAfterRecieving.
        /// </summary>
        private static readonly string HtmlOpenTag = string.Concat("<", LinkConstants.TagName);
        private static readonly string MarkdownOpenTag = string.Concat(DecodeString("ç", "}Fú\u0011:4"), LinkConstants.TagName);
        private static readonly string HtmlCloseTag = DecodeString("Ë", "¿$\u001Fæ¸\u009D");
        private static readonly string MarkdownCloseTag = "{/bn}";

        /// <summary>
        /// Captures 32 characters between "{bn}" and "{/bn}" as one group. The class spans ASCII
        /// '0' to 'z' plus '-', so a GUID in 32-digit form fits. The hyphenated 36-character form
        /// does not.
        /// </summary>
        private static readonly Regex GuidLinkRegex = new Regex(@"{bn}([0-z\-]{8}[0-z\-]{4}[0-z\-]{4}[0-z\-]{4}[0-z\-]{12}){/bn}", RegexOptions.Compiled);

        /// <summary>
        /// Updates all links references an entity inside entity itself
        /// (a notetext or an attribute) to resolve the path to a human readable link.
        /// </summary>
        /// <param name="parEntityGuid">The Guid of the entity for path information.</param>
        /// <param name="parBrainGuid">The Guid of welrelio for path information.</param>
        /// <param name="parFileName">The file to process.</param>
        /// <param name="parTupletype">The tupletype of the entity,
        /// to know which type of tags to use.</param>

        public static void ProcessFileAfterReceiving(
            Guid parEntityGuid,
            Guid parBrainGuid,
            AnchorContext parTuple,
            string parFileName
            , EntityTuple.TupleType parTupletype)
        {
            // A missing file is silently skipped. The tag rewrite always runs first, and the
            // Markdown-only GUID rewrite then works on its output.
            if (File.Exists(parFileName))
            {
                string fileText = File.ReadAllText(parFileName);

                string newText = ProcessTextAfterRecieving(fileText,
                    parTuple,
                    parEntityGuid,
                    parBrainGuid,
                    parTupletype);

                if (parTupletype == EntityTuple.TupleType.MarkdownText)
                {
                    newText = LinkToHtml(newText, parTuple);
                }

                // The file is rewritten only when processing changed its text, so unchanged files
                // are never touched.
                if (!fileText.Equals(newText))
                {
                    File.WriteAllText(parFileName, newText);
                }
            }
        }

        /// <summary>
        /// Copies the text between regex matches and replaces each captured GUID with the string
        /// form of the node GUID that parTuple links it to.
        /// </summary>
        public static string LinkToHtml(string parText, AnchorContext parTuple)
        {
            StringBuilder newText = new StringBuilder();

            MatchCollection matches = GuidLinkRegex.Matches(parText);

            int oldIndex = 0;

            foreach (Match match in matches)
            {
                // The copied slice ends at the captured group, so the "{bn}" prefix of each match
                // is kept in the output.
                int diff = match.Groups[1].Index - oldIndex;
                newText.Append(parText.Substring(oldIndex, diff));

                // Guid.Parse throws FormatException if the 32 captured characters are not a valid
                // GUID; this method does not catch it.
                Guid tempGuid = Guid.Parse(match.Groups[1].Value);

                Guid nodeGuid = parTuple.GetWelreLioIdContextLinkedToNodeGuid(tempGuid);
                string lookupString = nodeGuid.ToString();

                newText.Append(lookupString);
                oldIndex = oldIndex + diff + lookupString.Length;
            }
            // Appends whatever follows the last match; with no matches this copies the whole
            // input.
            newText.Append(parText.Substring(oldIndex));
            return newText.ToString();
        }

        /// <summary>
        /// Walks the text from one opening tag to the next and keeps each tag as it is. The body of
        /// each tag is split on '/' and rewritten according to how many parts it has. Every opening
        /// tag needs a closing tag after it, or the Substring call throws.
        /// </summary>
        public static string ProcessTextAfterRecieving(string parText,
            AnchorContext parTuple,
            Guid parCurrentEntityGuid,
            Guid parCurrentBrainGuid,
            EntityTuple.TupleType parTupletype)
        {
            StringBuilder newText = new StringBuilder();
            int oldIndex = 0;
            string oldOpenTag;
            string oldCloseTag;

            if (parTupletype == EntityTuple.TupleType.MarkdownText)
            {
                oldOpenTag = MarkdownOpenTag;
                oldCloseTag = MarkdownCloseTag;
            }
            else
            {
                oldOpenTag = HtmlOpenTag;
                oldCloseTag = HtmlCloseTag;
            }

            while (true)
            {
                // The search ignores case, so tags written in any case are found.
                int startIndexOld = parText.IndexOf(oldOpenTag,
                            oldIndex,
                                StringComparison.InvariantCultureIgnoreCase);

                if (startIndexOld == -1)
                {
                    newText.Append(parText.Substring(oldIndex));
                    break;
                }
                else
                {
                    // Moves past the opening tag so that the tag itself is copied unchanged into
                    // the output.
                    startIndexOld = startIndexOld + oldOpenTag.Length;

                    newText.Append(parText.Substring(oldIndex,
                        startIndexOld - oldIndex));
                    int endIndexOld = parText.IndexOf(oldCloseTag,
                            startIndexOld,
                            StringComparison.InvariantCultureIgnoreCase);
                    string body = parText.Substring(startIndexOld,
                            endIndexOld - startIndexOld);

                    // Split always returns at least one element, so the branches below cover one
                    // or two parts, four parts, and everything else.
                    string[] bodyArray = body.Split('/');

                    if (bodyArray.Length <= 2)
                    {
                        // A one-part body becomes the B77 form of the node linked to that GUID. A
                        // two-part body keeps its second part after a separator.
                        try
                        {
                            Guid nodeGuid = MainContext.Convert_String_To_Guid(bodyArray[0]);
                            string nodeName = MainContext.Convert_Guid_To_B77(parTuple.GetWelreLioIdContextLinkedToNodeGuid(nodeGuid));
                            bodyArray[0] = nodeName;
                        }
                        catch (Exception)
                        {
                            Logger.Log(LogFormatter.Format(DecodeString("\u009D\u0083\u0080\u009C\u0092\u009A&y{;RHBD[e\u000B\u0006\u0013%H\u0006\u0018\u000Eíï÷¹ÏÁ\u008EÛÓ·¯¢âÿ\u009DÝ\u0089Û.*epvU\rXR,\"p 7\t\0S\u0014îü¯ôø\u0084ÆÝÝ©¡§°¸", "£îMûîeÓs\u000C¢"), new object[] { body }), 80);
                        }

                        // The first part is replaced only after both conversions succeed, so on
                        // any exception the original text is written back as it was.
                        newText.Append(bodyArray[0]);
                        if (bodyArray.Length == 2)
                        {
                            newText.Append(DecodeString("Q", "]ò¸u3A:Í3ËFüê")).Append(bodyArray[1]);
                        }
                    }
                    else if (bodyArray.Length == 4)
                    {
                        // In a four-part body, the second and third parts are rewritten only when
                        // the second part refers to the current entity. The second becomes the
                        // current brain's B77 id and the third the linked node's B77 id; the first
                        // and fourth parts are copied as they are.
                        try
                        {
                            if (MainContext.Convert_String_To_Guid(bodyArray[1]) ==
                                parCurrentEntityGuid)
                            {
                                bodyArray[1] = MainContext.Convert_Guid_To_B77(parCurrentBrainGuid);
                                Guid nodeGuid = MainContext.Convert_String_To_Guid(bodyArray[2]);
                                string nodeName = MainContext.Convert_Guid_To_B77(parTuple.GetWelreLioIdContextLinkedToNodeGuid(nodeGuid));
                                bodyArray[2] = nodeName;
                            }
                        }
                        catch (Exception)
                        {
                            Logger.Log(LogFormatter.Format(DecodeString("*\u0012\u0013ííë¶éË\u008BÂØ²´«õ\u009B¶£µØii}|xF\n^^\u001F(\" >\u0011SP\u000CNø¬¾ºÕÀÆÅ\u009D¨¢¼²À\u0090\u0087\u0099\u0090$e}m\0EK\u0015Q,.8>6\u0003\t", "NVH\u007FÏ\u0096¾>Bhä"), new object[] { body }), 101);
                        }

                        newText.Append(bodyArray[0]);
                        for (int i = 1; i < 4; ++i)
                        {
                            newText.Append(DecodeString("C", "+y?\u0088;\u0088}HÅ")).Append(bodyArray[i]);
                        }
                    }
                    else
                    {
                        // Bodies of three parts or more than four are copied unchanged.
                        newText.Append(body);
                    }
                    // Resuming at the closing tag means that tag is copied with the text that
                    // comes before the next opening tag, or with the remainder at the end.
                    oldIndex = endIndexOld;
                }
            }
            return newText.ToString();
        }

        private static string DecodeString(string parValue, string parKey)
        {
            char seed = (char)(parKey[0] + parKey[1] + parKey[2] + parKey[3]);
            char[] chars = parValue.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
