// Gap: the notice with an Undo button that View.Mindmap and View.Outline (MindmapViewCommand.cs, OutlineViewCommand.cs of
// this folder, and the listed-out copies ExpandAllCommand.cs, ExpandedViewCommand.cs) show over the brain view after
// changing the view mode, declared nowhere: UndoNotice.ShowWithUndo(view, text, seconds, undo).
// The readable twins (Desktop/Commands/ExpandAllCommand.cs, ExpandedViewCommand.cs) call it
// Notifications.ShowWithUndo(DesktopApp.MainWindow.NotificationArea, text, 15, delegate { back to the normal view }).
// Written from those callers: the text and an Undo button stand in a borderless window of its own for the given seconds
// (the view is where the twins place it; no notification area of a view is built, so it is not read); Undo closes it and
// runs the handed action once; the time running out closes it without. The button's text, "Undo", is chosen here:
// no readable file of the tree gives it.
using System;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static class UndoNotice
    {
        /// <summary>ShowWithUndo: the notice over the view, for the given seconds.</summary>
        public static void ShowWithUndo(WelreLio.BrainView view, string text, int seconds, Action undo)
        {
            var undoButton = new Xwt.Button("Undo");
            var content = new Xwt.HBox();
            content.PackStart(new Xwt.Label(text), true);
            content.PackStart(undoButton);
            var notice = new Xwt.Window { Decorated = false, ShowInTaskbar = false, Resizable = false, Content = content };
            bool isOpen = true;
            void Close()
            {
                if (!isOpen)
                    return;
                isOpen = false;
                notice.Close();
                notice.Dispose();
            }
            undoButton.Clicked += delegate
            {
                if (!isOpen)
                    return;
                Close();
                undo();
            };
            Xwt.Application.TimeoutInvoke(seconds * 1000, () =>
            {
                Close();
                return false;
            });
            notice.Show();
        }
    }
}
