/*
 * Holds one lazily created ResourceReleaser reached through Instance. The private constructor
 * blocks other instances, and Register and Release take an object and a type.
 */
using System.Collections.Generic;
using System;

namespace WelreLio.____xx__x__x__x__x
{
    // 添加全局资源释放器
    public class ResourceReleaser
    {
        private static ResourceReleaser instance;
        private System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.List<System.WeakReference>> references;

        public static ResourceReleaser Instance
        {
            get
            {
                // The first read of Instance creates the object; later reads return it.
                if (instance == null)
                {
                    instance = new ResourceReleaser();
                }
                return instance;
            }
        }

        private ResourceReleaser()
        {
        }

        public void Register(object target)
        {
        }

        public void Release(System.Type type)
        {
        }
    }
}
