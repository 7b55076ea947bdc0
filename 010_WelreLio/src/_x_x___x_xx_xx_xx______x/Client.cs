/*
 * Defines a file-system event record and two processors for it, plus a static table of encoded
 * string pairs. The working processor takes events in, and while its queue reports paused it drops
 * any event whose entry comes from a suppressed source pair; every other event goes to the queue.
 * The queue later calls HandleEvent, which passes the entry to a synchronizer that is resolved
 * lazily. Suppression scopes call the queue and add a source on creation, then undo both on
 * disposal.
 */
using System.Runtime.CompilerServices;
using CalsaVia;
using WelreLio.x____xx___xx_x;

namespace WelreLio._x_x___x_xx_xx_xx______x;

/// <summary>
/// Event passed to the processors: a string used to look up the client entry, and a kind value that
/// HandleEvent checks.
/// </summary>
public class _xxxxx_xx_xxxxxx_____
{
    public string ___xxx_x_x__x_xxxx_xxx_x { get; set; }

    public _x__xxx_xxx_xx___xxxx_x_ __xx_x__xx__xxxxx___ { get; set; }
}

public class __xxxxx__xxx_x_xx_x_x_xx : IFileSystemEventProcessor
{
    /// <summary>
    /// Returns a scope whose Dispose does nothing, so callers can use this processor in the same
    /// using pattern as the queued one.
    /// </summary>
    public IDisposable _xx___x_x_xxxx_x_xx_x_xx(Tuple<Guid, Guid> source)
    {
        return new EmptyScope();
    }

    public void _xxxx___x_xx_xx______xx_(_xxxxx_xx_xxxxxx_____ fileEvent)
    {
        throw new NotImplementedException();
    }

    private class EmptyScope : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

public class ____xxxxx_xx___xxxx__ : IFileSystemEventProcessor
{
    public ____xxxxx_xx___xxxx__(WelreLio.Core.IDependencyResolver dependencyResolver, IClientLogic clientLogic)
    {
        _clientLogic = clientLogic;
        // ExecutionAndPublication makes concurrent first uses of Value resolve the synchronizer
        // only once, and no resolution happens until HandleEvent first needs it.
        _synchronizer = new Lazy<__xxxx_xx__xx_xx_xxx_xxx>(
            () => { return dependencyResolver._xx____x_x____xx___xxxx_<__xxxx_xx__xx_xx_xxx_xxx>(); }, LazyThreadSafetyMode.ExecutionAndPublication);
        _eventQueue =
            new(1, HandleEvent);
    }

    private readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx.__x__xx__x__xxxx_____<_xxxxx_xx_xxxxxx_____>
        _eventQueue;

    private readonly IClientLogic _clientLogic;
    private readonly Lazy<__xxxx_xx__xx_xx_xxx_xxx> _synchronizer;
    /// <summary>
    /// A list rather than a set, so the same pair may appear more than once; Remove takes out one
    /// copy, and the pair stays suppressed until every scope for it is disposed.
    /// </summary>
    private readonly List<Tuple<Guid, Guid>> _suppressedSources = new();

    protected bool IsPaused =>
        _eventQueue._______xx____xxxx_x_x_;

    /// <summary>
    /// With a null source the scope only calls the queue members and suppresses no source pair.
    /// </summary>
    public IDisposable _xx___x_x_xxxx_x_xx_x_xx(Tuple<Guid, Guid> source = null)
    {
        return new SuppressionScope(this, source);
    }

    protected void BeginSuppression(Tuple<Guid, Guid> source)
    {
        // Runs before the source is added, so both steps happen on every scope, with or without a
        // source.
        _eventQueue._x___xxx_xxx__x__xx_();
        if (source != null)
        {
            _suppressedSources
                .Add(source);
        }
    }

    protected void EndSuppression(Tuple<Guid, Guid> source)
    {
        _eventQueue._xx_________xx____x___xx();
        if (source != null)
        {
            _suppressedSources
                .Remove(source);
        }
    }

    public sealed class SuppressionScope : IDisposable
    {
        private readonly ____xxxxx_xx___xxxx__ _owner;
        private readonly Tuple<Guid, Guid> _source;

        /// <summary>
        /// Suppression starts in the constructor and ends in Dispose, so a using block sets its
        /// exact span.
        /// </summary>
        public SuppressionScope(____xxxxx_xx___xxxx__ owner,
                                Tuple<Guid, Guid> source)
        {
            _owner = owner;
            _source = source;
            owner.BeginSuppression(source);
        }

