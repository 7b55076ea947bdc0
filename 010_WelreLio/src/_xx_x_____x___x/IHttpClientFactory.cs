/*
 * Hides how HttpClient instances are created behind a single factory method.
 */
using Ixlerio.______x_xx____xxx_xx_x_;

namespace WelreLio._xx_x_____x___x
{
	public interface IHttpClientFactory
	{
		System.Net.Http.HttpClient CreateClient();
	}
}
