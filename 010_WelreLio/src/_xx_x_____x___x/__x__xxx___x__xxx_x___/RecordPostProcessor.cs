/*
 * Finds record handlers and initializers by reflection over the executing assembly and runs them
 * against one source. The constructor stores each initializer as an instance plus method. It
 * stores each handler in a map from record type to instance and method, and all instances come
 * from the dependency resolver. Process builds one context and runs every initializer. It then
 * runs the handlers for a fixed sequence of record types, each pass on its own connection inside a
 * context call. It returns a list from the context together with a copy of the context's messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._xx_x_____x___x.__x__xxx___x__xxx_x___;
using WelreLio._xx_x_____x___x.__x__xxx___x__xxx_x___.RecordHandlers;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._xx_x_____x___x.__x__xxx___x__xxx_x___
{
    public sealed class RecordPostProcessor
    {
        private readonly IDependencyResolver _resolver;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly ____x__xxxxxxx__xxxx_ _repository;

        private readonly WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_._xx_x_xxxxxx____x____xx_ _options;


        /// <summary>
        /// Keyed by the exact second-parameter type of each handler method. The inner map is keyed
        /// by handler instance, so several handlers can share one record type.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<object, MethodInfo>> _handlersByType = new Dictionary<Type, Dictionary<object, MethodInfo>>();
        /// <summary>
        /// Kept in the order GetTypes yields the types, and Process runs all of these before any
        /// handler.
        /// </summary>
        private readonly List<Tuple<object, MethodInfo>> _initializers = new List<Tuple<object, MethodInfo>>();

        private static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("OJLrE_,\"}\u0019\r\u0001\n\u0018\tªÏóíÁîÀÁÙ¤¸¸¬¦È©\u0095\u008FbC\u007FlzA_]O;\u001D1$57\u0019\u001D\u0014äú", ""));

        public RecordPostProcessor(IDependencyResolver resolver, IBrainDataConnectionManager connectionManager, ____x__xxxxxxx__xxxx_ repository, WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_._xx_x_xxxxxx____x____xx_ options)
        {
            _resolver = resolver;
            _connectionManager = connectionManager;
            _repository = repository;
            _options = options;

            // Each type is offered to both registrations, so one class can be both a handler and
            // an initializer. An exception from either registration fails construction.
            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                RegisterHandler(type);
                RegisterInitializer(type);
            }
        }

        private void RegisterInitializer(Type type)
        {
            if (type.IsAbstract)
            {
                return;
            }

            var methods = new List<MethodInfo>(from method in type.GetMethods()
                                               where method.IsPublic && method.ReturnType == typeof(void)
                                               select method);
            if (methods.Count == 0)
            {
                return;
            }

            // An initializer is a public void method taking exactly one parameter of the context
            // type. A method taking the context plus a record does not match here.
            var inits = new List<MethodInfo>(from method in methods
                                             where method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(_x_xx_xxx_xxxxxxx_xx_xx_)
                                             select method);
            if (inits.Count == 0)
            {
                return;
            }

            // Two matching methods on one type are ambiguous, so registration stops with an
            // exception naming the type.
            if (inits.Count > 1)
            {
                throw new Exception(DecodeString("Hca\u007F\u0001\\GWSd$<<@\u0013\u000F\u0006\u0017£úã÷üÃÞÇ\u009B¯¬¤¿±\u0081Ì\u0095\u0095wgt7qK\u000C", "\u007F«\u0018ÁbÑMëæ") + string.Format("{0}", type));
            }

            var initMethod = inits.Single();

            // The resolver, not a direct constructor call, creates the instance, so it supplies
            // any constructor dependencies.
            var instance = _resolver.____x_x_xx__xxxxxx_x__xx(type);
            _initializers.Add(new Tuple<object, MethodInfo>(instance, initMethod));
        }

        private void RegisterHandler(Type type)
        {
            // Skips open generic types such as EmptyIdRecordHandler<T> and types whose base type
            // has no generic arguments. A type with no base type yields null here, which is not
            // equal to 0, so this test does not skip it.
            if (type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
            {
                return;
            }

            var methods = new List<MethodInfo>(from method in type.GetMethods()
                                               where method.IsPublic && method.ReturnType == typeof(void)
                                               select method);
            if (methods.Count == 0)
            {
                return;
            }

            // A handler method takes the context and a record whose type is a strict subclass of
            // the record base type. IsSubclassOf is false for that base type itself.
            var handlers = new List<MethodInfo>(from method in methods
                                                where method.GetParameters().Length == 2 && method.GetParameters()[0].ParameterType == typeof(_x_xx_xxx_xxxxxxx_xx_xx_) && method.GetParameters()[1].ParameterType.IsSubclassOf(typeof(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x))
                                                select method);
            if (handlers.Count == 0)
            {
                return;
            }

            if (handlers.Count > 1)
            {
                throw new Exception(DecodeString("E`dx\u0004_ZX.g!;9C\u001E\u0010\u000B\u0014¦ýæôÁÌÃÄ\u009E¨©§²\u008E\u008CÏ\u0090\u0092pbw:NF\u000F", "ê\u000B\u0091\u00807ývHBeU%") + string.Format("{0}", type));
            }

            var handleMethod = handlers.Single();

            // This exact type becomes the key, so a handler runs only when RunHandlers is called
            // with that same type, not with a base or derived type.
            var recordType = handleMethod.GetParameters()[1].ParameterType;
            if (!_handlersByType.ContainsKey(recordType))
            {
                _handlersByType.Add(recordType, new Dictionary<object, MethodInfo>());
            }

            var handler = _resolver.____x_x_xx__xxxxxx_x__xx(type);

            // Dictionary.Add throws if the same instance is already registered for this record
            // type.
            _handlersByType[recordType].Add(handler, handleMethod);
        }

        public Tuple<List<_x__x__xx_x__x__x__x__>, List<string>> Process(__x_xxxxx_x_x____x_xxxx_ source)
        {
            Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("tZTN7#??\u007F\u0002\u000C\0\u001A¢àþãûÂÞÚÎ¸è»·®\u008F\u0098Ü×/", "")));
            // The scope opened here with null stays open until the result has been built and the
            // block exits.
            using (_resolver.____x_x_xx__xxxxxx_x__xx<____x_x___x___xxxxx__x__>().__x__xxx___x__xx_x__x_x_(null))
            {
                var context = new _x_xx_xxx_xxxxxxx_xx_xx_(source, _repository, _options);

                // One argument array is built once and reused for every initializer invocation.
                var arguments = new object[] { context };

                foreach (var registration in _initializers)
                {
                    using (var connection = _connectionManager._xxxxxx____xxx__x_xx_xxx(context._xxx___x_x_xx_xxx_____))
                    {
                        context._xx_xx___xxxx_x__x_xx__x(
                            connection,
                            () =>
                            {
                                Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "zï`×¶Çµ§\u000BÅ1\u0099¥") + string.Format("{0}", registration.Item1.GetType())));
                                // Reflection wraps any exception thrown by the initializer in a
                                // TargetInvocationException.
                                registration.Item2.Invoke(registration.Item1, arguments);
                            });

                        // Reached only when the context call returns. If that call throws, this is
                        // skipped and the connection is just disposed.
                        connection.____x_x_x__x_x_x_xx_xxx();
                    }
                }

                // Record types run in this fixed order, each finishing before the next starts. A
                // registered record type missing from this list never has its handlers run.
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xx___xxxx__x_x_x_>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xx_x_xx_xx_x_x__xxxx_>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x___xxxx_x_xxx_xx____>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(context);
                RunHandlers<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(context);

                // After all handlers, the context's member is checked. When the check returns
                // true, that member is wrapped in a new object and passed to a static call.
                if (context._xx_x_xxx___x__x_xx____x._x__x__x_xxxx_xxx____x())
                {
                    WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._x__x__x_x__x_x__xx___x_(new WelreLio._____x__x__x__xxx_______._x___x____xx______x_x__(context._xx_x_xxx___x__x_xx____x));
                }

                // ToList copies the messages, so later changes to the context do not alter the
                // returned list.
                return new Tuple<List<_x__x__xx_x__x__x__x__>, List<string>>(context._x_x__x_xxx_x_xxxx____xx, context._xxx_x_xx___x_x_xx__x_x.ToList());
            }
        }

        private void RunHandlers<T>(_x_xx_xxx_xxxxxxx_xx_xx_ context) where T : WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x, new()
        {
            // A record type with no registered handler is skipped without logging.
            if (!_handlersByType.ContainsKey(typeof(T)))
            {
                return;
            }

            Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("àÅÑ¦©\u00A0©µ\u0091\u009F\u0093Ç%", "tQn|Wï") + typeof(T).FullName));
            foreach (var handler in _handlersByType[typeof(T)])
            {
                Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "") + string.Format("{0}", handler.Key.GetType())));

                // Each handler opens its own connection and reads every record of T again, so
                // three handlers mean three full passes over that type.
                using (var connection = _connectionManager._xxxxxx____xxx__x_xx_xxx(context._xxx___x_x_xx_xxx_____))
                {
                    context._xx_xx___xxxx_x__x_xx__x(
                        connection,
                        () =>
                        {
                            var count = 0;

                            foreach (var record in connection.__x__xx_x_xxx__x_x_x_xx_<T>())
                            {
                                var arguments = new object[] { context, record };
                                handler.Value.Invoke(handler.Key, arguments);

                                count++;

                                // Progress is logged every 10,000 records, for example at 10,000
                                // and 20,000, with the count formatted by N0. A handler that sees
                                // fewer than 10,000 records logs nothing here.
                                if (count % 10000 == 0)
                                {
                                    Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("\u00159+\u0007M\u001D\u0015öì÷å÷ÑÕ\u0093Î\u00A0»¤ìý", "") + string.Format("{0}", handler.Key.GetType()) + DecodeString("", "") + string.Format("{0:N0}", count)));
                                }
                            }
                        });

                    // Reached only after every record for this handler has been processed and the
                    // context call has returned.
                    connection.____x_x_x__x_x_x_xx_xxx();
                }
            }
        }

        /// <summary>
        /// Uses the same position-keyed XOR as the handler classes, with the seed summed from the
        /// key's first four characters and (seed + 7i) % 255 applied at position i.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
