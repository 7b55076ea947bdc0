/*
 * Declares type lookup, either generic for reference types or by runtime Type.
 */
namespace WelreLio._x_xxx__xx_xxx___
{
    public interface IDependencyResolver
    {
        T Resolve<T>() where T : class;
        object Resolve(global::System.Type type);
    }
}
