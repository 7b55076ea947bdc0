using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xxxxxxx__x__xx_xxx_
{
    public sealed class ProcessingModuleRunner
    {
        private readonly WelreLio.Core.IDependencyResolver _resolver;
        private readonly WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.IBrainDataConnectionManager _connectionManager;
        private readonly WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x _settings;
        private readonly WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx _options;
        private readonly Dictionary<Type, Dictionary<object, MethodInfo>> _itemCallbacks = new Dictionary<Type, Dictionary<object, MethodInfo>>();
        private readonly List<Tuple<object, MethodInfo>> _contextCallbacks = new List<Tuple<object, MethodInfo>>();
        private static readonly WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger Logger = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Unscramble("AtFhCYV(c\u00174\u0010\u000C^3\u001FñíÚôÕÍÈÄÔ°²ü\u009D\u0081\u0093\u008F¼\u0092pnukISWa]0!\u0003-1\u0008\u0008\u0006", ""));

        /// <summary>
        ///     Ctor.
        /// </summary>
        public ProcessingModuleRunner(
            WelreLio.Core.IDependencyResolver resolver
            , WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.IBrainDataConnectionManager connectionManager
            , WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x settings
            , WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx options
        )
        {
            _resolver = resolver;
            _connectionManager = connectionManager;
            _settings = settings;
            _options = options;

            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                RegisterItemCallback(type);
                RegisterContextCallback(type);
            }
        }

        private void RegisterContextCallback(Type type)
        {
            if (type.IsAbstract) return;

            var methods = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();

            if (methods.Count == 0) return;

            var callbacks = methods.Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(___x_xxx_______xxxx__xx)).ToList();

            if (callbacks.Count == 0) return;

            if (callbacks.Count > 1)
                throw new Exception(Unscramble("a\\H$h;><\nK\u001D\u0017å§úôïÈ\u008AÁÊÐ¥¨§¨Â\u0084\u0095\u0083\u0096ii4}M\\^S\u001E*\"s", "v^tâÓ\u0018\u0087") + $"{type}");

            var callback = callbacks.Single();
            var instance = _resolver.__x_xxx___xxxx__x__x_xx(type);
            _contextCallbacks.Add(new Tuple<object, MethodInfo>(instance, callback));
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i += 1)
            {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private void RegisterItemCallback(Type type)
        {
            // Skip open generic types and types without a generic base.
            if (type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
                return;

            // Get.
            var methods = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();

            // Check count.
            if (methods.Count == 0) return;
            var callbacks = methods.Where(method => method.GetParameters().Length == 2
                                                    && method.GetParameters()[0].ParameterType == typeof(___x_xxx_______xxxx__xx)
                                                    && method.GetParameters()[1].ParameterType.IsSubclassOf(typeof(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____))).ToList();
            if (callbacks.Count == 0) return;
            if (callbacks.Count > 1)
                throw new Exception(Unscramble("\u000F&\"2~\u0011\u0004\u0012\u0014¡çáó½ÐÊÁÒà·¼º¿\u0086\u0099\u0082Ømbz}sG\nWWJ()t4\u000CI", "Ì\u0082ú÷ú«Sü\u0099=uÓÀ") + $"{type}");

            var callback = callbacks.Single();

            // Resolve type.
            var itemType = callback.GetParameters()[1].ParameterType;
            if (!_itemCallbacks.ContainsKey(itemType)) _itemCallbacks.Add(itemType, new Dictionary<object, MethodInfo>());

            // Add.
            var instance = _resolver.__x_xxx___xxxx__x__x_xx(type);
            _itemCallbacks[itemType].Add(instance, callback);
        }

        /// <summary>
        ///     Invoke all registered callbacks and collect the results.
        /// </summary>
        public Tuple<List<__x_xxx_xx__xx_x_xxx_xxx>, List<string>> _x__xx_x_______xxxx_x__(___xx_xxxxx__x____xx_xx source)
        {
            using var session = _resolver.__x_xxx___xxxx__x__x_xx<_x_xxx_x_x_xxx__x_x_xx>().___xx_x_x__x_xx_xx_xxxx_(null);

            var context = new ___x_xxx_______xxxx__xx(source, _settings, _options);
            var arguments = new object[] {context};
            foreach (var registration in _contextCallbacks)
            {
                using var connection = _connectionManager._xxx__x_xx___xxx__x___(context._x__xx___xxx__x__xxx_x_x);

                context.__x_x_x__xxxxx_xx__x_xx(connection, () => { registration.Item2.Invoke(registration.Item1, arguments); });
                connection.___xxxxxx____xxxx_xxx_xx();
            }

            // Run the item callbacks in this order.
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xxxxx____x_x____xxx_>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xxxx______x_____xx__>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_______x_xxx___x___x_>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx__x____x_x_xx__x_x>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx_xx_xx_x__x_xx_x__>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>(context);
            ProcessItems<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x_xxx__xxx_x_x___>(context);

            // Assign.
            if (context._xx_xxxx_xx_x_xx___x_x.__x_x_x__x_xx_x_x___x_xx())
            {
                WelreLio._xxx_____xx_x_x_xx__x.__xx_x_xx__x_xx___x__x__.___x_xx_xx__xxxx__x_x(new WelreLio._xxx_____xx_x_x_xx__x.__xx___x__x_x__x_x_x_x_x(context._xx_xxxx_xx_x_xx___x_x));
            }

            return new Tuple<List<__x_xxx_xx__xx_x_xxx_xxx>, List<string>>(context._xx_x_x__x_xxxx_x_x__x, context._x__xx__xxx_x_xx_xx_xx_.ToList());
        }

        private void ProcessItems<T>(___x_xxx_______xxxx__xx context) where T : WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____, new()
        {
            if (!_itemCallbacks.ContainsKey(typeof(T))) return;

            // Execute.
            foreach (var registration in _itemCallbacks[typeof(T)])
            {
                using var connection = _connectionManager._xxx__x_xx___xxx__x___(context._x__xx___xxx__x__xxx_x_x);
                context.__x_x_x__xxxxx_xx__x_xx(connection, () =>
                {
                    var total = connection._x_x__x_xxx_xx_x__xx__x_<T>();
                    var processed = 0;
                    foreach (var item in connection.__x_x_x_x_xx____x__xxx__<T>())
                    {
                        var arguments = new object[] {context, item};
                        registration.Value.Invoke(registration.Key, arguments);
                        processed += 1;

                        if (processed % 1000 == 0)
                        {
                            Logger.__xxxx__x_x_x_xxx_x_x_x_(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(
                                $"{registration.Key}", Unscramble("U\u001Aìø±", "á0Ò\u0090}J"),
                                $"{typeof(T)}", Unscramble("74", ""),
                                $"{processed:N0}", Unscramble("w1\u0003L", "\u009D\u0090]Ë"),
                                $"{total:N0}", Unscramble("{J", "Úó¯ÜQwì*÷ô)"),
                                $"{processed * 100d / total:N2}", Unscramble("ab", "ÎNü* \u0012£\u00976\n"))));
                            connection.___xxxxxx____xxxx_xxx_xx();
                        }
                    }

                    Logger.__xxxx__x_x_x_xxx_x_x_x_(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(
                        $"{registration.Key}", Unscramble("\u0089ÖØÌå", "ÔU\u00ADÑ"),
                        $"{typeof(T)}", Unscramble("ÞË±\u0096lxcsiA", ""))));
                });

                connection.___xxxxxx____xxxx_xxx_xx();
            }

            Logger.__xxxx__x_x_x_xxx_x_x_x_(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(
                Unscramble("«\u009D\u0094 daxlOOE]\u001F \"&{", "\u0013>\u001B~\u008Cº1ä²J"), $"{typeof(T)}")));
        }
    }
}
