/*
 * Class-level attribute that carries one name string, set only through its constructor.
 */
using System;
namespace WelreLio._x_x_x_________xx_____x;
[AttributeUsage(AttributeTargets.Class)]
public class __xxxxxx_x_xxxxx___x_x_Attribute : Attribute
{
	public string __xxxx_xxx___xx_x___
	{
		get;
		private set;
	}

	public __xxxxxx_x_xxxxx___x_x_Attribute(string name)
	{
		__xxxx_xxx___xx_x___ = name;
	}
}
