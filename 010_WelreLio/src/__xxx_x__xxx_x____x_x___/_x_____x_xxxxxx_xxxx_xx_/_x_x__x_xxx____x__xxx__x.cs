/*
 * Holds per-operation state for handlers. OperationContext carries the source, its settings, a
 * list of ActionDescriptor entries and a set of processed ids. RunWithItem scopes a current item
 * and its matching editor around a callback. ContextHandler subclasses receive this context in
 * Handle. ActionDescriptor pairs a name, description and kind with two RunOnceAction instances.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.__xxx_x__xxx_x____x_x___._x_____x_xxxxxx_xxxx_xx_;

internal abstract class ContextHandler
{
    public abstract void Handle(OperationContext context);
}

public sealed class ActionDescriptor
{
    public string? Name { get; set; }
    public string? Description { get; set; }
    public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_ Kind { get; set; }
    public RunOnceAction PrimaryAction { get; set; }
    public RunOnceAction SecondaryAction { get; set; }
}

internal sealed class OperationContext
{
    private WelreLio._x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_ _environment;
    private WelreLio._x_xx__xx_____xxx___x__x._x_x_x_xx____xx_xx_x.__xxxx_x_____x______xx _services;

    /// <summary>
    /// Read through Source on every access rather than stored.
    /// </summary>
    public WelreLio._x_xx__xx_____xxx___x__x.________x__xxx_x____x_ Brain => Source.___x__x___x_xxxxxx_x__x_;
    public _xx__xxx__xx_____xxxxx Source { get; }
    public WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx CurrentItem { get; private set; }
    public WelreLio._x_xx__xx_____xxx___x__x.__xxxxx__x_xxxx_____x___ CurrentEditor { get; private set; }
    public WelreLio._x_xx__xx_____xxx___x__x._x_x____x__xxxx_xxxx__xx Settings { get; }
    public List<ActionDescriptor> Actions { get; } = [];
    public HashSet<string> ProcessedIds { get; } = [];

    public OperationContext(_xx__xxx__xx_____xxxxx source, WelreLio._x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_ environment, WelreLio._x_xx__xx_____xxx___x__x._x_x_x_xx____xx_xx_x.__xxxx_x_____x______xx services)
    {
        Source = source;
        _environment = environment;
        _services = services;
        // Settings are built once, at construction, from a member of the source.
        Settings = WelreLio._x_xx__xx_____xxx___x__x._x_x____x__xxxx_xxxx__xx._x_________x_xxxxxxx__x_(source.___x__x_xxx__xx_x__xxxx_);
    }

    private void SetCurrentItem(WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx item)
    {
        CurrentItem = item;
        // A null item also clears the editor. Otherwise a new editor is built for each item from
        // the environment, the same source member Brain reads, the services and a fixed kind.
        CurrentEditor = item != null ? new WelreLio._x_xx__xx_____xxx___x__x.__xxxxx__x_xxxx_____x___(_environment._xx____xx_x_x__xxx_____, Source.___x__x___x_xxxxxx_x__x_, _services, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx__xx_x____xx___x_x_.________x_x_xx, item) : null;
    }

    internal void RunWithItem(WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx item, Action action)
    {
        // CurrentItem and CurrentEditor are set only while action runs and are reset to null after
        // it returns.
        SetCurrentItem(item);

        action();

        SetCurrentItem(null);
    }
}
