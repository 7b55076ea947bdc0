/*
 * Base for modules that act on a whole processing context.
 */
namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing;
internal abstract class ProcessingModule
{
    public abstract void Process(ProcessingContext context);
}
