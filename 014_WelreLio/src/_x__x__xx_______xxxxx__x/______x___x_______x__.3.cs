/*
 * Runs a full-text search over a brain and returns ranked matching thoughts, links and data
 * strings. GetData splits the cleaned search text into terms and pages through connection.Search
 * for each term. It sorts hits into three id sets by match channel and intersects the sets across
 * terms. It then loads the surviving entities, filters them by forgotten state and access, and
 * hands them to RankResults. ContainsWordStartingWith is a separate static helper that tests
 * tokenized text for a word prefix.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x__xx_______xxxxx__x._x_x_________x_x______x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;

namespace WelreLio._x__x__xx_______xxxxx__x
{
	public partial class ______x___x_______x__
	{
		// Called in this class and defined nowhere: joined to the project decoder.
		private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

		public BrainData GetData(BrainDataRequest request, string searchText, bool searchLabels, bool includeForgotten, bool onlyPublic, bool searchLinks, bool searchContent)
		{
			BrainData result;
			// A request whose UriParts flag is false gets an error result before any text is
			// processed or a connection is opened.
			if (!request.UriParts)
			{
				result = BrainDataResult<BrainData>.Error();
			}
			else
			{
				searchText = StringCleaner.Clean(searchText);
				string[] rawTerms;
				string[] terms = this.GetSearchTerms(searchText, true, out rawTerms);
				// When cleaning leaves no terms, an empty success list is returned and no
				// connection is opened.
				if (terms.Length == 0)
				{
					result = BrainData.Ok(new List<ISearchableEntity>());
				}
				else
				{
					// The using block disposes the connection after every lookup below, including
					// the per-link thought loads.
					using (IBrainDataConnection connection = this._xxx_xxxxxx_x___xx_xx_x_.GetConnection(request))
					{
						Stopwatch stopwatch = new Stopwatch();
						stopwatch.Start();
						HashSet<Guid> thoughtIds = null;
						HashSet<Guid> linkIds = null;
						HashSet<Guid> dataStringIds = null;
						int matchCount = 0;
						int rowCount = 0;
						// Thought names are always searched; the flags only add channels. Matches
						// in channels left out of this set are skipped and not counted.
						HashSet<SearchMatch.MatchChannel> channels = new HashSet<SearchMatch.MatchChannel>();
						channels.Add(SearchMatch.MatchChannel.ThoughtName);
						if (searchLinks)
						{
							channels.Add(SearchMatch.MatchChannel.LinkName);
						}
						if (searchLabels)
						{
							channels.Add(SearchMatch.MatchChannel.ThoughtLabel);
						}
						if (searchContent)
						{
							channels.Add(SearchMatch.MatchChannel.NoteText);
							channels.Add(SearchMatch.MatchChannel.AttachmentName);
							channels.Add(SearchMatch.MatchChannel.AttachmentContent);
						}
						for (int i = 0; i < terms.Length; i++)
						{
							string term = terms[i];
							// Once the first term has been applied, any later single-character
							// term ends the narrowing loop instead of being searched.
							if (i > 0 && term.Length < 2)
							{
								break;
							}
							HashSet<Guid> termThoughtIds = new HashSet<Guid>();
							HashSet<Guid> termLinkIds = new HashSet<Guid>();
							HashSet<Guid> termDataStringIds = new HashSet<Guid>();
							int termRowCount = 0;
							bool complete = true;
							int page = 0;
							for (;;)
							{
								int pageRowCount = 0;
								// The search fetches pages of 1000 rows, with the offset as page
								// times 1000, so page 2 starts at row 2000.
								List<SearchMatch> matches = connection.Search(term, page * 1000, 1000);
								foreach (SearchMatch match in from candidate in matches
									where channels.Contains(candidate.Channel)
									select candidate)
								{
									if (match.Channel == SearchMatch.MatchChannel.LinkName)
									{
										termLinkIds.Add(match.EntityId);
									}
									else if (match.Channel == SearchMatch.MatchChannel.NoteText || match.Channel == SearchMatch.MatchChannel.AttachmentName || match.Channel == SearchMatch.MatchChannel.AttachmentContent)
									{
										termDataStringIds.Add(match.EntityId);
									}
									else
									{
										termThoughtIds.Add(match.EntityId);
									}
									pageRowCount++;
								}
								termRowCount += pageRowCount;
								// A single-term search caps at 1000 counted rows. With several
								// terms, the cap is one of two fields, picked by whether the term
								// contains braces.
								int limit = (terms.Length < 2) ? 1000 : (textContainsBraces(term) ? __xx__x_x_x__xxx_x_xx__ : _x_xxxx__x_xx___xxx___x_);
								// A short page means the results are exhausted, so the loop stops
								// before the cap check. The check uses the raw page size, while
								// the cap counts only filtered rows.
								if (matches.Count < 1000)
								{
									break;
								}
								// Example with one term: two full pages of all-matching rows give
								// 2000, which is more than 1000, so paging stops and the term is
								// marked incomplete.
								if (termRowCount > limit)
								{
									complete = false;
									break;
								}
								page++;
							}
							rowCount += termRowCount;
							// The first term always seeds the three sets, even when incomplete. A
							// later term only narrows them when its paging finished, so a
							// truncated term cannot drop real matches.
							if (i == 0)
							{
								thoughtIds = termThoughtIds;
								linkIds = termLinkIds;
								dataStringIds = termDataStringIds;
							}
							else if (complete)
							{
								thoughtIds.IntersectWith(termThoughtIds);
								linkIds.IntersectWith(termLinkIds);
								dataStringIds.IntersectWith(termDataStringIds);
							}
							matchCount = thoughtIds.Count + linkIds.Count + dataStringIds.Count;
							__xx_x_xx____x___x___x.Debug(LogMessage.Format(DecodeString("", "") + searchText + DecodeString("¶¸ËÃßÙ\u009Bá", "`\u0005Ècé¬") + i + DecodeString("\u008A\u0097", "\u008A\u008C÷¡7ò<Ýf~Þ") + term + DecodeString("§°ãñÑÍßý´¡«¥çÄ", "") + matchCount + DecodeString("\u0081è\u008F", "kê\u0095µÕ^è\"") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()), 7724);
							// Narrowing stops once the combined count falls below the threshold
							// field, because further terms could only shrink it.
							if (matchCount < __xx_x_____xx__x__xx_x)
							{
								break;
							}
						}
						__xx_x_xx____x___x___x.Debug(LogMessage.Format(DecodeString("8\u001C\u0011äæÜóüÖÈÚ\u0099ç", "]ëq±ú\u0013\u008E") + searchText + DecodeString("ùÅ\u008B\u009C\u008E\"h|{>bYZ^2h\u000Fv", "") + stopwatch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture) + DecodeString("%", ""), Array.Empty<object>()), 7730);
						List<ISearchableEntity> entities = new List<ISearchableEntity>();
						// Forgotten thoughts are excluded at load time unless includeForgotten is
						// set.
						List<Thought> thoughts = connection.GetThoughtsByIds(thoughtIds, includeForgotten);
						if (onlyPublic)
						{
							// With onlyPublic set, thoughts whose ACType equals 1 are dropped.
							thoughts.RemoveAll((Thought thought) => thought.ACType == 1);
						}
						__xx_x_xx____x___x___x.Debug(LogMessage.Format(DecodeString("", "vÅØ¥yvLb$\u007F") + searchText + DecodeString("", "\u008BJÁ®½{#\u009Cì") + stopwatch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture) + DecodeString("ð", ""), Array.Empty<object>()), 7737);
						entities.AddRange(thoughts);
						List<BelleRen> links = connection.GetLinksByIds<BelleRen>(linkIds);
						__xx_x_xx____x___x___x.Debug(LogMessage.Format(DecodeString("\u001D?<;\u000B?\u0016\u001Bóëç¶º", "\u001D]Ã\u000B") + searchText + DecodeString("", "´~\u0004\u0002ÝË") + stopwatch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture) + DecodeString("û", "då©áÆ"), Array.Empty<object>()), 7741);
						// Only links of kind Child are kept as results.
						links = links.Where((BelleRen candidate) => candidate.Kind == LinkKind.Child).ToList<BelleRen>();
						List<BelleRen> hiddenLinks = new List<BelleRen>();
						// Each link loads both endpoint thoughts, which means two lookups per
						// link. A link is hidden if either endpoint is forgotten while
						// includeForgotten is false, or if onlyPublic is set and either endpoint
						// is Private.
						foreach (BelleRen link in links)
						{
							Thought thoughtA = this.GetThoughtByIdPrivate(request, link.ThoughtIdA).Thought;
							Thought thoughtB = this.GetThoughtByIdPrivate(request, link.ThoughtIdB).Thought;
							if (includeForgotten || (thoughtA.ForgottenDateTime == null && thoughtB.ForgottenDateTime == null))
							{
								if (!onlyPublic || (thoughtA.ACType != EnumConverter.ToValue(AccessType.Private) && thoughtB.ACType != EnumConverter.ToValue(AccessType.Private)))
								{
									continue;
								}
							}
							hiddenLinks.Add(link);
						}
						// The hidden links are collected first and removed afterwards, so the list
						// is not changed while it is being iterated.
						links.RemoveAll((BelleRen candidate) => hiddenLinks.Contains(candidate));
						entities.AddRange(links);
						List<DataString> dataStrings = connection.GetDataStringsByIds(dataStringIds);
						__xx_x_xx____x___x___x.Debug(LogMessage.Format(DecodeString("", "\u0096xåÊï\"å¢0") + searchText + DecodeString("ôú\u0086\u0087\u009BÖ¾d`vtEI]sK!%&*@'N", "") + stopwatch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture) + DecodeString("\u001E", "9ºñJÂÐÊä2¦\u001Eí"), Array.Empty<object>()), 7757);
						entities.AddRange(dataStrings);
						// Ranking gets the whole cleaned search text, not the individual terms.
						List<ISearchableEntity> ranked = this.RankResults(entities, searchText);
						__xx_x_xx____x___x___x.Debug(LogMessage.Format(DecodeString("", " jÄ\u000E") + searchText + DecodeString("LR\nïõúðø\u0083", "\u001B\u000EôM\u0089«c") + ranked.Count.ToString(CultureInfo.InvariantCulture) + DecodeString("¨â÷éÇÃ×Êà®\u00A0õ", "") + stopwatch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture) + DecodeString("é¶¥±\u0088Ì", "Dy\"éÖ\u000B") + rowCount.ToString(CultureInfo.InvariantCulture) + DecodeString("", "ûð\u0012¾.ÏÝ·o\u0082\u009FGvL"), Array.Empty<object>()), 7762);
						result = BrainData.Ok(ranked);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns false for null text. Otherwise it tokenizes the text and checks each word with
		/// the culture-sensitive StartsWith. An empty prefix matches any word, so any text that
		/// yields a token returns true.
		/// </summary>
		public static bool ContainsWordStartingWith(string text, string prefix)
		{
			if (text == null)
			{
				return false;
			}
			return TextTokenizer.Tokenize(text, false).ToList<string>().Count((string word) => word.StartsWith(prefix)) > 0;
		}
	}
}
