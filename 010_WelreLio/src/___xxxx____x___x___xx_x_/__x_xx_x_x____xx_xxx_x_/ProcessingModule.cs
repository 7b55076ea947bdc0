namespace WelreLio.___xxxx____x___x___xx_x_.__x_xx_x_x____xx_xxx_x_;
internal abstract class ProcessingModule
{
    public abstract void Process(ProcessingContext context);
}
