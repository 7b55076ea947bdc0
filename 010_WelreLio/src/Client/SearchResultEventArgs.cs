/*
 * Carries one search panel result entry to event handlers, along with a Handled flag that a
 * handler can set.
 */
namespace WelreLio.Client;

public class SearchResultEventArgs : EventArgs
{
#pragma warning disable CS8618, DOC2201, DOC2302, DOC2401
	public SearchPanel.
	       	ResultEntry Entry;
	public bool Handled;
#pragma warning restore CS8618, DOC2201, DOC2302, DOC2401
}
