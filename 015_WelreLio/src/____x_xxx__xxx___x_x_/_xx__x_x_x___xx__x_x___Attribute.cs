/*
 * Defines a class-only attribute carrying one string, set through its constructor and read-only
 * outside the class.
 */
namespace WelreLio.____x_xxx__xxx___x_x_
{
	[AttributeUsage(AttributeTargets.Class)]
	public class _xx__x_x_x___xx__x_x___Attribute : Attribute
	{
		public string _x_xx__x_x__xx_xx_x_xx__ { get; private set; }

		public _xx__x_x_x___xx__x_x___Attribute(string value)
		{
			_x_xx__x_x__xx_xx_x_xx__ = value;
		}
	}
}
