using Lucene.Net.Index;
using Lucene.Net.Util;
using WelreLio;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio._xxxxx_x__xx_xx_xx_____
{
    /// <summary>
    /// Apply access control list to search results. If use not in list of allowed users, he has no right to view the document.
    /// </summary>
    public partial class AccessListResultFilter : ISearchResultAccessControlFilter
    {
    }
}
