/*
 * Draws a tree of TreeItem rows on an Xwt canvas and toggles a row when a mouse press and release
 * land on the same item. Items hang under a hidden root whose row height and indent are zero, so
 * top-level items start at the canvas top with no extra indent. Tree changes call
 * InvalidateLayout, which only sets a flag and queues a redraw. The next OnDraw then applies the
 * new total height as the requested and minimum height and raises HeightChanged.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;

namespace WelreLio
{
    /// <summary>
    /// Canvas that draws a collapsible tree of items and toggles them on click
    /// </summary>
    public class TreeCanvas : Canvas
    {
        #region Private Members
        private TreeItem _root;
        private bool _needsResize = false;
        private TreeItem _pressedItem;
        #endregion

        #region Events
        /// <summary>
        /// Raised from OnDraw with the new total tree height, after HeightRequest has been updated.
        /// </summary>
        public event EventHandler<double> HeightChanged;
        #endregion

        /// <summary>
        /// Expander icons for items with children, picked by each item's IsExpanded and centred by
        /// TreeItem.Draw in a 20-unit column.
        /// </summary>
        public readonly Image CollapsedIcon = ImageResources.Load(DecodeString("í¨¢\u008C§½\u008A\u0084ß¼eteasS\u0004xU^!('u \u001C\u0004\u0003\u0011ëÿ½ßÙØÎØÙ\u0085¹\u00A0¶\u0097Ê\u008D\u0099\u0093wnv7PII", "TPþ\u0016®:¦j¯*ç\u001C"), true);

        public readonly Image ExpandedIcon = ImageResources.Load(DecodeString("j-)\u0011(\0\u0001\u0001X9áøùíÏ×\u0080üÑ¢\u00AD´«ñ¤\u0098\u0080\u008Fldb6Z^]UU&\u0008\"%1\u0012A\u001C\näæ¡æóÃ", ""), true);
        #region Constructor
        public TreeCanvas()
        {
            // The root's own flag is only set here, since SetExpandedRecursive changes descendants
            // only, so its children stay laid out.
            _root = new RootItem(this) { IsExpanded = true };
            ButtonPressed += OnButtonPressed;
            ButtonReleased += OnButtonReleased;
        }
        #endregion

        private void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            // The press only records the item under the pointer, and any toggle waits for the
            // release.
            _pressedItem = ItemAt(e.Position.Y);
        }

        private static string DecodeString(string text, string key) { char seed = (char)(key[0] + (int)key[1] + (int)key[2] + (int)key[3]); char[] chars =  text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars); }

        private void OnButtonReleased(object sender, ButtonEventArgs e)
        {
            // A press on empty space stores null, which is why the null check is needed.
            if (_pressedItem == ItemAt(e.Position.Y) && _pressedItem != null)
            {
                _pressedItem.Toggle();
            }
        }

        private TreeItem ItemAt(double position)
        {
            // The root's zero-height row can never be hit itself, so only real items or null come
            // back.
            return _root.HitTest(position, 0d);
        }
        #region Overrides
        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            if (_needsResize)
            {
                double height = _root.TotalHeight;
                HeightRequest = MinHeight = height;
                _needsResize = false;
                HeightChanged?.Invoke(this, height);
            }
            _root.Draw(context, dirtyRect, 0d, 0d, Bounds.Width, 0d, 0);
            // Paints the area below the last row with the background colour when the dirty area is
            // taller than the tree.
            if (HeightRequest < dirtyRect.Height)
            {
                context.Rectangle(new Rectangle(dirtyRect.X, HeightRequest, dirtyRect.Width, dirtyRect.Height - HeightRequest));
                context.SetColor(WelreLio.Desktop.Colors.BackgroundColor);
                context.Fill();
            }
        }
        #endregion

        #region Private Classes
        private class RootItem : TreeItem
        {
            public RootItem(TreeCanvas owner) : base(owner, 0, 0)
            {
            }
            public override void DrawContent(Context context, Rectangle bounds, bool isEvenRow)
            {
            }
        }
        #endregion

        #region Public Methods
        public void InvalidateLayout()
        {
            _needsResize = true;
            QueueDraw();
        }

        public void AddItem(TreeItem item)
        {
            _root.AddChild(item);
            InvalidateLayout();
        }

        public void ClearItems()
        {
            _root.ClearChildren();
        }

        public void ExpandAll()
        {
            // Only descendants that have children change, so a separate InvalidateLayout is needed
            // for the new height.
            _root.SetExpandedRecursive(true);
            InvalidateLayout();
            QueueDraw();
        }

        public void CollapseAll()
        {
            _root.SetExpandedRecursive(false);
            InvalidateLayout();
            QueueDraw();
        }

        #endregion
    }
}
