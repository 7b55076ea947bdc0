/*
 * Tracks connected device command handlers, per-device command libraries and last-seen times, all
 * held in concurrent dictionaries shared by the instance. Handlers are registered by device GUID,
 * while libraries and last-seen times are keyed by the device IMEI. GetLibrary builds a library on
 * first request. RemoveHandler tears down that library, the device cache entry and the device's
 * sessions once the last handler for the device is gone.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Caching;
using WelreLio.Core.Sessions;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Services;

// Represents a factory for standard Device Commands
public class DeviceCommandHandlerFactory(IDependencyResolver dependencyResolver, DeviceCache deviceCache, SessionManager sessionManager)
{
    /// <summary>
    /// Keyed by handler DeviceGuid, and several handlers can belong to one device, so lookups by
    /// device go through GetHandlers instead.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, DeviceCommandHandler> _connectedHandlers = new ConcurrentDictionary<Guid, DeviceCommandHandler>();
    private readonly ConcurrentDictionary<string, DeviceCommandLibrary> _libraries = new ConcurrentDictionary<string, DeviceCommandLibrary>();
    private readonly ConcurrentDictionary<string, DateTime> _lastSeen = new ConcurrentDictionary<string, DateTime>();

    private static readonly ILogger Logger = LogManager.GetLogger(Decode("1\u0004\u00168óéæø³çÄÀÜî\u0085¼´µ\u008D®\u0090\u008CaJo{}DOC", ""));

    /// <summary>
    /// XORs each character with (xk + i * 7) % 255, where xk is the sum of the first four key
    /// characters; for example, the character at i = 2 uses xk + 14 before the modulo.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char xk = (char)(key[0] + key[1] + key[2] + key[3]);
        var ca = text.ToCharArray();
        for (int i = 0; i < ca.Length; i++) ca[i] = (char)(ca[i] ^ ((xk + i * 7) % 255));
        return new string(ca);
    }

    public void AddHandler(DeviceCommandHandler handler)
    {
        // Add to connected devices
        _connectedHandlers.TryAdd(handler.DeviceGuid, handler);
    }

    /// <summary>
    /// Looks the handler up by its GUID first, then releases shared per-device state only if no
    /// other handler for the same device remains.
    /// </summary>
    public void RemoveHandler(DeviceCommandHandler handler, bool unpersist)
    {
        if (handler == null)
        {
            Logger.Write(LogMessage.Format(Decode("âÐ·©´³\u0092\u009C\u008A\u0084¿wmztbGABX<?rtMG\u000C\u0007\u001DêäÒ÷ñÒÈÌÏâ\u00A0£÷°\u0090\u0080\u009FÖ\"j\u007FzwKK\u0013X +$v;\u0016\u0004\u001FYÔõ÷ÇùÎÅÇÝ", "ì`]Á\u0085ß\u0090")));
            return;
        }

        // Remove from connected devices (device-guid)
        _connectedHandlers.TryRemove(handler.DeviceGuid, out handler);

        if (handler == null)
        {
            Logger.Write(LogMessage.Format(Decode("âÐ·©´³\u0092\u009C\u008A\u0084¿wmztbGABX<?rtMG\u000C\u0007\u001DêäÒ÷ñÒÈÌÏâ\u00A0£÷°\u0090\u0080\u009FÖ\"j\u007FzwKK\u0013X +$v;\u0016\u0004\u001FYÔõ÷ÇùÎÅÇÝ", "\u0006Ä\u008Baó@ãÉo¼")));
            return;
        }

        // Clean up only if no other handler remains for this device
        if (GetHandlers(handler.Context.Device).Count() == 0)
        {
            Logger.Write(LogMessage.Format(Decode("äØ©¤¤°\u008E\u0080Î\u0080\u0092qxw}\0e\\TU-\r#9/\u000EM\u0012\u0014ð©ÒåÿÌÂúÞûè´æ\u00A0ÈË§\u008AdzFr'\u0004P\u0003D", "Ò\u000E%°Á¥/Ë\u0099Dì´"), new object[] { handler.Context.Name, handler.Context.SerialNumber }));

            // Unpersist only, if requested
            if (unpersist && !handler.Context.IsPermanent)
            {
                handler.Unpersist();
            }

            deviceCache.Remove(handler.Context.Device);
            sessionManager.CloseSessions(handler.Context.Device);

            // Remove the context
            if (_libraries.ContainsKey(handler.Context.Device.IMEI))
            {
                if (_libraries.TryRemove(handler.Context.Device.IMEI, out var library))
                {
                    library.Dispose();
                }
            }
        }

        else
        {
            Logger.Write(LogMessage.Format(Decode("QDM__S#k\u0010+\u0001\u000E\02\u000Eâúù¸ùÉß\u0094ù°¨¹¹\u0097\u0081ÖÓ\u00812t<7KVIAs%ro-l\u0019", ""), new object[] { handler.Context.Name, handler.Context.SerialNumber }));
        }
    }

    /// <summary>
    /// Builds the library on first use in the order Initialize, Load, Preheat, then returns
    /// whatever instance is stored under the IMEI.
    /// </summary>
    public DeviceCommandLibrary GetLibrary(DeviceCommandContext context)
    {
        if (!_libraries.ContainsKey(context.Device.IMEI))
        {
            var library = dependencyResolver.Resolve<DeviceCommandLibrary>();
            library.Initialize(context);
            library.Load();
            library.Preheat();
            _libraries.TryAdd(context.Device.IMEI, library);
        }

        return _libraries[context.Device.IMEI];
    }

    public IEnumerable<DeviceCommandHandler> GetHandlers(Device device)
    {
        // A handler matches only when both its device id and its connection's account id agree
        // with the device.
        return _connectedHandlers.Select(pair => pair.Value).Where(handler => handler.DeviceId == device.Id && handler.Connection.Account.AccountId == device.AccountId);
    }

    /// <summary>
    /// Does nothing if no library exists yet; otherwise Reset takes the place of Initialize and the
    /// same Load and Preheat steps follow.
    /// </summary>
    public void ReloadLibrary(DeviceCommandContext context)
    {
        if (_libraries.ContainsKey(context.Device.IMEI))
        {
            var library = _libraries[context.Device.IMEI];
            library.Reset();
            library.Load();
            library.Preheat();
        }
    }

    public void MarkSeen(Device device)
    {
        // Overwrites any earlier time; these entries are not cleared when a handler is removed.
        _lastSeen[device.IMEI] = DateTime.UtcNow;
    }

    public DateTime? GetLastSeen(Device device)
    {
        if (_lastSeen.ContainsKey(device.IMEI))
        {
            return _lastSeen[device.IMEI];
        }

        // Null means the device was never marked seen.
        return null;
    }
}
