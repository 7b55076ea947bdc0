/*
 * Downloads catalog text for each CatalogKind into a shared static dictionary and runs filtered,
 * paged searches over its newline-separated lines. PreloadAllAsync loads the five listed kinds one
 * after another and logs the elapsed milliseconds. SearchAsync loads a missing kind on demand and
 * falls back to BuiltInCatalog entries when the stored text is null. It returns a SearchPage
 * holding a markup string and the emitted lines for at most MaxResults matches after skipping
 * offset matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using WelreLio.Common.Logging;

namespace Ixlerio.Catalogs
{
	public class CatalogSearch
	{
		public static async Task PreloadAllAsync()
		{
			// The flag is set before the first await, so a call made during loading returns at
			// once instead of starting a second load.
			if (!CatalogSearch.preloadStarted)
			{
				CatalogSearch.preloadStarted = true;
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				await CatalogSearch.LoadAsync(CatalogKind.Set1);
				await CatalogSearch.LoadAsync(CatalogKind.Set2);
				await CatalogSearch.LoadAsync(CatalogKind.Set3);
				await CatalogSearch.LoadAsync(CatalogKind.Set4);
				await CatalogSearch.LoadAsync(CatalogKind.Set5);
				CatalogSearch.Logger.Log(LogText.Format(CatalogSearch.Decode("=ïðàùóÂÎÔÜ\u009F\u00A0¢º¯Â\u0085\u0099\u0084\u008Au-}u\u0002", "kmQO°>\u001E\u0097z²\u000BWb1ù") + string.Format("{0}", stopwatch.ElapsedMilliseconds), Array.Empty<object>()), 29);
			}
		}

		public static async Task LoadAsync(CatalogKind kind)
		{
			// A kind not handled by the switch downloads from BaseUrl alone.
			string text = ServerSettings.BaseUrl;
			switch (kind)
			{
				case CatalogKind.Set1:
					text += CatalogPaths.Set1Path;
					break;
				case CatalogKind.Set2:
					text += CatalogPaths.Set2Path;
					break;
				case CatalogKind.Set4:
					text += CatalogPaths.Set4Path;
					break;
				case CatalogKind.Set3:
					text += CatalogPaths.Set3Path;
					break;
				case CatalogKind.Set5:
					text += CatalogPaths.Set5Path;
					break;
			}
			// The entry is stored only after the download finishes, so a concurrent SearchAsync
			// can still find the kind missing and load it again.
			Dictionary<CatalogKind, string> dictionary = CatalogSearch.Catalogs;
			CatalogKind loadedKind = kind;
			string text2 = await WebLoader.DownloadStringAsync(text, true);
			dictionary[loadedKind] = text2;
		}

		public static async Task<CatalogSearch.SearchPage> SearchAsync(CatalogKind kind, string filter, bool onlyAvailable, string markup, string extra, int offset)
		{
			// When markup contains the first decoded marker, it is cut before the first occurrence
			// of a second decoded string, which therefore has to be present too.
			if (markup != null && markup.Contains(CatalogSearch.Decode("Â", "5ØGsöøLøê&=")))
			{
				markup = markup.Substring(0, markup.IndexOf(CatalogSearch.Decode(")", "l\u0095YÇ\u008F")));
			}
			CatalogSearch.SearchPage page = new CatalogSearch.SearchPage();
			StringBuilder stringBuilder = new StringBuilder();
			page.TotalCount = 0;
			page.ResultCount = 0;
			page.Offset = offset;
			if (!CatalogSearch.Catalogs.ContainsKey(kind))
			{
				await CatalogSearch.LoadAsync(kind);
			}
			string content = CatalogSearch.Catalogs[kind];
			string[] array;
			// A null stored value selects the built-in default entries.
			if (content == null)
			{
				array = BuiltInCatalog.GetDefaultEntries();
			}
			else
			{
				array = content.Split(new char[] { '\n' });
			}
			// Null or empty markup falls back to DefaultMarkup, which is inserted into every
			// emitted entry.
			string text = (string.IsNullOrEmpty(markup) ? CatalogSearch.DefaultMarkup : markup);
			int skipped = 0;
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string text2 = array2[i];
				// A line matches when the filter is null or whitespace or occurs in it ignoring
				// case, and, with onlyAvailable, when BuiltInCatalog.IsAvailable accepts it.
				if ((filter == null || string.IsNullOrEmpty(filter.Trim()) || text2.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) != -1) && (!onlyAvailable || BuiltInCatalog.IsAvailable(text2)))
				{
					// With offset 30 and 100 matches, matches 1–30 are skipped and 31–55 are
					// emitted (25). TotalCount still ends at 100 because every match is counted.
					if (skipped < page.Offset)
					{
						skipped++;
					}
					else if (page.ResultCount < CatalogSearch.MaxResults)
					{
						// Separators go between entries, never before the first.
						if (page.ResultCount > 0)
						{
							stringBuilder.Append(CatalogSearch.Decode("q", "ºù\n¼\u001FÈ3"));
							stringBuilder.Append(CatalogSearch.Decode("$=:3/", "|ÔÅñ\u00181"));
						}
						stringBuilder.Append(text2 + CatalogSearch.Decode("*?mQU__|j,91\u000B\u0019HZâåì÷þÁ\u0091××Ñ²à§²\u0098\u008CÊÇÐ18qv\u0019\u000B\u0019\r4", ""));
						stringBuilder.Append(text);
						stringBuilder.Append(CatalogSearch.Decode("ÔÝ\u008Fpr~|\u001D\u0005HZR7g792\u000F\u0001\rA¬", "") + text2 + CatalogSearch.Decode("m>\u000B\u0007\u001D\u000Bº¤", "") + extra + CatalogSearch.Decode(",<&", "\u008E\u000C\u0014_·["));
						page.Items.Add(text2);
						page.ResultCount++;
					}
					page.TotalCount++;
				}
			}
			page.Html = stringBuilder.ToString();
			return page;
		}

		private static string Decode(string data, string key)
		{
			// Keys shorter than four characters return the data unchanged, so the calls here with
			// an empty key use their text as written.
			if (key.Length < 4) return data;
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		public CatalogSearch()
		{
		}

		public const int MaxResults = 25;

		private static readonly ILogger Logger = LogManager.GetLogger(CatalogSearch.Decode("", "ä\u001EZR\u0016©"));

		private static readonly string DefaultMarkup = CatalogSearch.Decode("z]Yc;$1<\rM\u0016\tíþþ·øÊÔ\u0093Ð´¥¿¥ý\u008B\u009D\u0097\u008B!i/z|^R\u0012]/ `", "");

		private static bool preloadStarted;

		/// <summary>
		/// Shared by all calls without locking; maps each kind to its raw downloaded text.
		/// </summary>
		private static Dictionary<CatalogKind, string> Catalogs = new Dictionary<CatalogKind, string>();

		public class SearchPage
		{
			public string GetItemForIndex(int index)
			{
				// Each item covers three indexes, so index 7 maps to Items[2]; negative indexes,
				// and indexes of three times Count or more, return null.
				if (index >= 0 && index < this.Items.Count * 3)
				{
					return this.Items[index / 3];
				}
				return null;
			}

			public SearchPage()
			{
			}

			public string Html;

			/// <summary>
			/// Counts every match, including skipped ones and those past MaxResults.
			/// </summary>
			public int TotalCount;

			public int ResultCount;

			public int Offset;

			public List<string> Items = new List<string>();
		}
	}
}
