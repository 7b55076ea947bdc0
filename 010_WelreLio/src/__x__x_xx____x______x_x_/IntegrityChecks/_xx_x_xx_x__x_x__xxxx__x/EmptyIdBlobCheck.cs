using System;

using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;

namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks._xx_x_xx_x__x_x__xxxx__x
{
    internal sealed class EmptyIdBlobCheck : EmptyIdCheck<_xx_xx_x__x_x_xx_xx_xxx_>
    {
        private readonly ICoreBlobStore blobStore;

        public EmptyIdBlobCheck(ICoreBlobStore blobStore)
        {
            this.blobStore = blobStore;
        }

        public override void Check(CheckContext context, _xx_xx_x__x_x_xx_xx_xxx_ entity)
        {
            base.Check(context, entity);

            if (((___x_xx_x__xxx__x__x___)entity).Id == Guid.Empty)
                blobStore._xxxxx_x_x_x_x_xx____xx(context.TargetId, ((___x_xx_x__xxx__x__x___)entity).Id);
        }
    }
}
