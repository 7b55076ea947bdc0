// Gap: DiskConvert keeps one shared hook list per disk handler kind, naming the lists and the handler kinds through
// `using static WelreLio.ModuleJSON` (Hooks.HookList, DiskHandlers.*); no file declares them, and no caller names a member.
namespace WelreLio
{
    public static class ModuleJSON
    {
        public static class Hooks
        {
            public class HookList<T>
            {
            }
        }

        public static class DiskHandlers
        {
            public class SourceHandler { }
            public class TryGetHandler { }
            public class ListHandler { }
            public class ConvertHandler { }
            public class SaveHandler { }
            public class MergeHandler { }
        }
    }
}
