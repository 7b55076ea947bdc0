using CefSharp;
using System;
using System.IO;
using System.Windows.Resources;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__
{
    public class ResourceSchemeHandlerFactory : ISchemeHandlerFactory
    {
        [UmbraPreserve]
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            if (_x_xx__xxx___x______x__._x___x__x__xx_xx_xx_xx_(new Uri(request.Url), out Stream stream, out string mimeType))
            {
                return ResourceHandler.FromStream(stream, mimeType, false);
            }
            return null;
        }
    }
}
