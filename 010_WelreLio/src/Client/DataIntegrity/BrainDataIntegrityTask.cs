/*
 * Abstract base for brain-wide checks, though the runner finds them by method signature.
 */
namespace WelreLio.Client.DataIntegrity
{
	internal abstract class BrainDataIntegrityTask
	{
		public abstract void Process(DataIntegrityRunContext runContext);
	}
}
