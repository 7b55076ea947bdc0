/*
 * Shows a popup grid of up to 10 by 8 cells in which pointer movement picks a table size counted
 * from the top-left corner, and a button release inserts a table of that size into the target.
 * Each mouse move turns the pointer position into column and row counts through
 * GridCanvas.SetSize, which clamps them and redraws with the covered cells highlighted, while a
 * label under the grid shows the size. Leaving the grid resets the size to zero and restores the
 * default text. Commit reads the grid's last size and closes the popup.
 */
using System.Linq;
using WelreLio.Common;

namespace WelreLio.Dialogs
{
    internal class TableSizePicker : PopupWindow
    {
        TableInsertTarget _target;
        GridCanvas _grid;

        internal TableSizePicker(
                Xwt.Widget owner,
                TableInsertTarget target
        ) : base(owner)
        {
            _target = target;
            BuildContent();
        }

        void BuildContent()
        {
            Width = 199;
            Height = 176;

            _grid = new GridCanvas();

            _grid.WidthRequest = Width;
            _grid.HeightRequest = Height;
            Content = _grid;

            const int text_size = 12;
            var defaultText = Unscramble("\u0081\u0098çæý", "ùh\u0095¹§");
            var sizeLabel = new ThemedLabel(
                    defaultText)
                            {
                                TextColor = ThemeColors.SecondaryText,
                                TextAlignment = Xwt.Alignment.Center,
                                WidthRequest = Width
                            };

            sizeLabel.Font = sizeLabel.Font.WithSize(text_size);

            // Placed at y 157, just under the bottom row, whose cells end at 7 * 19 + 6 + 16 =
            // 155.
            _grid.AddChild(sizeLabel,
                0, 157);

            _grid.MouseMoved += (sender, e) =>
            {
                var coords = e.Position;
                // Equals GridCanvas.CellInset (16 * 2 / 5 = 6), so the count goes up as soon as
                // the pointer reaches a cell's left or top edge.
                const int offset = 6;

                // Adding Pitch makes the count one-based. With Pitch 19, X = 25 (left edge of the
                // second column) gives (25 + 19 - 6) / 19 = 2, while X = 24 gives 37 / 19 = 1. The
                // cast truncates the double sum before the integer division, and SetSize clamps
                // the result to 0–10 columns and 0–8 rows.
                _grid.SetSize(
                        (int)(coords.X + _grid.Pitch - offset) / _grid.Pitch,
                        (int)(coords.Y + _grid.Pitch - offset) / _grid.Pitch);

                sizeLabel.Text = string.Concat(
                        $"{_grid.Columns}",
                        Unscramble("n\r|", "R\u00A04'üRÁ=.@Ò§8D"),
                        $"{_grid.Rows}");
            };

            _grid.MouseExited += (sender, e) =>
            {
                _grid.SetSize(0, 0);
                sizeLabel.Text = defaultText;
            };

            _grid.ButtonReleased += (sender, e) =>
            {
                Commit();
            };
        }

        /// <summary>
        /// Uses the Columns and Rows left by the last MouseMoved or MouseExited, which can be zero,
        /// then closes the popup.
        /// </summary>
        void Commit()
        {
            _target.InsertTable(
                _grid.Columns,
                _grid.Rows);

            Close();
        }

        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        internal class GridCanvas : Xwt.Canvas
        {
            /// <summary>
            /// With CellSize 16, integer division gives CellSpacing 3, CellInset 6 and CornerRadius
            /// 1.
            /// </summary>
            internal const int CellSize = 16;
            internal const int CellSpacing = CellSize / 5;
            internal const int CellInset = CellSize * 2 / 5;
            internal const int CornerRadius = CellSize / 16;
            internal const int MaxGridSize = 15;
            internal const int MinGridSize = 2;
            internal const int ColumnCount = 10;
            internal const int RowCount = 8;

            Xwt.Drawing.Color _highlightColor = ThemeColors.Accent;
            Xwt.Drawing.Color _cellColor = ThemeColors.CellBackground;
            Xwt.Drawing.Color _borderColor = ThemeColors.CellBorder;

            internal int Columns { get; private set; }
            internal int Rows { get; private set; }
            /// <summary>
            /// Cell size plus a gap of 3, so cell index n starts at n * 19 + 6 on each axis.
            /// </summary>
            internal int Pitch => CellSize + 3;

            protected override void OnDraw(
                Xwt.Drawing.Context context,
                Xwt.Rectangle dirtyRect)
            {
                for (var y = 0; y < RowCount; y++)
                {
                    for (var x = 0; x < ColumnCount; x++)
                    {
                        // Cells light up from the top-left, so column x is lit when x < Columns
                        // and row y when y < Rows.
                        var is_highlighted = x < Columns &&
                                             y < Rows;

                        context.SetColor(
                                is_highlighted ? _highlightColor : _cellColor);

                        context.RoundRectangle(
                                x * Pitch + CellInset,
                                y * Pitch + CellInset,
                                CellSize,
                                CellSize,
                                CornerRadius);

                        // FillPreserve keeps the rounded-rectangle path, so Stroke draws the
                        // border around the same shape that was just filled.
                        context.FillPreserve();
                        context.SetColor(_borderColor);
                        context.Stroke();
                    }
                }
            }

            internal void SetSize(int columns, int rows)
            {
                // Clamping also turns negative counts from points left of or above the grid into
                // 0; QueueDraw schedules OnDraw to repaint the highlight.
                Columns = Clamp(columns, 0, ColumnCount);
                Rows = Clamp(rows, 0, RowCount);
                QueueDraw();
            }

            public static int Clamp(int value, int min, int max)
            {
                if (value < min) return min;
                if (value > max) return max;
                return value;
            }
        }
    }
}
