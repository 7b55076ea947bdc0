using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xx_x___xx_x_xx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing;
public sealed class ProcessingModuleRunner
{
    private readonly WelreLio.Core.IDependencyResolver _resolver;
    private readonly WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.IBrainDataConnectionManager _connectionManager;
    private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription _environment;
    private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore _options;
    private readonly System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<object, System.Reflection.MethodInfo>> _entityModules = new System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<object, System.Reflection.MethodInfo>>();
    private readonly System.Collections.Generic.List<System.Tuple<object, System.Reflection.MethodInfo>> _modules = new System.Collections.Generic.List<System.Tuple<object, System.Reflection.MethodInfo>>();
    private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decrypt("", "µùeÁ\u0005Ó9\u0093î"));
    public ProcessingModuleRunner(WelreLio.Core.IDependencyResolver resolver, WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.IBrainDataConnectionManager connectionManager, WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription environment, WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore options)
    {
        _resolver = resolver;
        _connectionManager = connectionManager;
        _environment = environment;
        _options = options;
        // find module methods
        foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
        {
            RegisterEntityModule(type);
            RegisterModule(type);
        }
    }
    private void RegisterModule(System.Type type)
    {
        if (type.IsAbstract)
            return;
        var all = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();
        if (all.Count == 0)
            return;
        var candidates = all.Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(ProcessingContext)).ToList();
        if (candidates.Count == 0)
            return;
        if (candidates.Count > 1)
            throw new System.Exception(Decrypt("", ">jNlÓË´ö\u008FáiFàÉ") + $"{type}");
        var module_methodf = candidates.Single();
        var module = _resolver.Resolve(type);
        _modules.Add(new Tuple<object, MethodInfo>(module, module_methodf));
    }
    private void RegisterEntityModule(System.Type type)
    {
        if (type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
            return;
        var all = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();
        if (all.Count == 0)
            return;
        var candidates = all.Where(method => method.GetParameters().Length == 2 && method.GetParameters()[0].ParameterType == typeof(ProcessingContext) && method.GetParameters()[1].ParameterType.IsSubclassOf(typeof(____xx_xxxxx__x__xx_.IBrainEntity))).ToList();
        if (candidates.Count == 0)
            return;
        if (candidates.Count > 1)
            throw new System.Exception(Decrypt("ö\u00AD»µ÷ª\u008D\u008D\u009DÚmgu7jD_X\u001A1: 58\u0017\u0018R\u0014åóæúø\u0083ÌÞÍÑ¢í»µÂ", "") + $"{type}");
        var module_methodf = candidates.Single();
        Type entityType = module_methodf.GetParameters()[1].ParameterType;
        if (!_entityModules.ContainsKey(entityType))
            _entityModules.Add(entityType, new Dictionary<object, MethodInfo>());
        var module = _resolver.Resolve(type);
        _entityModules[entityType].Add(module, module_methodf);
    }
    public Tuple<System.Collections.Generic.List<ProcessingIssue>, List<string>> Run(OpenBrainInfo input)
    {
        using var scope = _resolver.Resolve<_x___xx__x_xxxx__x_xxx_>()._xx_x_xx__xx____x___xxx_(null);
        var all = new ProcessingContext(input, _environment, _options);
        object[] invocation = { all };
        foreach (var registration in _modules)
        {
            using var some = _connectionManager.__xxxx_x__x___x_____xx__(all.Root);
            all.RunWithConnection(some, () => registration.Item2.Invoke(registration.Item1, invocation));
            some.__x_xx_xx_x_x_xxx___x_xx();
        }
        // call module methods for specific entity type
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientBrainUser>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xxx__xxx____xxxx__>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(all);
        RunEntityModules<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(all);
        if (all.Warnings.___xxxx____x___x____xx__())
        {
            WelreLio._xxxxxx__x_xxxxx__xxx__.EventHub.__x_xxx_xxxxxxx__xxxxx__(new WelreLio._xxxxxx__x_xxxxx__xxx__._x_x___xxx_x_x____x__x(all.Warnings));
        }
        return new(all.Issues, all.Messages.ToList());
    }
    private void RunEntityModules<T>(ProcessingContext context) where T : ____xx_xxxxx__x__xx_.IBrainEntity, new()
    {
        if (!_entityModules.ContainsKey(typeof(T)))
            return;
        foreach (var registration in _entityModules[typeof(T)])
        {
            using var connection = _connectionManager.__xxxx_x__x___x_____xx__(context.Root);
            context.RunWithConnection(connection, () =>
            {
                var count = connection.______x_x__xxxx_____xxx_<T>();
                int done = 0;
                foreach (var entity in connection.___xxxx__x__xx_x__x_xx_x<T>())
                {
                    var invocation = new object[] { context, (object)entity };
                    registration.Value.Invoke(registration.Key, invocation);
                    done++;
                    if (done % 1000 == 0)
                    {
                        Logger._x__xxx___xx_xxx_x__xx_x(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_($"{registration.Key}" + Decrypt("a. $}", "") + $"{typeof(T)}" + Decrypt("hy", "") + $"{done:N0}" + Decrypt("\r[]b", "I¨Îl\u0093") + $"{count:N0}" + Decrypt("\u0082\u0081", "=ß.WèÚWXû³") + $"{(done * 100d / count):N2}" + Decrypt("\u008F\u0098", "°\u008B±¼\u0002Ñ^d")));
                        connection.__x_xx_xx_x_x_xxx___x_xx();
                    }
                }
                Logger._x__xxx___xx_xxx_x__xx_x(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_($"{registration.Key}" + Decrypt("F\u000B\u001B\t¢", "Á\u0085h¶D¾§3") + $"{typeof(T)}" + Decrypt("°±ÛðËÝØÞ¶¬", "¿$RT\u008FG\u0017uÜÒ²\r¦M")));
            });
            connection.__x_xx_xx_x_x_xxx___x_xx();
        }
        Logger._x__xxx___xx_xxx_x__xx_x(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decrypt("", "?v=Öw") + $"{typeof(T)}"));
    }
    private static string Decrypt(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
