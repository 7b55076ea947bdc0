/*
 * Runs a registered Notes command against the document it receives. It calls one document method
 * with false, builds an operation from a one-element list holding the document's own Guid, and
 * invokes that operation.
 */
using System.Collections.Generic;
using WelreLio.Processors.Search;
using WelreLio.Search;
using WelreLio.Services;
using WelreLio.Tasks;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    /// <summary>
    /// Implements a command for creating a Notes document.
    /// </summary>
    [_xx_x__xx_____x_xx_x_xxx("Notes.CreateDocument")]
    public class CreateDocumentCommand : __x__xx_xx___x___xxx_x__
    {
        public override void ___x_xx_x_xx_x_x_x_x_(____x_xx__xx____x__xxxx_ document)
        {
            document.___x____xx___x_x_xx__xx_(false);
            var thoughtIds = new List<System.Guid>();
            thoughtIds.Add(document._xxxxxx__xx_xx__x_____);
            var operation = new ___x_xx___xx_xxxxx___x_x(__x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_, thoughtIds, __x_x_xx_x___x__xxxxxx.___xxx__x_x_x_x_x_x_xx.____x___xx__xx_x____x());
            operation._x_____x___x_xx__x____x(__x_x_xx_x___x__xxxxxx._xx_x___x___xx____xx_);
        }
    }
}
