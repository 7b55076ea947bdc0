/*
 * Adds to the nested tag filter popup a public, assignable delegate field of type SelectTag.
 */
namespace WelreLio.Desktop {
    public partial class FilterPanel {
        private partial class TagFilterPopup : FilterPanel.FilterPopup {
            public FilterPanel.TagFilterPopup.SelectTag TagSelected;
        }
    }
}
