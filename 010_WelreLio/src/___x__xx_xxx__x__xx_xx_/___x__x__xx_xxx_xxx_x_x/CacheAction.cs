namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x;

internal abstract class CacheAction<T> where T : WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx
 {
	public abstract void Execute(_x_x____x_x____xxxx_x_xx context, T entity);
}
