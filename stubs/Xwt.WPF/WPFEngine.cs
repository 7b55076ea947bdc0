// Stand-in for Xwt's WPF backend (Xwt.WPFBackend, not served by any registry): the engine that Xwt loads for
// ToolkitType.Wpf, and the backend objects of windows and menus, each holding the WPF element it stands for.
using System.Windows.Controls;
using Xwt.Backends;

namespace Xwt.WPFBackend
{
    public class WPFEngine : ToolkitEngineBackend
    {
        public override object CreateBackend(object frontend)
        {
            switch (frontend)
            {
                case Xwt.Window _:
                    return new WindowBackend();
                case WindowFrame _:
                    return new WindowFrameBackend();
                case Xwt.MenuItem item:
                    return new MenuItemBackend(item);
                case Xwt.Menu menu:
                    return new MenuBackend(menu);
            }
            return null;
        }

        public override object GetNativeWindow(WindowFrame window) => Toolkit.GetBackend(window);
    }

    public class WindowFrameBackend : IWindowFrameBackend
    {
        System.Windows.Window window;

        public System.Windows.Window Window
        {
            get => window ?? (window = new System.Windows.Window());
            set => window = value;
        }
    }

    public class WindowBackend : WindowFrameBackend, IWindowBackend
    {
        /// <summary>The WPF menu bar of the window.</summary>
        public System.Windows.Controls.Menu mainMenu;
    }

    public class MenuBackend
    {
        public MenuBackend(Xwt.Menu frontend)
        {
            if (frontend.ParentItem != null)
                ParentItem = Toolkit.GetBackend(frontend.ParentItem) as MenuItemBackend;
        }

        /// <summary>The window whose menu bar this menu is, if any.</summary>
        public WindowBackend ParentWindow { get; set; }

        /// <summary>The WPF context menu shown when this menu pops up on its own.</summary>
        public ContextMenu ContextMenu { get; set; }

        /// <summary>The item this menu is the sub-menu of, if any.</summary>
        public MenuItemBackend ParentItem { get; }
    }

    public class MenuItemBackend
    {
        object item;
        readonly Xwt.MenuItem frontend;

        public MenuItemBackend(Xwt.MenuItem frontend)
        {
            this.frontend = frontend;
        }

        /// <summary>The WPF element of the item (a MenuItem headed by the item's label).</summary>
        public object Item => item ?? (item = new System.Windows.Controls.MenuItem { Header = frontend.Label });
    }

    public class TextEntryBackend
    {
        /// <summary>Set by the application to keep WPF's own undo command out of text entries.</summary>
        public static bool SUPPRESS_NATIVE_UNDO_COMMAND;
    }
}
