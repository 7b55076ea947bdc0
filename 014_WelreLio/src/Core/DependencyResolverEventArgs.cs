/*
 * Event data carrying a single message string set at construction.
 */
namespace WelreLio.Core;

public class DependencyResolverEventArgs : EventArgs
{
	public string Message { get; }

	public DependencyResolverEventArgs(string message)
	{
		Message = message;
	}
}
