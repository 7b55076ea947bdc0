/*
 * Finds handler methods by reflection across the executing assembly and runs them over one source
 * in a fixed order. The constructor puts each type into _handlers if it has one public void method
 * taking ___x_____x_______x__x. It puts it into _typedHandlers if such a method also takes a
 * subclass of _x___x__xxx_xx_x____xx__, keyed by that subclass. __xx__xx_x__xxxx_xx_x__ builds one
 * ___x_____x_______x__x shared by every handler, then runs the plain handlers and then the typed
 * ones for eleven listed types. Each handler gets its own connection, attached to the shared
 * object only while that handler runs, and the method returns what the handlers collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelreLio.garvabex;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;


namespace WelreLio.___xx__xxx____xx_xxx___._xxx_xxxx__xx_x_x_____x_
{
    /// <summary>
    /// A concrete subclass's override of this method matches the one-parameter rule in
    /// RegisterHandler and is registered there. The abstract class itself is skipped.
    /// </summary>
    internal abstract class _xx___x___xxxxx______xx
    {
        public abstract void __x___xx__xxxx_xxxxxxxx_(___x_____x_______x__x parms);
    }

    /// <summary>
    /// Plain data record returned in a list by a run. Two of its properties hold run-once steps of
    /// type __xx_x_xxx__x____x___x_.
    /// </summary>
    public sealed class _x__xxxx_xx_______x__x_x
    {
        public string _x_xx_x___xx_x____x__ { get; set; }
        public string ___xx_xx_x_xx_xx_____ { get; set; }
        public WelreLio.garvabex._x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__ __x_________xx__xxxx { get; set; }
        public __xx_x_xxx__x____x___x_ __xx_x_x____xxxx_x___xx_ { get; set; }
        public __xx_x_xxx__x____x___x_ __xx_xxxx_x___x__x__xxxx { get; set; }
    }

    /// <summary>
    /// Shared by every handler in one run. It carries the source, configuration and registry, the
    /// connection of the handler currently running, and the two collections the run returns.
    /// </summary>
    internal sealed class ___x_____x_______x__x
    {
        private _x________xxxx_x_x_x__x _config;
        private WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x _registry;
        /// <summary>
        /// Read from the source on each access rather than stored here.
        /// </summary>
        public __xx_xx___xx__x_xxx____x _xx_xx___xx__x__xx_xx__x { get { return _xxx___x_x__x_xxx__xx_xx.____xx___xxx_x_xxx__x__; } }
        public __xx_xx_xx____x_x_xxxx_ _xxx___x_x__x_xxx__xx_xx { get; }
        public WelreLio.garvabex.__x___xx____xx__x_xxx_xx.BrainDatabaseContext _x_xxx_x____x_xx__xxx_ { get; private set; }
        public _xx__x_x__x___x_xx_x__xx _xxx__x__xx_x___xxx__xx_ { get; private set; }
        public _xx____x____xxx__x_xx_ _xxx_xx_x____xx_x_x_x_ { get; }
        public ___x_____x_______x__x(__xx_xx_xx____x_x_xxxx_ source, _x________xxxx_x_x_x__x config, WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x registry)

        {
            _xxx___x_x__x_xxx__xx_xx = source;
            _config = config;
            _registry = registry;
            // Built once per run from the source, and checked after all handlers have run in
            // __xx__xx_x__xxxx_xx_x__.
            _xxx_xx_x____xx_x_x_x_ = _xx____x____xxx__x_xx_.__x__x__xxxx__x___xx_xx(source._xx_x___xxxx________xx__);
        }

        private void SetConnection(WelreLio.garvabex.__x___xx____xx__x_xxx_xx.BrainDatabaseContext connection)
        {
            _x_xxx_x____x_xx__xxx_ = connection;
            // A null connection also clears _xxx__x__xx_x___xxx__xx_, so neither property keeps a
            // connection once its handler has finished. Otherwise a new object is built around the
            // given connection.
            _xxx__x__xx_x___xxx__xx_ = (connection is null) ? null : new _xx__x_x__x___x_xx_x__xx(_config.__xx____xxxxxx__x__xxx__, _xxx___x_x__x_xxx__xx_xx.____xx___xxx_x_xxx__x__, _registry, WelreLio.garvabex._x____x___x__x__xx_xx__.__xx_xxxx________xx_x_x_._x_x__xxx_x_xx_x_xx_, connection);
        }

        /// <summary>
        /// Scopes the connection to the action: handlers read it from _x_xxx_x____x_xx__xxx_ during
        /// the call, and it is cleared afterwards.
        /// </summary>
        internal void _xxx______xx___x__x__(WelreLio.garvabex.__x___xx____xx__x_xxx_xx.BrainDatabaseContext connection, Action action)
        {
            SetConnection(connection);
            action();
            SetConnection(null);
        }

        public List<_x__xxxx_xx_______x__x_x> _x__x_x____x______x__xxx { get; } = new List<_x__xxxx_xx_______x__x_x>();

        /// <summary>
        /// A set, so a string added twice appears once in the returned list.
        /// </summary>
        public HashSet<string> _xxxx__x___xx__xx_____x_ { get; } = new HashSet<string>();
    }

    public sealed class _x_xxxx_xx_xxx_xxx__xx_x
    {
        /// <summary>
        /// Maps a handler's second parameter type to the resolved handler objects and the method to
        /// call on each. RunTypedHandlers looks these types up by exact match.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<object, MethodInfo>> _typedHandlers = new Dictionary<Type, Dictionary<object, MethodInfo>>();
        private static readonly ILogger Logger = ___x__xx_x_____x__x_x.GetLogger(Decode("ÏÊÌòÅß¬¢ý\u0099\u008E\u009A\u008AØ¹dxrSO\\JQO-?+w$\u0006\u001A\u00145íþôÿíÏÙÍï£º»\u0085«\u008B\u0082\u0096\u0088", "ª\u0014¬02,º»\u0089Ì"));
        private readonly IDependencyResolver _resolver;
        private readonly WelreLio.garvabex.__x___xx____xx__x_xxx_xx.IBrainDataConnectionManager _connectionManager;
        private readonly _x________xxxx_x_x_x__x _config;
        private readonly WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x _registry;
        /// <summary>
        /// Plain handlers in the order the assembly's types were scanned. Each pair holds the
        /// resolved instance and its method.
        /// </summary>
        private readonly List<Tuple<object, MethodInfo>> _handlers = new List<Tuple<object, MethodInfo>>();

        public _x_xxxx_xx_xxx_xxx__xx_x(IDependencyResolver resolver, WelreLio.garvabex.__x___xx____xx__x_xxx_xx.IBrainDataConnectionManager connectionManager, _x________xxxx_x_x_x__x config, WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x registry)

        {
            _resolver = resolver;
            _connectionManager = connectionManager;
            _config = config;
            _registry = registry;

            // Both registrations see every type, so a single type can end up in both tables.
            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                RegisterTypedHandler(type);
                RegisterHandler(type);
            }
        }

        /// <summary>
        /// Registers a non-abstract type that has exactly one public void method with a single
        /// ___x_____x_______x__x parameter. GetMethods includes inherited public methods, and two
        /// or more matches throw with the type appended to the message.
        /// </summary>
        private void RegisterHandler(Type type)
        {
            if (type.IsAbstract)
            {
                return;
            }

            var methods = type.GetMethods().Where(m => m.IsPublic && m.ReturnType == typeof(void)).ToList();

            if (methods.Count == 0)
            {
                return;
            }

            var parameter1Methods = methods.Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(___x_____x_______x__x)).ToList();

            if (parameter1Methods.Count == 0)
            {
                return;
            }

            if (parameter1Methods.Count > 1)
            {
                throw new Exception(Decode("", "»-à\u0087Ú\u0092\u000BÅ") + $"{type}");
            }

            var method = parameter1Methods.Single();

            // Resolved once at construction, so each handler instance is reused for every later
            // run.
            var resolvedObject = _resolver.__xxx_xxx__x_x___x_xx_x(type);

            _handlers.Add(new Tuple<object, MethodInfo>(resolvedObject, method));
        }

        private void RegisterTypedHandler(Type type)
        {
            // Continues only for closed types whose base class has generic type arguments, or that
            // have no base class at all. A null BaseType makes the comparison false, so such types
            // are not skipped.
            if (type.ContainsGenericParameters || (type.BaseType?.GenericTypeArguments.Length == 0))
            {
                return;
            }

            var methods = type.GetMethods().Where(m => m.IsPublic && m.ReturnType == typeof(void)).ToList();

            if (methods.Count == 0)
            {
                return;
            }

            // The second parameter must derive from _x___x__xxx_xx_x____xx__ and cannot be that
            // type itself, because IsSubclassOf returns false for the same type.
            var parameter2Methods = methods.Where(m => m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == typeof(___x_____x_______x__x) && m.GetParameters()[1].ParameterType.IsSubclassOf(typeof(WelreLio.garvabex._x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__))).ToList();

            if (parameter2Methods.Count == 0)
            {
                return;
            }

            if (parameter2Methods.Count > 1)
            {
                throw new Exception(Decode("þÕ³\u00ADï¢µ\u0085\u0085Ò\u0096om/b|W@\u0012I2(-0/\u0010J\u001C\u001D\u000Bîâð»ÄÆÅÙÚå£½ú", "\u00830°O") + $"{type}");
            }

            var method = parameter2Methods.Single();

            var parameterType = method.GetParameters()[1].ParameterType;

            // The first handler for a parameter type creates its inner table. The inner Add throws
            // if the same resolved object is already registered for that type.
            if (!_typedHandlers.ContainsKey(parameterType))
            {
                _typedHandlers.Add(parameterType, new Dictionary<object, MethodInfo>());
            }

            var resolvedObject = _resolver.__xxx_xxx__x_x___x_xx_x(type);

            _typedHandlers[parameterType].Add(resolvedObject, method);
        }

        public Tuple<List<_x__xxxx_xx_______x__x_x>, List<string>> __xx__xx_x__xxxx_xx_x__(__xx_xx_xx____x_x_xxxx_ source)
        {
            // The object returned here is disposed when the run ends, after the final check and
            // the return value are built.
            using (_resolver.__xxx_xxx__x_x___x_xx_x<__xxx__xx_x_____xxxxxx>()._xx_x_x_x___x____x_x____(null))
            {
                var parms = new ___x_____x_______x__x(source, _config, _registry);
                // One argument array is reused for every plain handler call.
                var args = new object[] { parms };

                foreach (var registration in _handlers)
                {
                    // Each handler gets a fresh connection, disposed at the end of its loop pass,
                    // after the call that follows the handler.
                    using var connection = _connectionManager.__x____xxx____xx__x___xx(parms._xx_xx___xx__x__xx_xx__x);

                    parms._xxx______xx___x__x__(connection, () => registration.Item2.Invoke(registration.Item1, args));
                    connection.___x___xx______x__x____x();
                }

                // Typed handlers run after all plain ones, in this type order. Handlers registered
                // for any other subclass of _x___x__xxx_xx_x____xx__ are never run here.
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx__x_x_xx___x__x_>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx___xx_x_xxxx__x_x_>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__.___x__x__xxxx_xxx___x_x_>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxxxxx____xx__x_xxxxx_>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(parms);
                RunTypedHandlers<WelreLio.garvabex._x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(parms);

                // Checked only after every handler has had its turn.
                if (parms._xxx_xx_x____xx_x_x_x_._xxxxxx_x____x____x_x())
                {
                    __x__xxx_xxx_xxxxxxxx._____x_x_x_xx__xx_xxxx_(new __xxx_xx_xxx___xxxxx_x__(parms._xxx_xx_x____xx_x_x_x_));
                }

                // The list returned is the same instance that handlers filled, while the set is
                // copied into a new list.
                return new Tuple<List<_x__xxxx_xx_______x__x_x>, List<string>>(parms._x__x_x____x______x__xxx, parms._xxxx__x___xx__xx_____x_.ToList());
            }
        }

        private void RunTypedHandlers<T>(___x_____x_______x__x parms) where T : WelreLio.garvabex._x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__, new()
        {
            if (!_typedHandlers.ContainsKey(typeof(T)))
            {
                return;
            }

            // Each object registered for T gets its own connection and its own pass over every
            // instance of T.
            foreach (var registration in _typedHandlers[typeof(T)])
            {
                using var connection = _connectionManager.__x____xxx____xx__x___xx(parms._xx_xx___xx__x__xx_xx__x);

                parms._xxx______xx___x__x__(connection, () =>
                {
                    // The count is taken before the loop and is used only as the denominator for
                    // progress lines.
                    var count = connection.______xxxx____x__x___xxx<T>();
                    var total = 0;

                    foreach (var instance in connection.___x_____x_xxx_xxxx_x_x_<T>())
                    {
                        var parameters = new object[] { parms, instance };

                        registration.Value.Invoke(registration.Key, parameters);

                        ++total;

                        // Every 1000th instance writes a progress line and calls
                        // ___x___xx______x__x____x on the connection. With a count of 3,000, the
                        // line at total 1,000 shows 33.33, because 100d makes the division
                        // floating point.
                        if (total % 1000 == 0)
                        {
                            Logger._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{registration.Key}" + Decode("W\u0018êþ³", "") + $"{typeof(T)}" + Decode("PQ", "äª\u0019ÁýB\u009C&U ±") + $"{total:N0}" + Decode("\u0016R\"k", "âèB(\u0007") + $"{count:N0}" + Decode("0?", "Â§?fÕ.N\u008C\u0091ÁÈ?Øó") + $"{total * 100d / count:N2}" + Decode("¯¸", "")));

                            connection.___x___xx______x__x____x();
                        }
                    }

                    Logger._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{registration.Key}" + Decode("²ÿÏÕ\u008E", "¥t¬ËIYx9[") + $"{typeof(T)}" + Decode("VS9îåÿúøÐÎ", "/ªl&»S")));
                });

                // Called again after the last instance, so the instances after the last multiple
                // of 1000 are followed by the same call. For 2,500 instances the call happens
                // after 1,000, after 2,000, and then here.
                connection.___x___xx______x__x____x();
            }

            // Logged only when T had at least one registered handler, because of the early return
            // above.
            Logger._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("", "") + $"{typeof(T)}"));
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
