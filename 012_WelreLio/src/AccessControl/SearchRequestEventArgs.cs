/*
 * Carries a search's text, scope, selected BackupRecord list and option flags as event data, all
 * as settable properties with no checks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;


namespace WelreLio.AccessControl
{
    public class SearchRequestEventArgs : EventArgs
    {
        public string QueryText { get; set; }

        public string QueryScope { get; set; }

        /// <summary>
        /// Stays null unless a caller assigns it, since no list is created here.
        /// </summary>
        public List<WelreLio._xx_xx_x___xxx_x_xx__.BackupRecord> SelectedNodes { get; set; }

        public bool IncludeArchived { get; set; }

        public bool IncludeChildren { get; set; }

        public bool IncludeAttachments { get; set; }

        public bool IncludeLinks { get; set; }

        public bool IncludeDeleted { get; set; }

        public bool IsCaseSensitive { get; set; }
    }
}
