/*
 * Holds a brain id, an item id and a location string as a plain settable record.
 */
using System;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public sealed class _xx_xxx_x_xxxxxxx__x_x_
{
    public Guid BrainId { get; set; }

    public Guid Id { get; set; }

    public string Location { get; set; }

    /// <summary>
    /// Defaults use Guid.Empty and an empty string, so no property starts null.
    /// </summary>
    public _xx_xxx_x_xxxxxxx__x_x_()
    {
        BrainId = Guid.Empty;
        Id = Guid.Empty;
        Location = "";
    }

    public _xx_xxx_x_xxxxxxx__x_x_(Guid brainId, Guid id, string location)
    {
        BrainId = brainId;
        Id = id;
        Location = location;
    }
}
