/*
 * A modal dialog that refuses every close request until its owner sets CanClose to true, because
 * OnCloseRequested returns that flag.
 */
using Xwt;
using WelreLio.Common;
using WelreLio.UI;
using WelreLio.UI.Controls;
using WelreLio.Core;
using WelreLio.Core.Brains;
using WelreLio.Services;
using WelreLio.Model;

namespace WelreLio.Dialogs
{
    public class BlockingDialog : DialogWindow
    {
        public bool CanClose { get; set; }

        public override bool IsModalDialog { get { return true; } }

        protected override bool OnCloseRequested()
        {
            return CanClose;
        }
    }
}
