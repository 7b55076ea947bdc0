using Xunit;

namespace WelreLio.Tests
{
    // The "Chosen brain and desktop" tests swap the app's service container (App.Services, which App.Preferences reads)
    // and restore it afterwards, as DesktopCaptureImageTests of the "Xwt application" collection does too: run in
    // parallel, one collection's container could stand while the other's test resolves its services, or be restored over
    // the other's. The collection runs alone, after the parallel ones.
    [CollectionDefinition("Chosen brain and desktop", DisableParallelization = true)]
    public class ChosenBrainAndDesktopCollection
    {
    }
}
