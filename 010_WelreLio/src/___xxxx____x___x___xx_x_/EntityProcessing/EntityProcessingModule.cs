using System.Collections.Concurrent;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing;
internal abstract class EntityProcessingModule<T> : object where T : ____xx_xxxxx__x__xx_.IBrainEntity
{
    public abstract void Process(ProcessingContext context, T entity);
}
