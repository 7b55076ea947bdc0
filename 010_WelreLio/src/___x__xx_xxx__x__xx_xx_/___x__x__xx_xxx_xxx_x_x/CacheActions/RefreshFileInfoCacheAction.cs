using System;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x.CacheActions;

internal sealed class RefreshFileInfoCacheAction : RefreshCacheAction<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x> {
	public RefreshFileInfoCacheAction(WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreBlobStore blobStore) {
		_blobStore = blobStore;
	}

	public override void Execute(_x_x____x_x____xxxx_x_xx context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x entity) {
		base.Execute(context, entity);
		if (((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) entity).Id == Guid.Empty)
		{
			_blobStore.______x_xx_x_x__xx_xxx_(context.__xx__x___xx_x___xxxxxx_, ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) entity).Id);
		}
	}

	private readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreBlobStore _blobStore;
}
