// Gaps of this folder, declared nowhere in the tree:
// - the toolbar buttons (ToolbarButton.cs and its Back, Penetrate and SearchMenu buttons) belong to a MainTabWindow: they
//   draw by its DeviceOrientation (_DeviceOrientation.PORTRAIT or not) and, when released, unmark it and then go back,
//   highlight it, or switch it between its edit and done views. They fill their highlight with _ToolbarColorScheme's
//   colours (no value for them stands in the tree: they stay unset until the scheme is given them) and load their
//   images through ImageStore.GetImage(name, adaptToTheme), the getter that stands as DistribHelpers.GetImage.
using System.Collections.Generic;
using Xwt.Drawing;

namespace WelreLio.Toolbar
{
    public enum _DeviceOrientation
    {
        PORTRAIT,
    }

    public static class _ToolbarColorScheme
    {
        public static Color HilightFillColor { get; set; }

        public static Color HilightStrokeColor { get; set; }
    }

    internal static class ImageStore
    {
        public static Image GetImage(string name, bool adaptToTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(name, adaptToTheme);
    }

    /// <summary>The tab window the toolbar buttons act on: its orientation, its mark, its views and their history.</summary>
    public class MainTabWindow
    {
        public enum View
        {
            Edit,
            Done,
        }

        private readonly Stack<View> _history = new Stack<View>();

        public _DeviceOrientation DeviceOrientation { get; set; }

        public bool IsMarked { get; private set; }

        public View CurrentView { get; private set; } = View.Edit;

        public void Highlight() => IsMarked = true;

        public void Unmark() => IsMarked = false;

        public void ShowEditView() => Show(View.Edit);

        public void ShowDoneView() => Show(View.Done);

        /// <summary>Returns to the view shown before the current one; does nothing when there is none.</summary>
        public void GoBack()
        {
            if (_history.Count > 0)
            {
                CurrentView = _history.Pop();
            }
        }

        private void Show(View view)
        {
            if (view == CurrentView)
            {
                return;
            }
            _history.Push(CurrentView);
            CurrentView = view;
        }
    }
}
