/*
 * Derived interaction factories share the Plex given at construction.
 */
namespace WelreLio.Client.Plex.Interaction
{
	public abstract class PlexInteractionFactory
	{
		public Plex Plex;

		public PlexInteractionFactory(Plex plex)
		{
			this.Plex = plex;
		}
	}
}
