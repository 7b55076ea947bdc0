/*
 * Carries the details of an entry change as an event payload, with every value set once in the
 * constructor and exposed through get-only properties.
 */
using System;
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__;

/// <summary>
/// Deriving from EventArgs lets it serve as the argument of an EventHandler&lt;T&gt; event.
/// </summary>
public class EntryChangedEventArgs: EventArgs
{
    public Guid Id { get; }
    public Guid ParentId { get; }
    public _x_x_xxxx_x_x____xxx_x_ Item { get; }
    public int Index { get; }
    public _xxxx_____x_x_x_xxxx_xxx Kind { get; }
    public int Count { get; }
    public __x_xxxxxx_xxxx___x___._xx__xxxx__x_____xx__x Mode { get; }

    /// <summary>
    /// Stores each argument unchecked, so empty Guids and negative index or count values are kept
    /// as passed.
    /// </summary>
    public EntryChangedEventArgs(
        Guid id,
        Guid parentId,
        _x_x_xxxx_x_x____xxx_x_ item,
        int index,
        _xxxx_____x_x_x_xxxx_xxx kind,
        int count,
        __x_xxxxxx_xxxx___x___._xx__xxxx__x_____xx__x mode)
    {
        Id = id;
        ParentId = parentId;
        Item = item;
        Index = index;
        Kind = kind;
        Count = count;
        Mode = mode;
    }
}
