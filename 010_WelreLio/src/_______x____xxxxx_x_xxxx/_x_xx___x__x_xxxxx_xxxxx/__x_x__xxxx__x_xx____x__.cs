/*
 * Finds handler types in the executing assembly by reflection when constructed, resolves one
 * instance of each, and later runs them all against one source. General handlers expose a single
 * public void method taking only the shared context, and entity handlers expose one taking the
 * context plus an entity subtype. A run first calls every general handler, then processes entities
 * for a fixed list of entity types, calling each matching handler once per entity. Every handler
 * call gets its own connection, runs inside a context method together with that connection, and is
 * followed by a call on that connection. All handlers share one context, which supplies the
 * returned lists.
 */
using System.Reflection;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__xx__x__xxxxx_xx_xx_x__;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using static WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx;

public sealed class __x_x__xxxx__x_xx____x__
{
    private readonly IDependencyResolver _dependencyResolver;
    private readonly IBrainDataConnectionManager _connectionManager;
    private readonly __x__xx____xx_xxxx__xx_x _contextOptions;
    private readonly __x__xx_xxxxx__xx___x _contextServices;

    /// <summary>
    /// Outer key is the entity type exactly as declared on the handler method's second parameter,
    /// so a handler runs only when ProcessEntities is called with that same type; the inner map
    /// goes from handler instance to its method.
    /// </summary>
    private readonly Dictionary<Type, Dictionary<object, MethodInfo>> _entityHandlers = [];

    /// <summary>
    /// Kept in registration order, which follows the order of types returned by the assembly, and
    /// run in that order.
    /// </summary>
    private readonly List<Tuple<object, MethodInfo>> _generalHandlers = [];

    public __x_x__xxxx__x_xx____x__(IDependencyResolver dependencyResolver,
        IBrainDataConnectionManager connectionManager,
        __x__xx____xx_xxxx__xx_x contextOptions,
        __x__xx_xxxxx__xx___x contextServices)
    {
        _dependencyResolver = dependencyResolver;
        _connectionManager = connectionManager;
        _contextOptions = contextOptions;
        _contextServices = contextServices;

        // Each type is checked for both shapes, so one class with both kinds of method is
        // registered twice.
        foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
        {
            RegisterEntityHandler(type);

            RegisterGeneralHandler(type);
        }
    }

    private void RegisterGeneralHandler(Type type)
    {
        // Abstract types are skipped because the resolver must build an instance.
        if (type.IsAbstract)
            return;

        List<MethodInfo> publicVoidMethods = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();

        if (publicVoidMethods.Count == 0)
            return;

        // Only methods whose single parameter is exactly the context type count as general
        // handlers.
        List<MethodInfo> handlerMethods =
            publicVoidMethods
            .Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(_xxxxxxxxxx_x_x_xxxxx_x))
            .ToList();

        if (handlerMethods.Count == 0)
            return;

        // A type with two or more such methods stops construction with an exception naming the
        // type.
        if (handlerMethods.Count > 1)
            throw new Exception(DecodeString("7îúê¶éÌÊÜ\u0099¯©«õ¨\u0082\u0099\u009AØpuavyPY\u0011UZ2%;?B\u000F\u001F\u0002\u0010á¬üô\u0081", "") + $"{type}");

        MethodInfo handlerMethod = handlerMethods.Single();

        // Resolved once here and reused for every later run.
        object handler = _dependencyResolver.___x_x_xxx_x______x____(type);

