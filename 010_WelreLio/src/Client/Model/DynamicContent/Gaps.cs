// Gap: DynamicContent (and the client's request helper) import WelreLio.Core.Util and alias its JSON; no file
// declares them, and no caller uses a member of it.
namespace WelreLio.Core.Util
{
	public static class JSON
	{
	}
}
