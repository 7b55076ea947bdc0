namespace WelreLio.__x__x_xx____x______x_x_._xx___xx_x__x_x_x___xx_
{
    internal abstract class ContextCheck
    {
        public abstract void Check(WelreLio.Client.Integrity.Checks.IntegrityCheckContext context);
    }
}
