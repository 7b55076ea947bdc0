/*
 * Copies the selected thought to the clipboard under the App.ThoughtXmlLine format, after reading
 * its line through the active brain view and tracing it. It then shows an info popup that names
 * the thought, anchored to the view's site and brain key. Any exception along the way is logged
 * and shown to the user as an error dialog. Nothing happens when there is no active view.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common;
using WelreLio.Common.Data;
using WelreLio.Logging;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Commands
{
    [Handle("Edit.ContextCopyThought")]
    public class ContextCopyThought : AbstractCommand
    {
        private static readonly ILogger _log = LogManager.GetLogger(Resources.ContextCopyThought);

        public override bool CanExecute(CommandContext commandContext)
        {
            return HasSelectedThought;
        }

        public override bool CanExecuteOnMouseClick(CommandContext commandContext)
        {
            return HasSelectedThought;
        }

        /// <summary>
        /// Both flags are false; enabling is decided instead by HasSelectedThought in the two
        /// CanExecute overrides.
        /// </summary>
        public override bool NeedSelectedThought => false;

        public override bool NeedSelectedLink => false;

        public override string GetDescriptionWithBrainName(CommandContext commandContext)
        {
            // An empty name is used when no thought is selected, so the localized description
            // still gets its one argument.
            var brainName = SelectedThought == null ? "" : SelectedThought.DisplayName;
            return Localizer.Get(Resources.ContextCopyThoughtWithBrainName + DescriptionSuffix, new string[] { brainName });
        }

        protected override void DoExecute(CommandContext context)
        {
            if (ActiveView != null)
            {
                try
                {
                    // ActiveView is cast to BrainView, so another view type throws
                    // InvalidCastException, which the catch below reports. The list holds only the
                    // selected thought's id.
                    var line = ((BrainView)ActiveView).ReadDocuments(new List<Guid>() { SelectedThought.Id }, false).Item;
                    LineTrace.Trace(line);

                    Clipboard.SetData(App.ThoughtXmlLine, line.GetLineValue(), true);
                    var popup = Popup.Create(
                        Localizer.Get(Resources.ThoughtCopied, new string[] { ((Thought)SelectedThought).Name }),
                        ((BrainView)ActiveView).SiteId,
                        ((BrainView)ActiveView).Brain.Key,
                        Popup.Kind.Info,
                        PopupAnchor.Default);
                    App.Dialogs.ShowPopup(popup);
                }
                catch (Exception ex)
                {
                    _log.Log(LogFormatter.Format(Resources.ContextCopyThoughtErrorMessage, new object[] { ex }), 42);
                    App.Dialogs.ShowError(Localizer.Get(Resources.ContextCopyThoughtErrorTitle, 0, false), ex.Message);
                }
            }
        }
    }
}
