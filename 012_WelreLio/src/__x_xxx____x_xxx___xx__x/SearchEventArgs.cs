/*
 * Carries a search's text, scope, result list and inclusion flags as event data; each member is a
 * plain settable property without validation.
 */
using WelreLio._xxxxx_xxxx__x_xx____x;

namespace WelreLio.__x_xxx____x_xxx___xx__x
{

    public class SearchEventArgs : System.EventArgs
    {

        public string SearchText { get; set; }

        public string SearchScope { get; set; }

        /// <summary>
        /// Stays null until assigned, since no list is created here.
        /// </summary>
        public System.Collections.Generic.List<___x___xxxx_______xx_x> Results { get; set; }

        public bool IncludeNotes { get; set; }

        public bool IncludeAttachments { get; set; }

        public bool IncludeTags { get; set; }

        public bool IncludeForgotten { get; set; }

        public bool IncludeArchived { get; set; }

        public bool IsAdvanced { get; set; }

    }

}
