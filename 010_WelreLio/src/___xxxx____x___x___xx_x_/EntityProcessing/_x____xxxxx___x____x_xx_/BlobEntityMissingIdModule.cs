namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing._x____xxxxx___x____x_xx_;
using System;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
internal sealed class BlobEntityMissingIdModule : MissingIdModule<__x___x_x_xxx_x_xx_x>
{
    private readonly WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ICoreBlobStore _blobStore;
    public BlobEntityMissingIdModule(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ICoreBlobStore blobStore)
    {
        _blobStore = blobStore;
    }
    public override void Process(ProcessingContext context, __x___x_x_xxx_x_xx_x entity)
    {
        base.Process(context, entity);
        if (((IIdEntity)entity).Id == Guid.Empty)
            _blobStore._x___xx___xx_xxxx__xxx(context.Root, ((IIdEntity)entity).Id);
    }
}
