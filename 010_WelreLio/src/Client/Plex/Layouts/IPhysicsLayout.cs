/*
 * Layout that advances by one physics step per SinglePhysicsStep call.
 */
namespace WelreLio.Client.Plex.Layouts
{
	public interface IPhysicsLayout
	{
		void SinglePhysicsStep();
	}
}
