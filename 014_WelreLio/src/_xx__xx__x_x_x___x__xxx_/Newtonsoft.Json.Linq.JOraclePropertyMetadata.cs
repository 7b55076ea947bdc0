/*
 * Lets a TinyIoC container serve as WelreLio.Core.IDependencyResolver by passing both resolve
 * calls straight to it. It also adds two small read-only carriers: TextEventArgs holds one string
 * for an event, and IdPair holds two ids and a flag.
 */
using System;

namespace WelreLio._xx__xx__x_x_x___x__xxx_ {
    public sealed class TinyIoCDependencyResolver : WelreLio.Core.IDependencyResolver
    {
        private readonly TinyIoC.TinyIoCContainer _container;
        
        /// <summary>
        /// Keeps a reference to the container, so registrations added to it later are seen by both
        /// Resolve methods.
        /// </summary>
        public TinyIoCDependencyResolver(TinyIoC.TinyIoCContainer container)
        {
            _container = container;
        }
        
        /// <summary>
        /// The class constraint matches the interface; the generic and Type forms reach the same
        /// container.
        /// </summary>
        public T Resolve<T>() where T : class
        {
            return _container.Resolve<T>();
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }
    }

    public class TextEventArgs : EventArgs
    {
        public string Text { get; }

        public TextEventArgs(string text)
        {
            Text = text;
        }
    }

    public class IdPair
    {
        public Guid FirstId { get; }
        public Guid SecondId { get; }
        public bool Option { get; }

        public IdPair(Guid firstId,
                                 Guid secondId,
                                 bool option = false)
        {
            FirstId = firstId;
            SecondId = secondId;
            Option = option;
        }
    }
}
