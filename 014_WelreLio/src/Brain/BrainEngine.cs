/*
 * Runs a keyword search over stored entries and returns thoughts, links and content items that
 * match every usable keyword. Each keyword's entries are read in pages of 1000 and sorted into
 * three id sets by entry type. The sets from later keywords are intersected into the first
 * keyword's sets, and the loop stops early once the combined count is small. The surviving ids are
 * then loaded, filtered for forgotten and private items, merged into one list and passed to
 * SearchThoughts along with the normalized input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.BrainEngines.MagicClasses;
using WelreLio.BrainEngines.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.BrainEngines
{
    public partial class BrainEngine
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The include flags decide which entry types count as matches. Thought entries always
        /// count, and includeContent adds notes, attachments and urls together.
        /// </summary>
        public MagicResult SearchByKeywords(ICommon common, string userInput, bool includeActions, bool includeForgotten, bool excludePrivate, bool includeLinks, bool includeContent)
        {
            // An invalid common gives an empty result before any normalizing or database access.
            if (!common.IsValidForSearch) return MagicResultFactory<MagicResult>.CreateEmpty();

            userInput = TextHelper.Normalize(userInput);
            var keyWords = GetKeywords(userInput, true, out _);

            // When no keywords come out of the input, an empty entity list is returned without
            // opening a connection.
            if (keyWords.Length == 0)
                return MagicResult.FromEntities(new List<ISearchableEntity>());

            using (var entityModel = _xxxxxxx__x_x_xxxxxx_x_x.GetConnection(common))
            {
                // The stopwatch only supplies the elapsed milliseconds written to the debug logs.
                System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();

                HashSet<Guid> thoughtIdsFound = null;
                HashSet<Guid> linkIdsFound = null;
                HashSet<Guid> contentIdsFound = null;
                var totalThoughtsFound = 0;
                var thoughtsFoundByRelationShip = 0;

                HashSet<KeywordEntry.EntryTypes> allowedTypes = new HashSet<KeywordEntry.EntryTypes>();
                allowedTypes.Add(KeywordEntry.EntryTypes.Thought);
                if (includeLinks)
                    allowedTypes.Add(KeywordEntry.EntryTypes.Link);
                if (includeActions)
                    allowedTypes.Add(KeywordEntry.EntryTypes.Action);
                if (includeContent)
                {
                    allowedTypes.Add(KeywordEntry.EntryTypes.Note);
                    allowedTypes.Add(KeywordEntry.EntryTypes.Attachment);
                    allowedTypes.Add(KeywordEntry.EntryTypes.Url);
                }


                // These lists are assigned only after the keyword loop finishes.
                List<ISearchableEntity> relationshipsResults;

                List<Link> allRelationShips;
                List<ISearchableEntity> thoughtResults;

                for (var i = 0; i < keyWords.Length; i++)
                {
                    var keyWord = keyWords[i];
                    // After the first keyword, a keyword shorter than two characters ends the
                    // loop, so no keyword after it is used either.
                    if (i > 0 && keyWord.Length < 2)
                        break;

                    HashSet<Guid> idsFound = new HashSet<Guid>();
                    HashSet<Guid> linkIds = new HashSet<Guid>();
                    HashSet<Guid> contentIds = new HashSet<Guid>();
                    var thoughtsFoundByKeyWord = 0;

                    var runWithoutLimit = true;

                    var page = 0;
                    while (true)
                    {
                        var foundInPage = 0;
                        // Page n reads entries from offset n*1000, so page 0 covers 0 to 999 and
                        // page 1 covers 1000 to 1999.
                        var entries = entityModel.GetKeywordEntries(keyWord, page * 1000, 1000);
                        foreach (var entry in entries.Where(item => allowedTypes.Contains(item.EntryType)))
                        {
                            if (entry.EntryType == KeywordEntry.EntryTypes.Link)
                                linkIds.Add(entry.ItemId);
                            else if (entry.EntryType == KeywordEntry.EntryTypes.Note || entry.EntryType == KeywordEntry.EntryTypes.Attachment || entry.EntryType == KeywordEntry.EntryTypes.Url)
                                contentIds.Add(entry.ItemId);
                            else
                                idsFound.Add(entry.ItemId);
                            // foundInPage counts only entries of allowed types. A full page of
                            // 1000 rows can therefore add fewer than 1000 to the count.
                            foundInPage += 1;
                        }
                        thoughtsFoundByKeyWord += foundInPage;

                        // With a single keyword the limit is 1000. For example, two full pages
                        // whose entries are all allowed reach 2000, which is more than 1000, so
                        // paging stops there.
                        int limit = keyWords.Length < 2 ? 1000 : IsFrequentWord(keyWord) ? ___x_x__x__xxx_xxx_x_x : ____xx___x_x__xx__xx__xx;

                        // A page with fewer than 1000 rows is the last page, so it ends paging
                        // before the limit check.
                        if (entries.Count < 1000)
                            break;
                        // Passing the limit marks this keyword's sets as incomplete.
                        if (thoughtsFoundByKeyWord > limit)
                        {
                            runWithoutLimit = false;
                            break;
                        }
                        page++;
                    }
                    // This is a running total of raw per-keyword hit counts and is used only in
                    // the final log message.
                    thoughtsFoundByRelationShip += thoughtsFoundByKeyWord;
                    // The first keyword's sets become the base even if it hit its limit, because
                    // runWithoutLimit is not checked here.
                    if (i == 0)
                    {
                        thoughtIdsFound = idsFound;
                        linkIdsFound = linkIds;
                        contentIdsFound = contentIds;
                    }
                    else if (runWithoutLimit)
                    {
                        // Intersection keeps ids that match every complete keyword. For example,
                        // {A,B,C} and {B,C,D} give {B,C}. A keyword that hit its limit is skipped,
                        // so its partial sets cannot wrongly narrow the result.
                        thoughtIdsFound.IntersectWith(idsFound);
                        linkIdsFound.IntersectWith(linkIds);
                        contentIdsFound.IntersectWith(contentIds);
                    }


                    // The total is taken across all three sets after each keyword.
                    totalThoughtsFound = thoughtIdsFound.Count + linkIdsFound.Count + contentIdsFound.Count;
                    __x__xx_xxx__xx__xx_x__.Debug(LogMessage.Create(DecryptString("", "") + userInput + DecryptString(")5HFX\\\u0018\u001C", "^\u0093ÎM\u0018÷Îù") + string.Format("{0}", i) + DecryptString("\u000C\u001D", "ß\u00AD\u009F\t;ef\u000Bý") + keyWord + DecryptString("4\u0001\\@B\\(\u000C'0\u0004\u0014TU", "O\u0089ÖjR\\gµE") + string.Format("{0}", totalThoughtsFound) + DecryptString("\u0099\u0080ç", "ÉEÎÛÓ\u0016±»ÑUj\u0095õ") + string.Format("{0}", stopWatch.ElapsedMilliseconds), Array.Empty<object>()), 7730);

                    // Intersection can only shrink the sets, so once the total falls below this
                    // threshold the remaining keywords are not applied.
                    if (totalThoughtsFound < _xxxxxxx_xx___x_x_xx__x)
                        break;
                }
                __x__xx_xxx__xx__xx_x__.Debug(LogMessage.Create(DecryptString("", ".\u007Flº\u0088îÂ\u0016ºoÄãU4\u009A²]ë") + userInput + DecryptString("\u0005\tWXJe-?6A/\u001A\u001F\u0019÷«Ò¹", "I\u0083È\u008CWàï\"P") + string.Format("{0}", stopWatch.ElapsedMilliseconds) + DecryptString(",", "sH\u001D)©Ä¼Í"), Array.Empty<object>()), 7736);

                relationshipsResults = new List<ISearchableEntity>();
                // includeForgotten is passed to GetThoughts, but private thoughts are removed
                // afterwards here.
                var thoughts = entityModel.GetThoughts(thoughtIdsFound, includeForgotten);
                if (excludePrivate) thoughts.RemoveAll(thought => thought.ACType == (sbyte)ACTypes.Private);
                __x__xx_xxx__xx__xx_x__.Debug(LogMessage.Create(DecryptString("Pdy|NtKTN \"q\u007F", "") + userInput + DecryptString("ôú\u0086\u0087\u009BÖ©mcf}I\\\\\u0016}d", "r½5n") + string.Format("{0}", stopWatch.ElapsedMilliseconds) + DecryptString("(", "üO`YÈñf¯\u008467"), Array.Empty<object>()), 7743);
                relationshipsResults.AddRange(thoughts);

                allRelationShips = entityModel.GetEntitiesByIds<Link>(linkIdsFound);

                __x__xx_xxx__xx__xx_x__.Debug(LogMessage.Create(DecryptString("MOLK[o&+#;7FJ", "¼Ê)h\u0092oÀ") + userInput + DecryptString("KS\u001Dîü¯ÚôÊÀÁ\u0099\u0080ç", "ß¨\u009FD<F;ã") + string.Format("{0}", stopWatch.ElapsedMilliseconds) + DecryptString("´", ""), Array.Empty<object>()), 7747);
                // Only links of kind Normal are kept.
                allRelationShips = allRelationShips.Where(link => link.Kind == LinkKinds.Normal).ToList();

                var linksToRemove = new List<Link>();
                foreach (var link in allRelationShips)
                {
                    // Both endpoint thoughts are looked up one link at a time, so each link costs
                    // two lookups.
                    var thoughtA = GetThoughtInfo(common, link.ThoughtIdA).Thought;
                    var thoughtB = GetThoughtInfo(common, link.ThoughtIdB).Thought;

                    // A link is kept (continue) only when both endpoints pass the forgotten filter
                    // and the private filter. Any failure puts it on the removal list.
                    if (includeForgotten || (thoughtA.ForgottenDateTime == null && thoughtB.ForgottenDateTime == null))
                    { 
                        if (!excludePrivate || (thoughtA.ACType != EnumHelper.ToSByte(ACTypes.Private) && thoughtB.ACType != EnumHelper.ToSByte(ACTypes.Private)))
                            continue;
                    }

                    linksToRemove.Add(link);
                }
                // Links are removed after the loop because removing from allRelationShips while
                // iterating over it would throw.
                allRelationShips.RemoveAll(link => linksToRemove.Contains(link));

                relationshipsResults.AddRange(allRelationShips);

                var contents = entityModel.GetContents(contentIdsFound);
                __x__xx_xxx__xx__xx_x__.Debug(LogMessage.Create(DecryptString(",\u0010íèúÈÇÈÂÔÖåë", "?n5\u0095fè") + userInput + DecryptString("r|\u0004\u0005\u0005X<çáñõÆÈÂòÈ\u00A0¢§©Á¨Ï", "Ù/¶\u0095«ï#\u0095gê\u0017¶\u000Bd") + string.Format("{0}", stopWatch.ElapsedMilliseconds) + DecryptString("¼", ""), Array.Empty<object>()), 7763);
                relationshipsResults.AddRange(contents);


                // The combined list of thoughts, then links, then contents is handed to
                // SearchThoughts with the normalized input, and its output is the final result.
                thoughtResults = SearchThoughts(relationshipsResults, userInput);
                __x__xx_xxx__xx__xx_x__.Debug(LogMessage.Create(DecryptString("", "") + userInput + DecryptString("$*bwmRHP\u001B", "ço³÷oÃ\u0097") + string.Format("{0}", thoughtResults.Count) + DecryptString("", "ñ°¨\u007FGÝ") + string.Format("{0}", stopWatch.ElapsedMilliseconds) + DecryptString("\u000FPO+&r", "õ\u0096ù¨&\u009A") + string.Format("{0}", thoughtsFoundByRelationShip) + DecryptString("\u0081ÜÀÝØª¸ü", ""), Array.Empty<object>()), 7768);

                return MagicResult.FromEntities(thoughtResults);

            }
        }
        /// <summary>
        /// Returns false for null text. Otherwise it splits the text into words and returns true if
        /// at least one word starts with prefix, using the default culture-sensitive StartsWith.
        /// </summary>
        public static bool HasWordStartingWith(string text, string prefix)
        {
            if (text == null) return false;
            return TextTools.SplitWords(text, false).ToList().Count(word => word.StartsWith(prefix)) > 0;
        }
    }
}