        public void Dispose()
        {
            _owner.EndSuppression(_source);
        }
    }

    public void _xxxx___x_xx_xx______xx_(_xxxxx_xx_xxxxxx_____ fileEvent)
    {
        if (IsPaused)
        {
            // This lookup runs only while paused; when not paused, events are queued with no
            // lookup. A failed lookup drops the event.
            if (!_clientLogic._x___x_________xx_x__x_(fileEvent.___xxx_x_x__x_xxxx_xxx_x,
                                                      out var _, out var _, out var _,
                                                      out var _, out var entry))
            {
                return;
            }

            // Tuple equality compares both Guids by value, so a newly built tuple matches a stored
            // pair with the same two values.
            if (_suppressedSources.Contains(
                    new Tuple<Guid, Guid>(entry._x_xxx_xxxxxx_x_xx__, entry._xx_xxx________xxx___x_x)))
            {
                return;
            }
        }

        _eventQueue._x_x_xxxx__x___x__x___xx(fileEvent);
    }

    private void HandleEvent(_xxxxx_xx_xxxxxx_____ fileEvent)
    {
        // The lookup is done again here because the entry may have changed or gone since the event
        // was queued; a miss ends handling.
        if (!_clientLogic._x___x_________xx_x__x_(fileEvent.___xxx_x_x__x_xxxx_xxx_x,
                                                  out var _, out var _, out var entryId,
                                                  out var _, out var entry))
        {
            return;
        }

        // Only events of this one kind get the extra call with the event's string; the call after
        // it runs for every event whose entry was found.
        if (fileEvent.__xx_x__xx__xxxxx___ == _x__xxx_xxx_xx___xxxx_x_.____x__xxx__x_x_xxxx__x_)
        {
            _synchronizer.Value._xx_xxx__xxxx_x___x_x(
                fileEvent.___xxx_x_x__x_xxxx_xxx_x);
        }

        _synchronizer.Value.____xx_x______xx_xxxxx_(entryId, (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__) (-1),
                                                    entry);
    }
}

public static class __xxxxx_____xx___xxxxx
{
    private static string Decode(string text, string key)
    {
        // The seed is the sum of the key's first four chars, so the key must hold at least four.
        var seed = (char)(key[0] + key[1] + key[2] +
                          key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255; with seed
            // 100, char 2 uses 114.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    private static string[] Entries = new string[]
    {
        Decode("$\u0018à", ""), Decode("", ""),
        Decode("", "b4\u000B4¶"), Decode("ê¶±èÓÜÃ", "Õ&Òú´\u009C"),
        Decode("", ""), Decode("í±è\u0082ÚÀÏ", "erG¯@X"),
        Decode("\u0003?3\u0017\r", "·\u0096v\u0087\"¼"),
        Decode("Xº¹¨§®\u0095", "\u001D\u0093¨\"ÔÔ"),
        Decode("áßÑÞ¬", "\u008D\u008B8Uó)è"), Decode("", ""),
        Decode("Umnz", "¿\u0091bMù"), Decode("\u000C\u0006\r|{ji", ""),
        Decode("\u0087\u00A0¦¿", ""), Decode("ìæíÔÛ\u0094\u009F", "L½'\u009E¹ü<¯òÔ\u0094"),
        Decode("³lmypq", "0f\u0011SV¾z"),
        Decode("\u0088\u0084Øð÷¬æ", "Ä5!\u0090\u001Fà÷÷"), Decode("", ""),
        Decode("Q@¹´½öÿ", "\u009C\u0095{Äl®Ì® eÅ"),
        Decode("\u000F'!3", "{®¢t³Â¯\u0088"), null
    };

    /// <summary>
    /// Entries are read in pairs, even slot then odd slot; 20 slots give 10 pairs.
    /// </summary>
    public static int _x____xxx_xxxx_x__xxxx_ => Entries.Length / 2;

    public static string ___x____xxxx__xx_x_xx_x_(int index)
    {
        // Index 3 reads slot 6.
        return Entries[index * 2];
    }

    public static WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx
        ___x__xx_x_x_x___x_x(int index)
    {
        // Index 3 reads slot 7; a null slot returns the fixed member below and is not converted.
        var value = Entries[index * 2 + 1];
        if (value == null)
        {
            return WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx.__xxx__x_xx_xx__xx___xxx;
        }

        return WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx._xxx_x____x__x_xx__x_x_x(value,
            WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx._x___xxxxxx____xxx__xx);
    }
}
