/*
 * Adapts a TinyIoC container to IDependencyResolver by forwarding both Resolve overloads straight
 * to it.
 */
using TinyIoC;

namespace WelreLio.Core;

public sealed class DependencyResolver : IDependencyResolver
{
	private readonly TinyIoCContainer container;

	public DependencyResolver(TinyIoCContainer container)
	{
		this.container = container;
	}

	public T Resolve<T>() where T : class
	{
		return container.Resolve<T>();
	}

	public object Resolve(Type type)
	{
		return container.Resolve(type);
	}
}
