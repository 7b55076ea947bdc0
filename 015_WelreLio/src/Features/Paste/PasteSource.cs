/*
 * Carries a paste option from GetPasteSource to the menu features: the menu text, the callback to
 * run and whether the option applies only to pasting as new content.
 */
namespace WelreLio.Features.Paste
{
    using System;

    public class PasteSource
    {
        #region Public Properties
        public string Text { get; private set; }
        public Action<PasteSourceAction> Execute { get; private set; }
        /// <summary>
        /// True only for formatted-data pastes, which the item-paste feature hides.
        /// </summary>
        public bool PlexOnly { get; private set; }
        #endregion Public Properties

        #region Public Constructors
        public PasteSource(string text, Action<PasteSourceAction> execute, bool plexOnly = false)
        {
            Text = text;
            Execute = execute;
            PlexOnly = plexOnly;
        }
        #endregion Public Constructors
        #region Public Enums
        /// <summary>
        /// Passed to Execute: Plex pastes as new content, and Item pastes into the current target.
        /// </summary>
        public enum PasteSourceAction
        {
            Plex = 0,          Item = 1
        }
        #endregion Public Enums
    }
}
