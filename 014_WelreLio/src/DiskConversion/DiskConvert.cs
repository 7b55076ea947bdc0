/*
 * Keeps six shared registries, one Hooks.HookList per DiskHandlers delegate type, each created
 * empty when the class is first touched. The class only declares and initializes these lists and
 * has no methods of its own.
 */
#region import

using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using WelreLio;

#endregion


using static WelreLio.ModuleJSON;
namespace WelreLio.DiskConversion
{
    public static class DiskConvert
    {
        #region Handlers
        /// <summary>
        /// Each field is static and not readonly, so every caller sees the same list, and assigning
        /// a new HookList replaces it for all of them.
        /// </summary>
        public static Hooks.HookList<DiskHandlers.
            SourceHandler> SourceHandlers = new Hooks.HookList<DiskHandlers.
            SourceHandler>();

        public static Hooks.HookList<DiskHandlers.
            TryGetHandler> TryGetHandlers = new Hooks.HookList<DiskHandlers.
            TryGetHandler>();

        public static Hooks.HookList<DiskHandlers.
            ListHandler> ListHandlers = new Hooks.HookList<DiskHandlers.
            ListHandler>();

        public static Hooks.HookList<DiskHandlers.
            ConvertHandler> ConvertHandlers = new Hooks.HookList<DiskHandlers.
            ConvertHandler>();

        public static Hooks.HookList<DiskHandlers.
            SaveHandler> SaveHandlers = new Hooks.HookList<DiskHandlers.
            SaveHandler>();
        public static Hooks.HookList<DiskHandlers.
            MergeHandler> MergeHandlers = new Hooks.HookList<DiskHandlers.
            MergeHandler>();
        #endregion
    }
}
