/*
 * Abstract base for integrity checks that inspect a whole check context.
 */
namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks
{
    internal abstract class ContextCheck
    {
        public abstract void Check(WelreLio.Client.Integrity.Checks.IntegrityCheckContext context);
    }
}
