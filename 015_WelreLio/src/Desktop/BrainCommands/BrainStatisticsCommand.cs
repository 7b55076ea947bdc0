/*
 * Shows one statistics window per brain and reuses an open one instead of opening the brain's
 * database again; closing the window removes it from the map and closes its database.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Desktop.BrainCommands;

namespace WelreLio.Desktop.BrainCommands
{
    [BrainMenuId("Brain.Statistics")]
    public class BrainStatisticsCommand : ABrainExplorerMenuCommand
    {
        /// <summary>
        /// Keyed by brain id; an entry lives from the window's creation until its Closed event.
        /// </summary>
        Dictionary<Guid, BrainStatisticsWindow> openWindows = new Dictionary<Guid, BrainStatisticsWindow>();

        protected override void Execute(BrainMenuCommandContext context)
        {
            WelreLio.Model.Brain brain = CurrentBrain;
            // A second request for the same brain just shows the existing window.
            if(openWindows.ContainsKey(brain.Id))
            {
                openWindows[brain.Id].Show();
                return;
            }
            var database = App.Services.Resolve<WelreLio.Model.BrainDatabase>();
            database.Open(brain);
            var statisticsWindow = new BrainStatisticsWindow(database);
            openWindows.Add(brain.Id, statisticsWindow);
            // The handler captures this database instance, so each window closes the database it
            // was built on.
            statisticsWindow.Closed += (sender, e) =>
            {
                openWindows.Remove(brain.Id);
                database.Close(false);
            };
            statisticsWindow.ShowCentered(WindowManager.MainFrame);
        }

        public override bool IsEnabled(BrainMenuCommandContext context)
        {
            return HasBrain && !CurrentBrain.IsReadOnly;
        }

        public override bool IsVisible(BrainMenuCommandContext context)
        {
            return HasBrain;
        }
    }
}
