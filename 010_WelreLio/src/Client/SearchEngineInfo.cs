/*
 * Holds a named search URL template in which PLACEHOLDER_STRING marks where the search text goes,
 * plus a built-in list of twelve such templates.
 */
using System.Collections.Generic;

namespace WelreLio.Client
{
	public class SearchEngineInfo
	{
		/// <summary>
		/// Each default Url contains this text once; this class does no substitution itself.
		/// </summary>
		public const string PLACEHOLDER_STRING = "TARGETSTRING";

		public string Name { get; set; }
		public string Url { get; set; }

		public SearchEngineInfo(string name, string url)
		{
			Name = name;
			Url = url;
		}

		/// <summary>
		/// One static list shared by all callers; adding or removing entries changes it for every
		/// reader.
		/// </summary>
		public static readonly List<SearchEngineInfo> DEFAULT_ENGINES = new List<SearchEngineInfo>
		{
			new SearchEngineInfo("Google", "http://www.google.com/search?q=TARGETSTRING"),
			new SearchEngineInfo("Bing", "http://www.bing.com/search?q=TARGETSTRING"),
			new SearchEngineInfo("DuckDuckGo", "https://duckduckgo.com/?q=TARGETSTRING"),
			new SearchEngineInfo("Images - Google", "https://www.google.com/search?q=TARGETSTRING&safe=off&source=lnms&tbm=isch&sa=X"),
			new SearchEngineInfo("Images - Bing", "http://www.bing.com/images/search?q=TARGETSTRING"),
			new SearchEngineInfo("Twitter", "https://twitter.com/search?q=TARGETSTRING"),
			new SearchEngineInfo("YouTube", "https://www.youtube.com/results?search_query=TARGETSTRING"),
			new SearchEngineInfo("Vimeo", "http://vimeo.com/search?q=TARGETSTRING"),
			new SearchEngineInfo("Amazon", "http://www.amazon.com/s?field-keywords=TARGETSTRING"),
			new SearchEngineInfo("eBay", "http://search.ebay.com/search/search.dll?satitle=TARGETSTRING"),
			new SearchEngineInfo("Yahoo", "http://search.yahoo.com/search?p=TARGETSTRING"),
			new SearchEngineInfo("Wikipedia", "http://en.wikipedia.org/wiki/Special:Search/TARGETSTRING")
		};
	}
}
