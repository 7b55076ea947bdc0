using System;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public sealed class NoOpAttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
    {
        public void ____xx_x______xx_xxxxx_(Guid brainId, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.____xxxx__xxxxxx_x__x_xx._x__x__xx_x_x___xxxx__ source, ____xx__x__x__x__x._xx_xxx_xx_xx__xxxxx___ context)
        {

        }
    }
}
