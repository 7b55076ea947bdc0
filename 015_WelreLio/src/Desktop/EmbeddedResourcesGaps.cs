// Gap: what the embedded-resource reader (Desktop/EmbeddedResources.2.cs, which the Windows front end's internal-scheme handler
// 006 WindowsPlatform/ResourceSchemeHandlerFactory.cs calls) names and no file declares under these names (the content type
// of a file by its name, which it names WelreLio.IO.MimeTypes, it takes from the built map, 014 Utilities/MimeTypes.cs, as its
// twin Common/EmbeddedResources.cs does):
// - AttachmentStore: the pages the web views show by id, served under the internal scheme (the twins name the holder the web
//   view itself: Desktop/AttachmentWebView.cs GetContentStream, _x_x__xxx_x____xxx_x_xx/_x_xxx__xx_xxx_x__x__x_x.cs; none of
//   them is built, so no page stands under any id). An id with no page gives what the twins give for one: a one-byte empty
//   page. The page's content type is a hidden literal in every twin, so it is left unset (null).
using System.IO;

namespace WelreLio.Desktop
{
    internal static class AttachmentStore
    {
        public static Stream OpenStream(int id) => new MemoryStream(new byte[1]);

        public static string GetMimeType(int id) => null;
    }
}
