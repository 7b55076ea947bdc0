// Gap: the brain list's sort order, which View.SortBrainsByName and View.SortBrainsByDate (SortBrainsByNameCommand.cs,
// SortBrainsByDateCommand.cs) set as AppState.Preferences.BrainsListSort = WelreLio.Model.BrainSortOrder.ByName / ByDate
// and read for their check marks; declared nowhere. The preference is kept with the client's other preferences
// (CoreSettings, the meta database), as a number like TodoSortOrder; unset it reads as the first order, by name.
namespace WelreLio.Model
{
    public enum BrainSortOrder
    {
        ByName,
        ByDate,
    }
}

namespace WelreLio.Client
{
    public partial class CoreSettings
    {
        private const string Preferences_BrainsListSort = "preferences.brainslistsort";

        public WelreLio.Model.BrainSortOrder BrainsListSort
        {
            get { IsValueSet<int>(Preferences_BrainsListSort, out var sort); return (WelreLio.Model.BrainSortOrder)sort; }
            set { UpdateValue(Preferences_BrainsListSort, (int)value); }
        }
    }
}
