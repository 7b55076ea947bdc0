/*
 * Serves a custom browser scheme from embedded resources. CefSharp calls Create for each request,
 * the request URL is looked up among the embedded resources, and a stream-backed handler with the
 * found MIME type is returned, or null when nothing matches.
 */
using CefSharp;
using System.IO;
using WelreLio.Desktop;
using WelreLio.Platform;
using WelreLio.Sys;

namespace WelreLio.WindowsPlatform 
{

    public class ResourceSchemeHandlerFactory : ISchemeHandlerFactory 
    {

        [UmbraPreserveAttribute]
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request) 
        {
            Stream stream = null;
            string mimeType = null;
            // The URL string is parsed into a System.Uri before the lookup, so a malformed URL
            // throws here.
            if (EmbeddedResources.TryOpenUri(new System.Uri(request.Url), out stream, out mimeType)) 
            {
                return ResourceHandler.FromStream(stream, mimeType, false);
            }
            else 
            {
                return null;
            }
        }
    }

}
