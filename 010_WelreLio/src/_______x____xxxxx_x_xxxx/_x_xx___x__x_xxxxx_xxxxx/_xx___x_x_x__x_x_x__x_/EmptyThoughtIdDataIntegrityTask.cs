using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx._xx___x_x_x__x_x_x__x_;

internal sealed class EmptyThoughtIdDataIntegrityTask : BrainEventHandler<_____xxxxx______xx_x___>
{
    private readonly ICoreBlobStore _blobStore;

    public EmptyThoughtIdDataIntegrityTask(ICoreBlobStore blobStore)
    {
        this._blobStore = blobStore;
    }

    public override void _x____xxxx__xxxxxxx_____(_xxxxxxxxxx_x_x_xxxxx_x context, _____xxxxx______xx_x___ entity)
    {
        base._x____xxxx__xxxxxxx_____(context, entity);

        if (((__xxxx___xxx_xx_xxx_xx__)entity).Id == Guid.Empty)
            this._blobStore.__xx__xxx_x___x_xx_x___x(context._x_x__xxx_xx__xx_x___xx_, ((__xxxx___xxx_xx_xxx_xx__)entity).Id);
    }
}
