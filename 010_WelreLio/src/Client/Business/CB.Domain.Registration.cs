/*
 * Finds business-logic classes and entity event handlers by reflecting over every type in the
 * executing assembly, creates one instance of each through the dependency resolver, and later runs
 * them against a client's loaded data. The constructor fills two registries: a list of instance
 * and method pairs for business logic, and a map from entity type to the handler instances for
 * that type. Start runs every business-logic method first, each on its own committed connection.
 * It then feeds every stored entity of eleven fixed types to the matching handlers, and one
 * BusinessContext is shared throughout, so results, messages and new blobs build up across all
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Diagnostics;
using WelreLio.Core.Entities;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Business
{

    public sealed class CoreBusiness
    {
        private readonly IDependencyResolver _dependencyResolver;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly BusinessOptions _options;
        private readonly PerformanceTracker _performanceTracker;
        /// <summary>
        /// Maps each entity type to its resolved handler instances and their handler methods; the
        /// inner key is the instance, so several handler classes can serve the same entity type.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<object, MethodInfo>> _entityHandlers = new Dictionary<Type, Dictionary<object, MethodInfo>>();
        /// <summary>
        /// Business-logic instances paired with their single entry method, kept in the order the
        /// constructor found them, which is also the order Start runs them.
        /// </summary>
        private readonly List<Tuple<object, MethodInfo>> _businessLogic = new List<Tuple<object, MethodInfo>>();
        #region Initialization

        public CoreBusiness(IDependencyResolver dependencyResolver, IBrainDataConnectionManager connectionManager, BusinessOptions options, PerformanceTracker performanceTracker)
        {
            _dependencyResolver = dependencyResolver;
            _connectionManager = connectionManager;
            _options = options;
            _performanceTracker = performanceTracker;

            // Every type is offered to both scans, and a type qualifies for either one by its
            // method signatures alone; registration order follows the order GetTypes returns.
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                RegisterEntityHandler(type);
                RegisterBusinessLogic(type);
            }
        }

        /// <summary>
        /// Scans the registered type for business logic methods, stores them for
        /// generic business logic redirecting
        /// </summary>
        /// <param name="type">Registered type, should be business logic base class</param>
        void RegisterBusinessLogic(Type type)
        {
            // Abstract types cannot be resolved into an instance, so they are never registered as
            // business logic.
            if (type.IsAbstract)
                return;

            var methods = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();
            if (methods.Count == 0)
                return;

            // A qualifying method takes exactly one BusinessContext; inherited public methods
            // count too, since GetMethods includes them.
            var candidates = methods.Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(BusinessContext)).ToList();
            if (candidates.Count == 0)
                return;

            // Two or more such methods would make the entry point ambiguous, so construction fails
            // with the type name appended to the message.
            if (candidates.Count > 1)
                throw new Exception(Decode("E`dx\u0004_ZX.g!;9C\u001E\u0010\u000B\u0014¦ýæôÁÌÃÄ\u009E¨©§²\u008E\u008CÏ\u0090\u0092pbw:NF\u000F", "Á\u009B«þ÷_j®ª$à") + string.Format("{0}", type));
            var businessMethod = candidates.Single();

            // The instance is created once here and reused by every later Start call.
            var instance = _dependencyResolver.Resolve(type);
            _businessLogic.Add(new Tuple<object, MethodInfo>(instance, businessMethod));
        }

        /// <summary>
        /// Scans the registered type for an entity event handler method, stores it for
        /// event redirecting
        /// </summary>
        /// <param name="type">Registered type, should be an entity event handler</param>
        void RegisterEntityHandler(Type type)
        {
            // Skips open generic types such as EventHandlerBase<T> and EntityEventHandler<T>, and
            // types whose base class is not a constructed generic type; a type with no base class
            // still passes, because the null-conditional comparison yields false.
            if (type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
                return;

            var methods = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();
            if (methods.Count == 0)
                return;

            // A handler method takes a BusinessContext followed by a strict subclass of
            // EntityBase; for BlobInserter this matches Handle(BusinessContext, ContentBlob).
            var candidates = methods.Where(method => method.GetParameters().Length == 2 && method.GetParameters()[0].ParameterType == typeof(BusinessContext) && method.GetParameters()[1].ParameterType.IsSubclassOf(typeof(EntityBase))).ToList();
            if (candidates.Count == 0)
                return;

            if (candidates.Count > 1)
                throw new Exception(Decode(">\u0015óí¯âõÅÅ\u0092Ö®¢î¡½\u0090\u0081Ñ\u0088rhmpoP\n\\]K.\"0{\u0004\u0006\u0005\u0019\u001A¥ãýº", "dð\u0005\u0019´") + string.Format("{0}", type));
            var handlerMethod = candidates.Single();

            // The second parameter's type becomes the key that Dispatch<T> looks up with
            // typeof(T), so it must be the exact entity type and not one of its bases.
            var entityType = handlerMethod.GetParameters()[1].ParameterType;
            if (!_entityHandlers.ContainsKey(entityType))
                _entityHandlers.Add(entityType, new Dictionary<object, MethodInfo>());

            var instance = _dependencyResolver.Resolve(type);
            _entityHandlers[entityType].Add(instance, handlerMethod);
        }

        /// <summary>
        /// Sums the first four key characters into a char seed, which wraps at 65536, and XORs each
        /// text character with (seed + index * 7) % 255; for a seed of 300 at index 2 the mask is
        /// (300 + 14) % 255 = 59. The mask stays below 255, so only the low eight bits of each
        /// character change, and applying the same key twice returns the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed;
            {
                var first = (char)(key[0]); var second = (char)(key[1]); var third = (char)(key[2]); var fourth = (char)(key[3]);
                var sum = (char)(first + second + third + fourth);
                seed = sum;
            }

            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
        #endregion

        #region Start
        /// <summary>
        /// Runs the registered business logic and redirects stored entities to the registered event handlers.
        /// </summary>
        /// <param name="loader">Client data loader</param>
        /// <returns></returns>
        public Tuple<List<BusinessResult>, List<string>> Start(ClientDataLoader loader)
        {
            Logger.Debug(LogMessage.Create(Decode("TztnWC__\u001F\", :B\0\u001E\u0003\u001BâþúîØ\u0088Û×Î¯¸ü÷Î", "4\u0083`îº\u0015<"), Array.Empty<object>()), 125);
            // Event suppression covers the whole run, including the handlers, and ends when the
            // using block disposes it, even when an exception escapes.
            using (_dependencyResolver.Resolve<EventSuppressor>().Suspend(null))
            {
                // One context serves every business-logic call and every handler, so Results,
                // Messages and NewBlobs gather from all of them; the parameters array is also
                // reused for each invocation.
                var context = new BusinessContext(loader, _options, _performanceTracker);
                object[] parameters = { context };

                foreach (var registration in _businessLogic)
                {
                    // Each business-logic class gets its own connection, and Commit is reached
                    // only if Execute returns without throwing, so classes that ran earlier have
                    // already committed when a later one fails.
                    using (var connection = _connectionManager.Open(context.BrainId))
                    {
                        context.Execute(connection, () =>
                        {
                            Logger.Debug(LogMessage.Create(Decode("F", "") + string.Format("{0}", registration.Item1.GetType()), Array.Empty<object>()), 143);
                            registration.Item2.Invoke(registration.Item1, parameters);
                        });
                        connection.Commit();
                    }
                }

                // Entity types are dispatched in this fixed order, only after every business-logic
                // connection has committed; a type with no registered handler returns at once
                // inside Dispatch.
                Dispatch<Attachment>(context);
                Dispatch<Thought>(context);
                Dispatch<Link>(context);
                Dispatch<Note>(context);
                Dispatch<Tag>(context);
                Dispatch<ThoughtType>(context);
                Dispatch<DeletedBlob>(context);
                Dispatch<Pin>(context);
                Dispatch<CalendarEvent>(context);
                Dispatch<ContentBlob>(context);
                Dispatch<Setting>(context);

                // Blobs added by handlers are queued as one upload job, and only when there are
                // any.
                if (context.NewBlobs.HasItems())
                    BlobUploader.Enqueue(new BlobUploadJob(context.NewBlobs)); // This should take care of new blobs uploaded in event handlers
                // Messages is copied with ToList into the returned tuple, while the Results list
                // itself is returned as is.
                return new Tuple<List<BusinessResult>, List<string>>(context.Results, context.Messages.ToList());
            }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Redirect stored entities to registered entity event handlers
        /// </summary>
        /// <typeparam name="T">Type of entity to process</typeparam>
        /// <param name="context">Business context</param>
        void Dispatch<T>(BusinessContext context)
            where T : EntityBase, new()
        {
            if (!_entityHandlers.ContainsKey(typeof(T)))
                return;

            Logger.Debug(LogMessage.Create(Decode("EnLITKL\u00124$>XI", "Ae#K\u000F\u0094") + typeof(T).FullName, Array.Empty<object>()), 180);

            foreach (var handler in _entityHandlers[typeof(T)])
            {
                Logger.Debug(LogMessage.Create(Decode("o}`rzjfe¨ 1#$.))/", "\u0094PéÆ!¼\u0017") + string.Format("{0}", handler.Key.GetType()), Array.Empty<object>()), 184);
                // Each handler instance gets its own connection and commit, and queries the stored
                // T entities afresh instead of sharing one result set with other handlers.
                using (var connection = _connectionManager.Open(context.BrainId))
                {
                    context.Execute(connection,
                        delegate
                        {
                            var count = 0;
                            foreach (var entity in connection.Query<T>())
                            {
                                // A new argument array is built for each entity, and
                                // MethodInfo.Invoke calls the handler method on its resolved
                                // instance.
                                handler.Value.Invoke(handler.Key, new object[] { context, entity });
                                count++;

                                // Progress is logged at every multiple of 10,000 entities, for
                                // example at 10,000 and 20,000, with the count formatted with
                                // group separators.
                                if (count % 10000 == 0)
                                    Logger.Debug(LogMessage.Create(Decode("$\u0006\u001A\u0014\\êäåýøÔÄÀÂâ½±¤µßÌ", "") + string.Format("{0}", handler.Key.GetType()) +
                                        Decode("ÌÞÚ", "ý.¨\u0018DBS¢4s") + string.Format("{0:N0}", count), Array.Empty<object>()), 195);
                            }
                        });
                    connection.Commit();
                }
            }
        }

        /// <summary>
        /// Shared static logger whose name comes from a decoded string; Start and Dispatch write
        /// their debug output to it.
        /// </summary>
        static readonly ILogger Logger = LogManager.GetLogger(Decode("aT&\u0008#96\u0008C7\u0017ëìþã°áÍÇÛ\u0088¦»³º\u0096\u0082\u0086\u0080/Lnb|mEF\\'5'!%7\u000B\u0002\u0013-óãúþÐ", "\u007F\u0001òÁÒ>"));
        #endregion
    }

    #region Event Handling event handlers
    /// <summary>
    /// Abstract generic base that gives handlers the Handle(BusinessContext, T) shape that
    /// RegisterEntityHandler looks for; because it is an open generic type, that scan skips this
    /// class itself.
    /// </summary>
    internal abstract class EventHandlerBase<T>
        where T : EntityBase
    {
        public abstract void Handle(BusinessContext context, T entity);
    }
    #endregion
}
