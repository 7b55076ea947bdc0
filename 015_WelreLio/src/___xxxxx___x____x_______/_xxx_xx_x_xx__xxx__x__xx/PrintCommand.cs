/*
 * Handles the registered print command by making a single parameterless call on the document it
 * receives. It adds no checks or state of its own. Any handling of empty content or of a failure
 * takes place inside that call.
 */
using Ixlerio.Windows;
using System.Buffers.Text;
using WelreLio;
using WelreLio.Data;
using WelreLio.Data.Enumerations;
using WelreLio.Data.Objects;
using WelreLio.Input;
using WelreLio.Processors.GoalProcessors;
using WelreLio.Processors.Search;
using WelreLio.Screens;
using WelreLio.Screens.Dialogs;
using WelreLio.Tasks;
using Xwt;
using Ixlerio;
using WelreLio.Controls.Search;
using System.Net.Http;
using System.Security.Cryptography;
using WelreLio.Search;
using WelreLio.Helpers;
using WelreLio.Client;
using CalsaVia._xxx_xxxxx_x_______x_.______xx_xx___xxxxx_xx;
using OpenAI;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    /// <summary>
    /// Implements a command for printing a Notes document.
    /// </summary>
    [_xx_x__xx_____x_xx_x_xxx("Notes.Print")]
    public class PrintCommand : __x__xx_xx___x___xxx_x__
    {
        /// <summary>
        /// The base class hands over the document it selected. This override does nothing beyond
        /// forwarding the call.
        /// </summary>
        public override void ___x_xx_x_xx_x_x_x_x_(____x_xx__xx____x__xxxx_ document)
        {
            document.__x__x_xxx__xx_x____();
        }
    }
}
