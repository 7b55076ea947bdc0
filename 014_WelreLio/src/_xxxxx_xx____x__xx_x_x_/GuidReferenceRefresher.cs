using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public static class GuidReferenceRefresher
    {
        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("OJLrE_,\"}\u0019\u000E\u001A\nX3ëÿ÷ÍÒÆÀÓÓ±§°¬¶\u0089\u0083¸\u0094dcr", ")ù7Àýà¶u\u0093ü°0î"));
        private static readonly string DefaultTagStart = string.Concat(Decode("*yjz@\u0010\u0016", "\u00A0:w·\u000EfÔ\u000C\rþdâ\u0014"), ___xx_xxxxxxxx___xxx_xx.__xx___x_x__xx_x__xxx_xx);
        private static readonly string MarkdownTagStart = string.Concat(Decode("F", "¬ÍT\u009Fµ"), ___xx_xxxxxxxx___xxx_xx.__xx___x_x__xx_x__xxx_xx);
        private static readonly string DefaultTagEnd = Decode("þ", "");
        private static readonly string MarkdownTagEnd = Decode("F", "");
        private static readonly string GuidPattern = Decode("\u000Figm`\r\u0005\u0003NC^SÙ¹½®ÿ\u0088ÊîÁùµ\u0094û\u0080ÛÃÍÃZ8\"/|\tMoBt:\u0015x\u0001\\C\nK\u0002Ý½¹¢Ã\u0084ÖêÅôþ®ó½ÆÁÜ¡,", "\\Îk\u00972ÃO¬¨$$4");
        private static readonly Regex GuidRegex = new Regex(GuidPattern, RegexOptions.Compiled);

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = value.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
                charArray[i] = (char)(charArray[i] ^ ((seed + i * 7) % 255));
            return new string(charArray);
        }

        /// <summary>
        /// Loads file content after refreshing any embedded guid references
        /// </summary>
        /// <param name="oldCollectionId"></param>
        /// <param name="newCollectionId"></param>
        /// <param name="refreshContext"></param>
        /// <param name="filePath"></param>
        /// <param name="fileType"></param>
        public static void RefreshFile(Guid oldCollectionId, Guid newCollectionId, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper refreshContext, string filePath, WelreLio.Core.Model.NoteFormat fileType)
        {
            // reads a file and replaces guids with their new guids
            if (File.Exists(filePath))
            {
                String originalContent = File.ReadAllText(filePath);
                String fileContent = RefreshReferences(originalContent, refreshContext, oldCollectionId, newCollectionId, fileType);
                if (fileType == WelreLio.Core.Model.NoteFormat.MarkdownText)
                {
                    fileContent = RefreshMarkdownGuids(fileContent, refreshContext);
                }
                if (!originalContent.Equals(fileContent))
                {
                    File.WriteAllText(filePath, fileContent);
                }
            }
        }

        /// <summary>
        /// Used to replace guids embedded in a markdown text file (does not work for html or other types of files)
        /// </summary>
        /// <param name="markdownText"></param>
        /// <param name="fileRefreshContext"></param>
        /// <returns>string</returns>
        public static string RefreshMarkdownGuids(string markdownText, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper fileRefreshContext)
        {

            // Initialize a StringBuilder for constructing the updated string
            StringBuilder updatedString = new StringBuilder();

            // Retrieve collection of all matched entities
            MatchCollection matches = GuidRegex.Matches(markdownText);

            // Initial index to start searching from
            int startingIndex = 0;

            // Check if we found any matches
            if (matches.Count > 0)
            {
                // Iterate through all matched entities
                foreach (Match match in matches)
                {
                    // Calculate index for insertion
                    int insertionIndex = match.Groups[1].Index - startingIndex;

                    // Append string segment from last point to current match
                    updatedString.Append(markdownText.Substring(startingIndex, insertionIndex));

                    // Parse GUID from captured group
                    Guid oldGuid = Guid.Parse(match.Groups[1].Value);

                    // Update With NewGuid
                    Guid newGuid = fileRefreshContext._x__x_xxxx_x__x_x__xxxxx(oldGuid);

                    // Convert the GUID to a string
                    String newGuidText = newGuid.ToString();

                    // Add new GUID to our updated string
                    updatedString.Append(newGuidText);

                    // shift our start positioning by the number of characters we have already added
                    startingIndex += insertionIndex + newGuidText.Length;
                }
            }

            // append the rest of the string out of our matches
            updatedString.Append(markdownText.Substring(startingIndex));

            // Return the fully 'refreshed' Guid string result
            return updatedString.ToString();
        }

        /// <summary>
        /// Replaces the GUID references held in the tagged segments of the given content
        /// </summary>
        /// <param name="fileContent"></param>
        /// <param name="refreshContext"></param>
        /// <param name="oldCollectionId"></param>
        /// <param name="newCollectionId"></param>
        /// <param name="fileType"></param>
        /// <returns>string</returns>
        public static string RefreshReferences(string fileContent, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper refreshContext, Guid oldCollectionId, Guid newCollectionId, WelreLio.Core.Model.NoteFormat fileType)
        {
            StringBuilder result = new StringBuilder();
            int startIndex = 0;
            string tagStart = fileType != WelreLio.Core.Model.NoteFormat.MarkdownText ? DefaultTagStart : MarkdownTagStart;
            string tagEnd = fileType != WelreLio.Core.Model.NoteFormat.MarkdownText ? DefaultTagEnd : MarkdownTagEnd;

            while (true)
            {
                int tagIndex = fileContent.IndexOf(tagStart, startIndex, StringComparison.InvariantCultureIgnoreCase);
                if (tagIndex == -1)
                {
                    // No more tags found, append the remainder of the string and return
                    result.Append(fileContent.Substring(startIndex));
                    break;
                }

                tagIndex += tagStart.Length; // Move past the tag itself
                result.Append(fileContent.Substring(startIndex, tagIndex - startIndex));

                int endIndex = fileContent.IndexOf(tagEnd, tagIndex, StringComparison.InvariantCultureIgnoreCase);

                String reference = fileContent.Substring(tagIndex, endIndex - tagIndex);
                string[] parts = reference.Split('/');

                if (parts.Length <= 2)
                {
                    try
                    {
                        Guid itemId = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._x_____xx____x____xx_xx_(parts[0]);
                        string newItemId = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____.__xx___xx__x_xxx____xx(refreshContext._x__x_xxxx_x__x_x__xxxxx(itemId));
                        parts[0] = newItemId; // just replace the value
                    }
                    catch (Exception)
                    {
                        Logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("kUR.,4w*\nL\u0003\u001Bóûê¶Úñâö\u0099©©½¼¸\u0086Ê\u009E\u009E iaayP\u0010\u0011C\u000F;my{\u0016\u0001\u0019\u0004^éåýñ\u0081ßÆÚÑä¥½\u00ADÀ\u0085\u008BÕ\u0091ko{\u007FIBJ", "þÕ°§Ù"), new object[] { reference }), 80);
                    }

                    result.Append(parts[0]);
                    if (parts.Length == 2)
                        result.Append(Decode("±", "") + parts[1]);
                }
                else if (parts.Length == 4)
                {
                    try
                    {
                        if (WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._x_____xx____x____xx_xx_(parts[1]) == oldCollectionId) // collection
                        {
                            parts[1] = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____.__xx___xx__x_xxx____xx(newCollectionId);
                            Guid childId = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._x_____xx____x____xx_xx_(parts[2]);
                            string newChildId = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____.__xx___xx__x_xxx____xx(refreshContext._x__x_xxxx_x__x_x__xxxxx(childId));
                            parts[2] = newChildId;
                        }
                    }
                    catch (Exception)
                    {
                        Logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "\\¥¿XËt`GÓa"), new object[] { reference }), 101);
                    }

                    result.Append(parts[0]);
                    for (var i = 1; i < parts.Length; i++)
                        result.Append(Decode("E", "") + parts[i]);
                }
                else
                {
                    result.Append(reference);
                }


                startIndex = endIndex; // Continue parsing after the current tag
            }

            return result.ToString();
        }
    }
}
