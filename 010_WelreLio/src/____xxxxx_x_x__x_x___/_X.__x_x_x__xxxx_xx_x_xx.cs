/*
 * Filters incoming file events and passes them to a queue whose callback resolves each event's
 * path through the client logic and forwards it to a handler. Suppression scopes, returned by the
 * public method as IDisposable, call one queue method on creation and another on disposal, and can
 * register an item pair. While the queue flag is set, events whose item pair is registered are
 * dropped before queuing. The handler is resolved lazily, on first use inside the callback.
 */
using System;
using System.Collections.Generic;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio.____xxxxx_x_x__x_x___;

public class _x_xx_x_x__xxxx_xx_x_xx : IFileSystemEventProcessor
{
    private readonly _xx__xx___x___x_x_x_x__<_xx___xxx__xxx_x__xxx__x> _eventQueue;
    private readonly IClientLogic _clientLogic;
    private readonly Lazy<_x___xx_x_x_xxx_xxx___xx> _handler;
    /// <summary>
    /// Tuple compares its Guids by value, so a freshly built pair matches; duplicates are kept, and
    /// each disposal removes one occurrence.
    /// </summary>
    private readonly List<Tuple<Guid, Guid>> _suppressedPairs = [];

    public _x_xx_x_x__xxxx_xx_x_xx(
        IDependencyResolver resolver,
        IClientLogic clientLogic)
    {
        _clientLogic = clientLogic;
        _handler = new Lazy<_x___xx_x_x_xxx_xxx___xx>(() => resolver._x_xx___x_xxx___x_x_xx<_x___xx_x_x_xxx_xxx___xx>());
        _eventQueue = new _xx__xx___x___x_x_x_x__<_xx___xxx__xxx_x__xxx__x>(1,
            ProcessEvent);
    }

    protected bool _xx___xxxx_x____x_____x => _eventQueue._xx____x__xx__xx__xx__x_;

    public sealed class _____xxx_xxx_x_x_xxx_xx : IDisposable
    {
        private readonly _x_xx_x_x__xxxx_xx_x_xx _owner;
        private readonly Tuple<Guid, Guid> _pair;

        public _____xxx_xxx_x_x_xxx_xx(_x_xx_x_x__xxxx_xx_x_xx owner, Tuple<Guid, Guid> pair)
        {
            _owner = owner;
            _pair = pair;
            // Suppression starts in the constructor, so it is active as soon as the scope is
            // returned.
            owner.__xx__xxx___xxx___x_x__(pair);
        }

        public void Dispose()
        {
            _owner.__x_x_x_xx__x_x_x_xx_xx_(_pair);
        }
    }

    public System.IDisposable _x_x__x_x_____x_x__(System.Tuple<System.Guid, System.Guid> suppressedPair = null)
    {
        return new _____xxx_xxx_x_x_xxx_xx(this, suppressedPair);
    }

    protected void __xx__xxx___xxx___x_x__(Tuple<Guid, Guid> pair)
    {
        _eventQueue._____xx_x_____xxxx__x();
        if (pair != null)
        {
            _suppressedPairs.Add(pair);
        }
    }

    protected void __x_x_x_xx__x_x_x_xx_xx_(Tuple<Guid, Guid> pair)
    {
        _eventQueue.___x_x_x__xxx___xx_x_x__();
        if (pair != null)
        {
            _suppressedPairs.Remove(pair);
        }
    }

    public void __x_____xxx__x___xx_x_xx(_xx___xxx__xxx_x__xxx__x fileEvent)
    {
        // The pair check runs only while the queue flag is true; otherwise every event is queued
        // without a lookup, and an event whose path the lookup rejects here is dropped.
        if (_xx___xxxx_x____x_____x)
        {
            if (!_clientLogic._x____xxxxx__xxxxxx_____(fileEvent.___xx_xx____x___xxx_xxxx,
                    out var firstText, out var secondText, out var itemId,
                    out var thirdText, out var itemInfo))
            {
                return;
            }

            var pair = new Tuple<Guid, Guid>(itemInfo._x_x___xx__x__________x,
                itemInfo._xx_xx__xxx___xxxx_xxx_x);
            if (_suppressedPairs.Contains(pair))
            {
                return;
            }
        }

        _eventQueue.__x____xxxx_x__x__x_xx(fileEvent);
    }

    private void ProcessEvent(_xx___xxx__xxx_x__xxx__x fileEvent)
    {
        if (!_clientLogic._x____xxxxx__xxxxxx_____(fileEvent.___xx_xx____x___xxx_xxxx,
                out var firstText, out var secondText,
                out var itemId, out var thirdText,
                out var itemInfo))
        {
            return;
        }

        // Only events in this state also go to the first handler call; every event that passes the
        // lookup then reaches the second call with None.
        if (fileEvent.____xxxx__xxxxx___x_xxx ==
            __x_x__xxxx___x_xx_xx_xx.______x_x__xx_x_xxxxxx_x)
        {
            _handler.Value._____x_x_x___xxxx___x__x(fileEvent.___xx_xx____x___xxx_xxxx);
        }

        _handler.Value._xxxxxxx_x_x__x__x_xx__x(itemId,
            _xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.None,
            itemInfo);
    }
}
