/*
 * Keeps one shared registry per entry model type in static fields, each created during type
 * initialization.
 */
using WelreLio.Common;

namespace WelreLio.Core
{
    public static class SharedState
    {
        /// <summary>
        /// These fields are not readonly, so reassigning one replaces that registry for every
        /// caller.
        /// </summary>
        public static Registry<Models.EntryA> EntriesA = new();

        public static Registry<Models.EntryB> EntriesB = new();

        public static Registry<Models.EntryC> EntriesC = new();

        public static Registry<Models.EntryD> EntriesD = new();

        public static Registry<Models.EntryE> EntriesE = new();

        public static Registry<Models.EntryF> EntriesF = new();
    }
}
