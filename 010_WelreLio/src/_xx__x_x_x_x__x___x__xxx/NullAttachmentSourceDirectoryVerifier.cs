/*
 * Implements IAttachmentSourceDirectoryVerifier with a Verify method that accepts any arguments
 * and does nothing.
 */
using System;
using WelreLio._xxxxx_xx____x__xx_x_x_;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

public sealed class NullAttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
{
    public void Verify(Guid id, WelreLio.Core.Model.Attachment.LocationType kind, WelreLio.Core.Brain source)
    {
    }
}
