// Gap: the searcher contract that the search part's searcher copies (012: the Lucene searchers and document
// archivers, 37 files) implement as ISearcher from namespace WelreLio; declared nowhere there (the client's readable
// versions stand in WelreLio.Search and WelreLio.Searching). Its members differ from copy to copy, so it names none here;
// the UI's start adds those it calls (015 Desktop/StartGaps.cs), which the built searcher holds.
namespace WelreLio
{
    public partial interface ISearcher
    {
    }
}
