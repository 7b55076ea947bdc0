/*
 * Adds one public SelectTag field to the nested TagQuickSearch class.
 */
namespace WelreLio.KeyboardSearch
{
	public partial class SearchBox
	{
		private partial class TagQuickSearch : QuickSearch
		{
			public SelectTag _selectTag;
		}
	}
}
