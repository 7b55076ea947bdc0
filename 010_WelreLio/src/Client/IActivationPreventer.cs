/*
 * Declares one boolean check, Prevent, about whether activation is prevented.
 */
namespace WelreLio.Client
{
	public interface IActivationPreventer
	{
		bool Prevent();
	}
}
