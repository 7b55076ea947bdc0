/*
 * Exposes one process-wide DisposeManager that is created lazily on the first read of Instance;
 * the private constructor stops other code from making further instances.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Common
{
    public class DisposeManager
    {
        public static DisposeManager Instance
        {
            get
            {
                // The first read creates the instance, and every later read returns that same
                // object.
                if (instance == null)
                {
                    instance = new DisposeManager();
                }
                return instance;
            }
        }

        private DisposeManager()
        {
        }

        private static DisposeManager instance;

        private Dictionary<Type, List<WeakReference>> registrations;

        public void Register(object item)
        {
        }

        public void DisposeAll(Type type)
        {
        }
    }
}
