/*
 * Gives read-only access to an attachment source: its id, name, location, kind, creation and
 * modification times, and the brain it belongs to.
 */
using System;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public interface IAttachmentSource
    {
        Guid Id { get; }
        string Name { get; }
        string Location { get; }
        _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ SourceType { get; }
        DateTime CreationDateTime { get; }
        DateTime ModificationDateTime { get; }
        Guid BrainId { get; }
    }
}
