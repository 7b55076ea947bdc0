/*
 * Declares two interfaces: a factory that returns HttpClient instances, and a set of native
 * helpers that take strings, a long and two flags and return strings, a list or a bool.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
	public interface IHttpClientFactory
	{
		HttpClient _x_xxx__x__x_x_x_xx___();
	}

	public interface INativeClientUtilities
	{
		List<string> __x__xx_x__xx_x___x__xx_(string _____x_xx____xx___x____x, string _________xx_xx_____x___x, bool _x_____x__x_xx__x_x_xxx_, bool _xxx_x_x_____x_xxx__x___);

		string _x_x_x_xx_xxxx__x_x_x__x();

		string _x_x__x__xxx__xx_xx_xxxx(long _xx_x_x_xx_xxxxxxx_x_x_x);

		void _x___xx_xxxxx_x____xxx_x(string _x__x_x____xx_xx____x___);

		bool ____x_x__xxxx__x___x_x(string ____x_xxxxxxxx_xxxx_x_xx);
	}
}
