// Gap: the team window TeamWindowOps presents on a "Present" request (the one in front comes forward, else a new one
// opens and shows), declared nowhere; written as the main windows of the scrambled folders (their MainWindowGap.cs), with only the
// members TeamWindowOps calls.
using System;

namespace WelreLio.UI.Teams
{
    public class WorkTeamWindow : Xwt.Window
    {
        /// <summary>The team window in front; null while none is open.</summary>
        public static WorkTeamWindow Instance { get; private set; }

        /// <summary>Opens a new team window; it is the one in front until it closes.</summary>
        public static WorkTeamWindow ShowForTeam(Guid? teamId)
        {
            var window = new WorkTeamWindow();
            window.Closed += (sender, e) =>
            {
                if (Instance == window)
                    Instance = null;
            };
            Instance = window;
            return window;
        }
    }
}
