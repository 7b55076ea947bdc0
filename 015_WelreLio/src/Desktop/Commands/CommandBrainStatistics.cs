/*
 * Opens one statistics window per brain and brings an existing one to the front instead of opening
 * a duplicate. Each new window gets its own freshly resolved and opened session, which its Closed
 * handler closes again. The handler also drops the window's dictionary entry, so that dictionary
 * mirrors the windows still open.
 */
using System;
using System.Collections.Generic;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Desktop.Commands {
    [CommandId("Brain.Statistics")]
    public class CommandBrainStatistics : BrainCommandBase {
        /// <summary>
        /// Keyed by brain Id; an entry exists only between window creation and that window's Closed
        /// event.
        /// </summary>
        private readonly Dictionary<Guid, BrainStatisticsWindow> _openWindows = new Dictionary<Guid, BrainStatisticsWindow>();

        protected override void Execute(ICommandData data) {
            Brain brain = Brain;
            // An open window is re-shown and no second session is opened for the same brain.
            if (_openWindows.ContainsKey(brain.Id)) {
                ((WindowFrame) _openWindows[brain.Id]).Show();
                return;
            }

            BrainSession session = Globals.Container.Resolve<BrainSession>();

            session.Open(brain, null, false);

            BrainStatisticsWindow window = new BrainStatisticsWindow(session);

            _openWindows.Add(brain.Id, window);

            // The handler captures brain and session, so closing any window releases exactly the
            // session it was built with.
            window.Closed += delegate {
                _openWindows.Remove(brain.Id);
                session.Close(false);
            };

            window.Present(Workspace.ActiveWindow);
        }

        public override bool CanExecute(ICommandData data) {
            return HasBrain && !Brain.IsBusy;
        }

        public override bool IsVisible(ICommandData data) {
            return HasBrain;
        }
    }
}
