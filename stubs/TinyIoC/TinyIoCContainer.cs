// Stand-in for the TinyIoC service container (no registry serves it): the members the program calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    /// <summary>
    /// Named values handed to a factory registration when it is resolved.
    /// </summary>
    public sealed class NamedParameterOverloads : Dictionary<string, object>
    {
    }

    /// <summary>
    /// Thrown when a type can't be resolved: nothing is registered for it and it can't be built.
    /// </summary>
    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type, Exception innerException = null)
            : base("Unable to resolve type: " + type.FullName, innerException)
        {
        }
    }

    /// <summary>
    /// The lifetime of a registration, set through the value that Register returns.
    /// </summary>
    public sealed class RegisterOptions
    {
        private readonly TinyIoCContainer.Registration _registration;

        internal RegisterOptions(TinyIoCContainer.Registration registration)
        {
            _registration = registration;
        }

        /// <summary>One instance, made on first resolve and handed out from then on.</summary>
        public RegisterOptions AsSingleton()
        {
            _registration.SetSingleton(true);
            return this;
        }

        /// <summary>A new instance on every resolve.</summary>
        public RegisterOptions AsMultiInstance()
        {
            _registration.SetSingleton(false);
            return this;
        }
    }

    /// <summary>
    /// Maps service types to implementations, instances or factories and builds them on resolve,
    /// filling constructor parameters from the container. A later registration of a type replaces
    /// an earlier one. Type registrations are singletons unless AsMultiInstance is asked for;
    /// factories run on every resolve unless AsSingleton is asked for.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();

        public RegisterOptions Register<RegisterType>() where RegisterType : class
        {
            return Register<RegisterType, RegisterType>();
        }

        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class
            where RegisterImplementation : class, RegisterType
        {
            return Add(typeof(RegisterType), new Registration(c => c.Construct(typeof(RegisterImplementation)), true));
        }

        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            return Add(typeof(RegisterType), new Registration(c => instance, false));
        }

        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory)
            where RegisterType : class
        {
            return Add(typeof(RegisterType), new Registration(c => factory(c, new NamedParameterOverloads()), false));
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            return (ResolveType)Resolve(typeof(ResolveType));
        }

        public object Resolve(Type resolveType)
        {
            Registration registration;
            lock (_lock)
            {
                _registrations.TryGetValue(resolveType, out registration);
            }
            if (registration != null)
            {
                return registration.GetInstance(this);
            }
            if (!CanBuildUnregistered(resolveType))
            {
                throw new TinyIoCResolutionException(resolveType);
            }
            return Construct(resolveType);
        }

        private RegisterOptions Add(Type registerType, Registration registration)
        {
            lock (_lock)
            {
                _registrations[registerType] = registration;
            }
            return new RegisterOptions(registration);
        }

        private bool IsRegistered(Type type)
        {
            lock (_lock)
            {
                return _registrations.ContainsKey(type);
            }
        }

        private bool CanBuildUnregistered(Type type)
        {
            return type.IsClass && !type.IsAbstract && type != typeof(string);
        }

        private bool CanResolve(Type type, HashSet<Type> building)
        {
            if (IsRegistered(type))
            {
                return true;
            }
            if (!CanBuildUnregistered(type) || building.Contains(type))
            {
                return false;
            }
            building.Add(type);
            try
            {
                return GetConstructors(type).Any(ctor => ctor.GetParameters().All(p => CanResolve(p.ParameterType, building)));
            }
            finally
            {
                building.Remove(type);
            }
        }

        private static IEnumerable<ConstructorInfo> GetConstructors(Type type)
        {
            return type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(ctor => ctor.GetParameters().Length);
        }

        /// <summary>
        /// Builds the type through its largest public constructor whose parameters all resolve.
        /// </summary>
        private object Construct(Type type)
        {
            var building = new HashSet<Type> { type };
            foreach (ConstructorInfo ctor in GetConstructors(type))
            {
                ParameterInfo[] parameters = ctor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType, building)))
                {
                    continue;
                }
                object[] arguments = parameters.Select(p => Resolve(p.ParameterType)).ToArray();
                try
                {
                    return ctor.Invoke(arguments);
                }
                catch (TargetInvocationException ex)
                {
                    throw new TinyIoCResolutionException(type, ex.InnerException);
                }
            }
            throw new TinyIoCResolutionException(type);
        }

        internal sealed class Registration
        {
            private readonly Func<TinyIoCContainer, object> _create;
            private readonly object _instanceLock = new object();
            private bool _singleton;
            private object _instance;

            public Registration(Func<TinyIoCContainer, object> create, bool singleton)
            {
                _create = create;
                _singleton = singleton;
            }

            public void SetSingleton(bool singleton)
            {
                _singleton = singleton;
            }

            public object GetInstance(TinyIoCContainer container)
            {
                if (!_singleton)
                {
                    return _create(container);
                }
                lock (_instanceLock)
                {
                    return _instance ??= _create(container);
                }
            }
        }
    }
}