        _generalHandlers.Add(new Tuple<object, MethodInfo>(handler, handlerMethod));
    }

    private void RegisterEntityHandler(Type type)
    {
        // Open generic types are skipped, as are types whose base type has no generic arguments; a
        // class deriving from BrainEventHandler<X> passes this check.
        if (type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
            return;

        List<MethodInfo> publicVoidMethods = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();

        if (publicVoidMethods.Count == 0)
            return;

        // IsSubclassOf is false for the entity base type itself, so the second parameter must be a
        // strict subtype.
        List<MethodInfo> handlerMethods =
            publicVoidMethods
            .Where(method => method.GetParameters().Length == 2 && method.GetParameters()[0].ParameterType == typeof(_xxxxxxxxxx_x_x_xxxxx_x) && method.GetParameters()[1].ParameterType.IsSubclassOf(typeof(__xx_xx_______x___xxx___)))
            .ToList();

        if (handlerMethods.Count == 0)
            return;

        if (handlerMethods.Count > 1)
            throw new Exception(DecodeString("bYO!k&1\u0001\tN\u001A\u0012æªåùìÍ\u008DÄÉ\u00ADªµ¤\u00ADÅ\u0081\u0096\u008Ejft7xJY]^a'!v", "") + $"{type}");

        MethodInfo handlerMethod = handlerMethods.Single();

        Type entityType = handlerMethod.GetParameters()[1].ParameterType;

        // The inner map is created when the first handler for this entity type is found.
        if (!_entityHandlers.ContainsKey(entityType))
            _entityHandlers.Add(entityType, []);

        object handler = _dependencyResolver.___x_x_xxx_x______x____(type);

        _entityHandlers[entityType].Add(handler, handlerMethod);
    }

    public Tuple<List<_______x__xxxxxxx_xx____>, List<string>> __xx____xxxxx__xxxx____x(_xx___x_xxx_x_x_x_x_xxx source)
    {
        // The scope lives until the method returns and is disposed then.
        using var scope = _dependencyResolver.___x_x_xxx_x______x____<___x_x_xxxxxxx_xxxxx_xx>().__xx_x_xx__x_x_xx__xx_(null);

        // One context is shared by every handler in this run, so results they add to it build up
        // across all of them.
        _xxxxxxxxxx_x_x_xxxxx_x context = new(source, _contextOptions, _contextServices);

        object[] handlerArguments = [context];

        foreach (Tuple<object, MethodInfo> registration in _generalHandlers)
        {
            using __x_xx_xx_xxxxxx__xx___ connection = _connectionManager.__x_x____x_x_x_____x_(context._x_x__xxx_xx__xx_x___xx_);
            context._x_xx____x_x__xxx_x_x_(connection, () =>
            {
                // Exceptions from the handler reach here wrapped in TargetInvocationException, as
                // MethodInfo.Invoke does.
                registration.Item2.Invoke(registration.Item1, handlerArguments);
            });

            connection._x_xx_x_x_x_x_x__x_x_x_x();
        }

        // Entity types run in this fixed order. A type without handlers is skipped, and handlers
        // for a type missing from this list never run.
        ProcessEntities<_x_x_xxx_xxx___x____xxxx>(context);
        ProcessEntities<__xx_x__xx_____xx_xx__x_>(context);
        ProcessEntities<_x_x_x___xxxx_x_x_x__xx_>(context);
        ProcessEntities<_xxx____xxx_xxxxxx_xxx_>(context);
        ProcessEntities<___x___x__x__xxx__x_x_x_>(context);
        ProcessEntities<_xx_xx__xxx___xxxx_x_x_x>(context);
        ProcessEntities<__x_xx_xx__xx__x_x_xxx>(context);
        ProcessEntities<_xx_xx_____xxxxx___xx__x>(context);
        ProcessEntities<_xx_xx__xxx_xx_____xx_>(context);
        ProcessEntities<_____xxxxx______xx_x___>(context);
        ProcessEntities<___xx____xxxxxxxx___>(context);

        if (context.__xxx__xxxx_xx___xx___x_.__x__xx_x_x_xxx_xxxx_x_())
            __x_x_x_xxxxxxxx_x_._xx_x___x__x__xxx_xxx__(new _xxx_xxxxxxx_x_xxx_x____(context.__xxx__xxxx_xx___xx___x_));

        // The string items are copied into a new list by the collection expression.
        return new Tuple<List<_______x__xxxxxxx_xx____>, List<string>>(context.__x__x_xxx__x__xx_x_x_xx, [.. context._xx__x_x_x___x_xxx_x]);
    }

    private void ProcessEntities<T>(_xxxxxxxxxx_x_x_xxxxx_x context)
        where T : __xx_xx_______x___xxx___, new()
    {
        // No handlers for T means no work and no completion log line.
        if (!_entityHandlers.ContainsKey(typeof(T)))
            return;

        foreach (KeyValuePair<object, MethodInfo> registration in _entityHandlers[typeof(T)])
        {
            using __x_xx_xx_xxxxxx__xx___ connection = _connectionManager.__x_x____x_x_x_____x_(context._x_x__xxx_xx__xx_x___xx_);
            context._x_xx____x_x__xxx_x_x_(connection, () =>
            {
                // The count is taken before enumeration and serves only as the denominator in
                // progress messages.
                int total = connection._xxx__x__xx_x__x__x__x_<T>();
                int processed = 0;

                foreach (T entity in connection.___xxx_xxx___xx__xxx_x_<T>())
                {
                    object[] arguments = [context, entity];

                    registration.Value.Invoke(registration.Key, arguments);

                    processed++;

                    // With 2,500 entities, progress is logged after 1,000 and 2,000; at 1,000 the
                    // percentage is 1000 * 100.0 / 2500 = 40.00. Each time, the connection call
                    // also runs.
                    if (processed % 1000 == 0)
                    {
                        Logger._x__xxx_xx_______x_xxxx_(FormatMessage($"{registration.Key}" + DecodeString("¤íýë\u0080", "") + $"{typeof(T)}" + DecodeString("öó", "N1©£þ \u0096ò") + $"{processed:N0}" + DecodeString("T\u0014ä©", "jé\u009C\u0083,{'Sg") + $"{total:N0}" + DecodeString("$#", "e\u000Eí¢;þ\u00A0ÎÏN") + $"{processed * 100.0 / total:N2}" + DecodeString("«¼", "ø\u00A0Æ.;ÎÉ")));
                        connection._x_xx_x_x_x_x_x__x_x_x_x();
                    }
                }

                // Logged once per handler after all of its entities are done.
                Logger._x__xxx_xx_______x_xxxx_(FormatMessage($"{registration.Key}" + DecodeString("c,>*\u007F", "") + $"{typeof(T)}" + DecodeString("", "n\\Þ\u008F³è")));
            });

            connection._x_xx_x_x_x_x_x__x_x_x_x();
        }

        // Logged once per entity type after every handler for it has finished.
        Logger._x__xxx_xx_______x_xxxx_(FormatMessage(DecodeString("", "#¯ñ\u0019ì¤") + $"{typeof(T)}"));
    }

    /// <summary>
    /// Seed is the sum of the key's first four characters. Because % binds tighter than ^, each
    /// character is XORed with (seed + 7i) % 255; with seed 10, index 2 uses 24.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = encoded.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(DecodeString("ÄÿûçÞÒÓ¯æ\u008C¹¯\u0081Å¶\u0098uiFxiAL@P4>`\u0011=\u0017\u000B8\u0016\u000BãêæòÖÐäÖÍ®\u009E¦´\u008F\u008D\u009D", ""));
}
