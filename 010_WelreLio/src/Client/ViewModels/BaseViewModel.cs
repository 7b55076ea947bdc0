/*
 * Abstract base for view models that are handed a BrainProvider when their page loads.
 */
namespace WelreLio.Client.ViewModels;

abstract class BaseViewModel
{
    public abstract void OnPageLoaded(BrainProvider brainProvider);
}
