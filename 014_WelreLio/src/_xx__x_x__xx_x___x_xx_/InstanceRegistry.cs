/*
 * Holds one lazily created registry, reached through Instance, with a field for per-type lists of
 * weak references.
 */
namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    public class InstanceRegistry
    {
        private static InstanceRegistry instance;
        private Dictionary<Type, List<WeakReference>> registrations;

        public static InstanceRegistry Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InstanceRegistry();
                }
                return instance;
            }
        }

        /// <summary>
        /// A private constructor leaves Instance as the only way to get the object.
        /// </summary>
        private InstanceRegistry() { }

        public void Register(object target)
        {
        }

        public void Unregister(Type type)
        {
        }
    }
}
