/*
 * Implements IAttachmentSourceDirectoryVerifier with a Verify that accepts any brain, location
 * type and context without checking or throwing.
 */
using System;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public sealed class NoOpAttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
    {
        public void Verify(Guid brainId, WelreLio.Core.Model.Attachment.LocationType source, WelreLio.Core.Brain context)
        {

        }
    }
}
