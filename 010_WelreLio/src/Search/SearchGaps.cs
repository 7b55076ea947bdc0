// Gap: types that ISearcher (src/Search/ISearcher.cs) names in its signatures and that no file declares under any name;
// only their names are used, so they carry no members.
namespace WelreLio.Search;
