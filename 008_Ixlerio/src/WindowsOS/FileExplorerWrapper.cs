/*
 * Sets up an explorer-mode wrapper: it switches the shared WrapperSettings mode, initializes the
 * view and applies default margins, which are kept in fields and pushed to Content; each resize
 * shows Content and scrolls it back to the top.
 */
namespace Ixlerio.WindowsOS
{
    public class FileExplorerWrapper : WrapperBase
    {
        private int marginLeft;
        private int marginTop;
        private int marginRight;
        private int marginBottom;
        public FileExplorerWrapper(IIxlerioWrapperView view) : base(view)
        {
            WrapperSettings.ActiveMode = WrapperSettings.ExplorerMode;
            view.Initialize();
            SetMargins(5, 15, 0, 0);
        }
        public override void OnResize(int width, int height)
        {
            base.OnResize(width, height);
            Content.Visible = true;
            Content.ScrollTo(0);
        }
        public override void SetMargins(int left, int top, int right, int bottom)
        {
            marginLeft = left;
            marginTop = top;
            marginRight = right;
            marginBottom = bottom;
            ApplyMargins();
        }
        private void ApplyMargins()
        {
            // If Content is null, only the stored margins change, but the layout is still
            // recomputed.
            Content?.SetMargins(marginLeft, marginTop, marginRight, marginBottom);
            Relayout();
        }
    }
}
