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
    /// Implements a command for toggling the word count display.
    /// </summary>
    [_xx_x__xx_____x_xx_x_xxx("Notes.ToggleShowWordCount")]
    public class ToggleShowWordCountCommand : __x__xx_xx___x___xxx_x__
    {
        /// <summary>
        /// Toggles the word count display in the Notes document controller panel.
        /// </summary>
        /// <param name="document">The Notes document containing the controller.</param>
        public override void ___x_xx_x_xx_x_x_x_x_(____x_xx__xx____x__xxxx_ document)
        {
            document._x_x__x_xxx_xxx_x_xxx___.____xxx__xxxx_____xxxxx_();
        }

        /// <param name="context">The command context to check.</param>
        public override bool _x_x___xxx_____xxxxx_x(_x___xx____xxx_x___xxx__ context)
        {
            return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.____xxx_x___xx_x_______;
        }
    }
}
