/*
 * Shows a scrolling list of rows that are each 22 pixels high, built from item objects. Row
 * widgets are created only for a window of about three screens around the scroll position, and
 * they are cached per item. Items are loaded with _xxx__x_x______x__x__xx_ or inserted with
 * ___xx_xx____xxx_xxx__x, and both then call LayoutRows. The scroll handler set up in the
 * constructor calls UpdateVisibleRows, which calls LayoutRows again when the top row moves. GetRow
 * builds a header, section or entry row according to the item's kind, colours it and wires its
 * click handler. Two protected builders turn search results or change records into items; the
 * change builder fetches the referenced sources through brain and merges consecutive changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using System.IO;
using WelreLio._____x__x__x__xxx_______;
using __xxxx___x_xx___x_xx_xx_ = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// Scroll state is kept in row units. Every row is 22 pixels high, so pixel offsets are divided
    /// by 22 to get row indexes, and row indexes are multiplied by 22 to place rows.
    /// </summary>
    public class _x_xxxxxxxxxxx___x_x__x_ : _xxxxxxx__xx_xxx_x_x_x_
    {
        /// <summary>
        /// Items currently shown, in display order. The array is replaced on load and rebuilt on
        /// insert, and its Length is copied into the count field right after each change.
        /// </summary>
        protected __xxx__xxx___xx_xx___[] ___x_x__xxxx__x______xx_;
        /// <summary>
        /// Top row for which the scroll handler last ran UpdateVisibleRows. It is compared with the
        /// newly computed top row, so scrolling within the same row does no work.
        /// </summary>
        protected int __x_x__x_xxx___xx_xxxx_x = 0;
        /// <summary>
        /// Top row derived from the scroll offset. It is reset to 0 on load and used as the layout
        /// anchor when items are inserted.
        /// </summary>
        protected int _____x______xx___xx__x = 0;
        /// <summary>
        /// Item count, exposed through the overridden property. The scroll handler compares it with
        /// the page size to decide whether a relayout can be needed.
        /// </summary>
        protected int _x_xx_x_xx___x_x_xx___x = 0;
        /// <summary>
        /// First row that UpdateVisibleRows passed to LayoutRows. Load sets it to -1; since the
        /// clamped value is never negative, the next update always lays out.
        /// </summary>
        protected int _x__xx_xxxx__x__xx_xx___ = 0;
        /// <summary>
        /// Number of rows that fit in one screen height. LayoutRows also uses it as the margin kept
        /// above and below the first row.
        /// </summary>
        protected int _xx__x_xxx__x__x_xx_x_ = 0;

        /// <summary>
        /// Upper bound on how many consecutive changes the change builder merges into one item
        /// before it starts another.
        /// </summary>
        const int MaxGroupedChanges = 10;


        public override int _xxx_x__x_____xx_x_xx_x => _x_xx_x_xx___x_x_xx___x;

        /// <summary>
        /// Row widgets keyed by item, so a row that leaves and re-enters the layout window is moved
        /// rather than rebuilt. Keys use the item type's equality, and the cache is cleared only by
        /// a full load.
        /// </summary>
        private Dictionary<__xxx__xxx___xx_xx___, ____xxx_xx_____xxx_xxx_x> rowCache = new Dictionary<__xxx__xxx___xx_xx___, ____xxx_xx_____xxx_xxx_x>();

        public _x_xxxxxxxxxxx___x_x__x_(Widget parent, Rectangle area, WindowFrame frame, _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, Widget anchor, bool flag = true)
			: base (parent, area, frame, brain, anchor, false, null, flag, true, false)
		{
			// Picks either the screen's visible height or a stored height, depending on a base
			// flag. The page size is derived from whichever is picked.
			var desktopBounds = (_x_x_xxx____x__xxxx___x_) ? frame.Screen.VisibleBounds.Height : _x_xx_xx____xxxxxx_x_x_;
			// Example: a height of 880 gives 880 / 22 = 40 rows per page. A later scroll top of
			// 450 gives top row 20 through integer division.
			_xx__x_xxx__x__x_xx_x_ = (int)(desktopBounds / 22);
			____xxx____x__x_xx_xxx_x.VisibleRectChanged += (sender, e) =>
			{
				var bounds = ____xxx____x__x_xx_xxx_x.VisibleRect;


				// Skipped while the view has no height, or when every item fits in one page,
				// because LayoutRows(0) already placed all rows in that case.
				if (bounds.Height > 0 && _x_xx_x_xx___x_x_xx___x > _xx__x_xxx__x__x_xx_x_)
				{
					_____x______xx___xx__x = (int)bounds.Top/22;
					if (__x_x__x_xxx___xx_xxxx_x != _____x______xx___xx__x)
					{
						// Only a change of whole rows triggers work. The new top row is recorded
						// after the update.
						UpdateVisibleRows();
						__x_x__x_xxx___xx_xxxx_x = _____x______xx___xx__x;
					}
				}
			};
		}
        /// <summary>
        /// Grows the area by delta and moves the window down by the same amount, but only while the
        /// area's top is not below the window's Y. If the window ends up somewhere other than
        /// requested, it is set again past the request by the same gap. Example: requesting Y 100
        /// and getting 90 leads to a request for Y 110.
        /// </summary>
        public void _xx_xxxx_x_xxxx_xx__x_xx(double delta)
        {
			if (_xxxx__x__x_xxx__xx_____.Top > Location.Y)
				return;
			
            _xxxx__x__x_xxx__xx_____.Height += delta;
			var newLocation = Location;
			newLocation.Y += delta;
			Location = newLocation;
			var updatedLocation = Location;
			if (updatedLocation != newLocation)
				Location = new Point(updatedLocation.X + 2 * (newLocation.X - updatedLocation.X), updatedLocation.Y + 2 * (newLocation.Y - updatedLocation.Y));
        }
        /// <summary>
        /// Replaces the whole list. It returns true only when the list was not shown yet and this
        /// call showed it. Counts and caches are reset before LayoutRows(0), so every row is
        /// rebuilt for the new items, and the view is scrolled to the top after layout.
        /// </summary>
        public bool _xxx__x_x______x__x__xx_(List<__xxx__xxx___xx_xx___> items)
        {
            ___x_x__xxxx__x______xx_ = items.ToArray();
            _x_xx_x_xx___x_x_xx___x = ___x_x__xxxx__x______xx_.Length;
			_____x______xx___xx__x = 0;
			// -1 makes the next UpdateVisibleRows call lay out rows even when it clamps to 0.
			_x__xx_xxxx__x__xx_xx___ = -1;
			TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(_xx___xx_xx_xx__x_x____);
            _xx__x_xxx_xxxx__x_xx___.Clear();
            // Cached rows belong to the old items, so they are dropped. GetRow builds new ones
            // during LayoutRows.
            rowCache.Clear();
			// An empty list is still stored, but the control is hidden.
			___x__xx_x__xx_x_x_xx__x.Visible = items.Count > 0;
			LayoutRows(0);

            ____xxx____x__x_xx_xxx_x.ScrollToPoint(new Point(0.0, 0.0));

            _x_____x__x_xx___x_x___x();

			var changed = false;
			if (!shown)
			{
				__x_xxxx_xx_xx_x__x__x__();
				changed = true;
			}
			return changed;
        }
        /// <summary>
        /// Inserts items at index, or appends them when index is -1, then relays out around the
        /// current top row. Any other index outside 0..count makes InsertRange throw. Existing rows
        /// stay cached, so items that shift down are only moved by LayoutRows. Empty input returns
        /// before anything changes, including visibility.
        /// </summary>
        public void ___xx_xx____xxx_xxx__x(List<__xxx__xxx___xx_xx___> items, int index)
        {
            if (items.Count == 0)
                return;

            ___x__xx_x__xx_x_x_xx__x.Visible = true;

            var nLst = new List<__xxx__xxx___xx_xx___>();
            nLst.AddRange(___x_x__xxxx__x______xx_);
            if (index == -1)
                nLst.AddRange(items);
            else
                nLst.InsertRange(index, items);

            // The array and the count are updated together because LayoutRows reads both.
            ___x_x__xxxx__x______xx_ = nLst.ToArray();
            _x_xx_x_xx___x_x_xx___x = ___x_x__xxxx__x______xx_.Length;

            LayoutRows(_____x______xx___xx__x);
			
			if (!shown)
			{
				__x_xxxx_xx_xx_x__x__x__();
			}

            _x_____x__x_xx___x_x___x();
        }
        /// <summary>
        /// XORs each character with a mask. The mask starts at the sum of the key's first four
        /// characters (wrapping as a char) plus 7 per position, taken modulo 255. The key must have
        /// at least four characters. Example: key characters summing to 300 give mask 45 at index 0
        /// and 52 at index 1. Applying it twice with the same key returns the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            var amount = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so only the mask is reduced modulo 255 before the XOR.
                chars[i] = (char)(chars[i] ^ (amount + i * 7) % 255);
            }
            return new string(chars);

        }
        /// <summary>
        /// Sizes the container for the whole list but places widgets only for indexes from one page
        /// above firstRow to two pages past it, clipped to the list. Example: with 40 rows per
        /// page, firstRow 100 and 500 items, rows 60 through 179 are placed at y = index × 22. Rows
        /// outside the window stay in the container and the cache; only the index map is rebuilt.
        /// </summary>
        void LayoutRows(int firstRow)
        {
            // The full height is reserved so the scroll range covers the whole list, even though
            // most rows have no widget.
            _xx___xx_xx_xx__x_x____.MinHeight = _xx___xx_xx_xx__x_x____.HeightRequest = _x_xx_x_xx___x_x_xx___x * 22;
            var w = _xx_xxx_xxx___xx_x__xxx();
            _xx__x_xxx_xxxx__x_xx___.Clear();
            

            for (var i = Math.Max(firstRow - _xx__x_xxx__x__x_xx_x_, 0); i < Math.Min(firstRow + _xx__x_xxx__x__x_xx_x_ * 2, ___x_x__xxxx__x______xx_.Length); i++)
            {
                var item = ___x_x__xxxx__x______xx_[i];
                var row = GetRow(item, out var created);
                // A new row must be added as a child. A cached row already is one, so only its
                // bounds move; this keeps positions right after an insert shifts indexes.
                if (created)
                {
                    _xx___xx_xx_xx__x_x____.AddChild(row, new Rectangle(0, i * 22, w, 22));
                }
                else
                {
                    _xx___xx_xx_xx__x_x____.SetChildBounds(row, new Rectangle(0, i * 22, w, 22));
                }

                _xx__x_xxx_xxxx__x_xx___.Add(i, row);
                // The row's index is refreshed on every layout, so cached rows get their current
                // position too.
                row.__x_x_xx___x__x__xxxxx_x = i;
            }
        }
        /// <summary>
        /// Returns the cached row for item, or builds one by kind: a header, a section, or an entry
        /// row holding a newly built entity or an archive. created tells LayoutRows whether to add
        /// the widget or move it. Every new row gets the click handler, the subclass hook, a height
        /// of 22 and an init call, and is cached before it is returned.
        /// </summary>
        ____xxx_xx_____xxx_xxx_x GetRow(__xxx__xxx___xx_xx___ item, out bool created)
		{
			if (rowCache.ContainsKey(item))
            {
                created = false;
                return rowCache[item];
            }

            created = true;

            ____xxx_xx_____xxx_xxx_x row = null;

            if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx._xxxxx_x_____x____x_x_x)
            {
                var header = new ____xxx___x_x_xxxx___x__(item.__xx_xx_x_x_x_xx__xxx__);
                // Header rows use fixed GuiColors, and both extra colours are set equal to the
                // background.
                header._x____xxxx_xx______x_x_ = GuiColors.__xx_xx____xx_xx_xxx___x;
                header.BackgroundColor = GuiColors.______xx_x__xx__xxxx_x_x;
                header._x_xxx__x_x_x_x_x_xxx_x_ = header._xxxx_xx_xxx__xxx_xx___ = header.BackgroundColor;
                row = header;
            }
            else if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx.__x__xx__xx_xxxx_x_x__)
            {
                // Section rows take this list's own colour fields instead of GuiColors.
                var section = new _____x__xx__xx_x_____x_x(item.__xx_xx_x_x_x_xx__xxx__, item.__x__xx__x_xx______x__x_);
				section.BackgroundColor = ____x_xxxx__x______xx;
                section._x____xxxx_xx______x_x_ = _x__xxx_x__xx___x_x____;

                section._xxxx_xx_xxx__xxx_xx___ = _xx____x_xx_x_______x_x_;
                section._x_xxx__x_x_x_x_x_xxx_x_ = __xxxxxxxx_xx_xxxx___xx;

                row = section;
            }
            else
            {
                __xxxx___x_xx___x_xx_xx_.ISearchableEntity entity = null;
                _____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__ archive = null;
                int mode = 0;

                // Each entry kind builds a small entity that carries only the fields copied from
                // item. The archive kind and the other mode-1 kind get no entity, and only the
                // archive kind resolves an object through MainMenu.Get. Any other kind ends in an
                // exception.
                if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx.__x__xx_xxxxx_x_x___x_x_)
                {
                    var thought = new __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__();
                    ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id = item._xxx_x_x_xx_xxxx_x__x__;
                    thought.Name = item._xxx__x___xxx____xxx__x;
                    thought.Kind = item._x__xxx_____xxxxx____xxx;
                    entity = thought;
                }
                else if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx.___xxxx__________xxx_x_)
                {
                    var link = new __xxxx___x_xx___x_xx_xx_.ThoughtLink();
                    ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)link).Id = item._xxx_x_x_xx_xxxx_x__x__;
                    link.Name = item._xxx__x___xxx____xxx__x;
                    entity = link;
                }
                else if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx._xx_xx_x_x_x___xx___xx_)
                {
                    var note = new __xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x();
                    ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)note).Id = item._xxx_x_x_xx_xxxx_x__x__;
                    note.Summary = item.__xx_xx_x_x_x_xx__xxx__;
                    entity = note;
                }
                else if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx._x___x____xxx_x_x______x)
                {
                    archive = MainMenu.Get(item._xx___x_____x_x___xxx__);
                    mode = 1;
                }
                else if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx._xx___xxx___x_xxxxxxxx_x)
                {
                    mode = 1;
                }
                else
                {
                    throw new Exception(Decode("", "") + string.Format("{0}", item._x__xxxx_x__xxxxx_xx__));
                }

                // Compares two item fields with the same enum values that the builders in this
                // class pass to every item they create.
                var isPrimary = item._x___xx_x____x_xx_x__xxx == ___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x && item.__x__xx__x_xx______x__x_ == ___x___x_x__x_xx___xx_x._xxx_____x____xxxxx_x_x;

                var entryRow = new _xxx__xx_xx_x__xxxxxx_(item._x___xx_x____x_xx_x__xxx, isPrimary, item.__x__xx__x_xx______x__x_, entity, ___xx_x_x___xxxx_xx_x_x, mode, archive, item.____x__xx_x_______xx___)
                {
                    _x____xxxx_xx______x_x_ = _x__xxx_x__xx___x_x____,
                    ____xxx__xxx_xxxxxx____ = ____x__xxx__x_xx_xxxxxx,
					_xxx_xxx__x_xx_xx__x_xx = item.______x__xx_xxx_x_x__xx_,
                    _x__xx__x__xxx_xxxxx___ = item._______x__x_____x__x__x_
                };
                row = entryRow;

                // Items flagged by the builders for forgotten or deleted sources get half-opaque
                // text. Xwt's Color is a struct, so the changed copy has to be written back.
                if (item._xx__x_xxx_x__x___x___)
                {
                    var color = entryRow._x____xxxx_xx______x_x_;
                    color.Alpha = 0.5;
                    entryRow._x____xxxx_xx______x_x_ = color;
                }

                var iconSize = 12;

                // Icons load only for files that exist. The first loader is wrapped so that a
                // failure is logged with the item's id, name and path, and the row is left without
                // an icon.
                if (File.Exists(item.__x_xx__x_xxx_x__x__xx))
                {
                    if (_xx_x_x______x____xx__._x__xx_xxxxx__xxx_xxxx(item.__x_xx__x_xxx_x__x__xx))
                    {
                        try
                        {
                            entryRow._xxxxx_xxxx_x_x__x_x___x = _x_xx__xx__x_xxx___x_xx_.Images.___xx__xx_x_xx_x(item.__x_xx__x_xxx_x__x__xx, 200000).WithBoxSize(iconSize);
                        }
                        catch (Exception ex)
                        {
                            logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u0096¢\u0082\u008D\u009F\u0082\u0094jb3mIACS\u001D09+0\u000E\0N\u0001\u0013£æþùû\u0086ÞÑÚ°ª¸÷¬\u0080\u009F\u0086\u0096v)d\u007FqPK[Na!,93JK&\u0011ïòéýè\u0083ãõ\u0098\u0082æ¶ä¦ÎÉ¤\u009F\u0091sj|o\u0002gQZ[eqsx\u001AY\u0012TQ¤ÂñöÎ\u0087þÔÈ«êìøý\u009Dß\u0089Ù9\0j+b", "Õ\u0010\u0088e9ø"), item._xxx_x_x_xx_xxxx_x__x__, item._xxx__x___xxx____xxx__x, item.__x_xx__x_xxx_x__x__xx, ex), 219);
                        }
                    }
                    else
                    {
                        entryRow._xxxxx_xxxx_x_x__x_x___x = _x_xx__xx__x_xxx___x_xx_.Images._x___xx___x__x__xxxxxxx(item.__x_xx__x_xxx_x__x__xx, iconSize);
                    }
                }
                if (item._x__xxxxxx_xxxxx_x_x__x)
                {
                    entryRow.__xxxx_x_____x_x_______ = true;
                }

                entryRow._xxx_xx_xx____x___x____x = item._xxx__x___xxx____xxx__x;

                // Archive rows use fixed colours and a tooltip built from the archive. Their text
                // colour depends on the archive check made with a mouse-origin argument.
                if (archive != null)
                {
                    var isPrj = !archive._xxx____xxx__x_xxx_xxxx_(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));

                    entryRow.BackgroundColor = GuiColors.___x_xxxx__x_xx____xx__;
                    entryRow.___xx__x_x_xxxx______xxx = GuiColors.___x_xxxx__x_xx____xx__;
                    entryRow._xxxx_xx_xxx__xxx_xx___ = GuiColors.__xx_xx____xx_xx_xxx___x;
					entryRow._x_xxx__x_x_x_x_x_xxx_x_ = GuiColors.____xxx_x___x__x_x__xx;
					entryRow._x____xxxx_xx______x_x_ = isPrj ? GuiColors.____xxx_x___x__x_x__xx : GuiColors.TextColor;

                    entryRow.TooltipText = __xxxx___x_xx_______._x__xxx_x__xxxxxx_xx_xxx(archive);
                }
                else if (item._x__xxxx_x__xxxxx_xx__ == _xx_x_xx_xx_x__x___xxxx._xx___xxx___x_xxxxxxxx_x)
                {
                    entryRow.BackgroundColor = GuiColors.___x_xxxx__x_xx____xx__;
                    entryRow.___xx__x_x_xxxx______xxx = GuiColors.___x_xxxx__x_xx____xx__;
                    entryRow._xxxx_xx_xxx__xxx_xx___ = GuiColors.__xx_xx____xx_xx_xxx___x;
					entryRow._x_xxx__x_x_x_x_x_xxx_x_ = GuiColors.____xxx_x___x__x_x__xx;
					entryRow._x____xxxx_xx______x_x_ = GuiColors.TextColor;
                    entryRow.TooltipText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u00151>\n\u0002\u0013UÒûõñû×ÉÝÙ¤»á", "qTu\u0011\u0011rÚ ") + item.____x__xx_x_______xx___.__x___xx__xx__x__x_xxx__, 0, false);
                }
                else
                {
                    // Ordinary entries start from this list's colour fields; any colour that item
                    // carries then overrides the default.
                    entryRow.BackgroundColor = _xx__x_xx_x_x___x__xx__;
                    entryRow.___xx__x_x_xxxx______xxx = ____x_xxxx__x______xx;
					entryRow._xxxx_xx_xxx__xxx_xx___ = _xx____x_xx_x_______x_x_;
                    entryRow._x_xxx__x_x_x_x_x_xxx_x_ = __xxxxxxxx_xx_xxxx___xx;

                    if (item._xxxx_xxxxxx_x_xx_xx.HasValue)
						entryRow._x____xxxx_xx______x_x_ = item._xxxx_xxxxxx_x_xx_xx.Value;
                    if (item._xxxxxx________xx_x__x__.HasValue)
                        entryRow.___xx__x_x_xxxx______xxx = item._xxxxxx________xx_x__x__.Value;
                    if (item.__x______x_xxxx_x_xx___.HasValue)
                        entryRow.____xxx__xxx_xxxxxx____ = item.__x______x_xxxx_x_xx___.Value;
                    if (item._x_xx______xxxx__xxxx_.HasValue)
                        entryRow._xx_x__x_x__xx______xxx_ = item._x_xx______xxxx__xxxx_.Value;
                }

                // The change list from the change builder is handed to the row.
                entryRow._xx_xx__xx___x_xx_x__x__ = item._______xx_____x_x_x__x_;
            }

            // Clicking a row of the first type makes it the single selected row and clears both
            // flags on the row selected before. Clicking the other type toggles the row's flag. In
            // both cases the click is forwarded afterwards.
            row._____xxxx__x__x_x____x_x = (clicked, index, extra) =>
            {
                if (clicked._x__xxx_x_xx__xxxxx_xx == ___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x)
                {
                    clicked.__xxxx_x_____x_x_______ = true;
                    if (__xxx_x_x__x_____xxx_x_x != null)
                    {
                        __xxx_x_x__x_____xxx_x_x.__xxxx_x_____x_x_______ = false;
                        __xxx_x_x__x_____xxx_x_x._xx_xxx_xx_xxx_x_xxxx__ = false;
                    }
                    __xxx_x_x__x_____xxx_x_x = clicked; 
                }
                else if (clicked._x__xxx_x_xx__xxxxx_xx == ___x_x__xx_x__xxx_x_xx_._x_x____xxx_xxxx_xxxx___)
                { 
                    clicked.__xxxx_x_____x_x_______ = !clicked.__xxxx_x_____x_x_______;
                }
                __xx__x_x_xxx__x__x_x__x(clicked, index, extra);

            };
            // The subclass hook runs before the height is set and the row is initialised.
            ___xxxxxx_x_x_x___xxx_x(row);

            row.HeightRequest = 22;
            row.__x___xx_x_x_xxxxxxxx_xx();

            rowCache[item] = row;
            return row;
        }
        /// <summary>
        /// Empty by default and overridable to adjust each newly built row. It is not called again
        /// for cached rows.
        /// </summary>
        protected virtual void ___xxxxxx_x_x_x___xxx_x(____xxx_xx_____xxx_xxx_x row)
        {

        }
        /// <summary>
        /// Clamps the top row to the range 0 to count − page, then lays out from there unless that
        /// row was already laid out. Example: 100 items, 40 per page and top row 80 give first 60;
        /// with 30 items the bound is −10, so first becomes 0.
        /// </summary>
        void UpdateVisibleRows()
        {
            int first = _____x______xx___xx__x;
            if (first > _x_xx_x_xx___x_x_xx___x - _xx__x_xxx__x__x_xx_x_)
                first = _x_xx_x_xx___x_x_xx___x - _xx__x_xxx__x__x_xx_x_;
            if (first < 0)
                first = 0;

            if (first == _x__xx_xxxx__x__xx_xx___)
                return;

            _x__xx_xxxx__x__xx_xx___ = first;

            LayoutRows(first);
        }
        /// <summary>
        /// Builds one item per search result, in order. Link entities become link items with name,
        /// id and modification date; everything else becomes a thought item. A null entity still
        /// gives an item, carrying only the result's id and name.
        /// </summary>
        protected List<__xxx__xxx___xx_xx___> _xx_x_x____x_x___x__x_x(List<__xxx_xxxxx__xx___x_xxx> results, _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain)
        {
            var items = new List<__xxx__xxx___xx_xx___>();
            foreach (var result in results.ToArray())
            {
                __xxx__xxx___xx_xx___ item;
                if (result._x__x_______xx_xx__xx_x_ != null && result._x__x_______xx_xx__xx_x_.SearchableEntityType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
                {
                    item = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x, _xx_x_xx_xx_x__x___xxxx.___xxxx__________xxx_x_, ___x___x_x__x_xx___xx_x._xxx_____x____xxxxx_x_x, result.____x_xxxx_x______xxxx);
                    item.__xx_xx_x_x_x_xx__xxx__ = result._x__x_______xx_xx__xx_x_.NameForSearch;
                    item._xxx_x_x_xx_xxxx_x__x__ = result._x__x_______xx_xx__xx_x_.Id;
					item.____x_x____x_____xx___x = ((__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(__xxxx___x_xx___x_xx_xx_.ThoughtLink)result._x__x_______xx_xx__xx_x_).ModificationDateTime;
                }
                else
                {
                    item = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x, _xx_x_xx_xx_x__x___xxxx.__x__xx_xxxxx_x_x___x_x_, ___x___x_x__x_xx___xx_x._xxx_____x____xxxxx_x_x, result.____x_xxxx_x______xxxx);

                    // An explicit cast: a null entity gives null and takes the else branch, while
                    // an entity of another type would throw.
                    var thought = (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)result._x__x_______xx_xx__xx_x_;
                    if (thought != null)
                    {
                        item.__xx_xx_x_x_x_xx__xxx__ = thought._xx__xxxxxx__x______xx;
                        item._xxx_x_x_xx_xxxx_x__x__ = ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id;

                        ((__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)brain.__x____x__xxx__xx_x__x_.____x__x____xx__x_x_)._x_xxxx_xxxxxxx_xx_____x(thought);
                        if (thought._________xxx_x____x_x_.HasValue)
                            item._xxxx_xxxxxx_x_xx_xx = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(thought._________xxx_x____x_x_.Value);
                        if (thought.__xxxxxx_xx__x___xx_x__.HasValue)
                            item._xxxxxx________xx_x__x__ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(thought.__xxxxxx_xx__x___xx_x__.Value);
                        item.__x_xx__x_xxx_x__x__xx = thought.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_;
                        // Forgotten thoughts are flagged so GetRow fades their text.
                        if (thought.ForgottenDateTime.HasValue)
                            item._xx__x_xxx_x__x___x___ = true;
						item.____x_x____x_____xx___x = ((__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)thought).ModificationDateTime;
                        item._x__xxx_____xxxxx____xxx = thought.Kind;
                    }
                    else
                    {
						item._xxx_x_x_xx_xxxx_x__x__ = result._x_x_xx_xx___xxx__x____x;
                    }
                }
                // Every item takes this name field from the result, whichever branch built it.
                item._xxx__x___xxx____xxx__x = result.____xxx_xx___x__xx__x_x;
                items.Add(item);
            }
            return items;
        }
        /// <summary>
        /// Adds id to the thought set or the link set according to type. Other types are ignored,
        /// and repeats are kept out.
        /// </summary>
        void CollectId(Guid id, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ type, HashSet<Guid> thoughtIds, HashSet<Guid> linkIds)
        {
            if (type == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought)
            {
                if (!thoughtIds.Contains(id))
                {
                    thoughtIds.Add(id);
                }
            }
            else if (type == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
            {
                if (!linkIds.Contains(id))
                {
                    linkIds.Add(id);
                }
            }
        }
        /// <summary>
        /// Turns change records into items, in input order. First it collects the thought and link
        /// ids involved, fetches them in two calls and indexes them by id; if either fetch fails,
        /// that is logged and an empty list is returned. It then walks the changes again, merging
        /// runs into one item and dropping changes whose source cannot be shown.
        /// </summary>
        protected List<__xxx__xxx___xx_xx___> _xx__x_xxxxx__xxx_xxx___(List<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____> changes, _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain)
        {
            var changeArray = changes.ToArray();

            var thoughtIds = new HashSet<Guid>();
            var linkIds = new HashSet<Guid>();

            foreach (var change in changeArray)
            {
                // A thought or link change refers to itself. For other changes, the related ids in
                // ExtraA and ExtraB are collected instead.
                if (change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought || change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
                {
                    CollectId(change.SourceId, change.SourceType, thoughtIds, linkIds);
                }
                else
                {
                    if (change.ExtraAType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought || change.ExtraAType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
                    {
                        CollectId(change.ExtraAId, change.ExtraAType, thoughtIds, linkIds);
                    }
                    if (change.ExtraBType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought || change.ExtraBType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
                    {
                        CollectId(change.ExtraBId, change.ExtraBType, thoughtIds, linkIds);
                    }
                }
            }

            _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ thoughts = brain._xxxxx__xxx_xx_xx__xx_xx(thoughtIds, true);
            _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx__x___xx___ links = brain._xxx_xx_x__xx_x__x_xxx_(linkIds);

            var items = new List<__xxx__xxx___xx_xx___>();

            if (!((_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____>)thoughts).IsSuccess()
                || !((_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx__x___xx___>)links).IsSuccess())
            {
                logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("ý£\u00A0¼²ºÅ\u0098\u009CÚpldew@ZV\u001A5  #:\u000C\u001F\u0001YáéêºóÑ\u008AÝÑÑ\u00AD¾", "!ð×ÑÐ\u0016\u0005·")), 416);
                return items;
            }
            
            // Thoughts and links share one id map, and a later entry with the same id overwrites
            // an earlier one.
            var sources = new Dictionary<Guid, __xxxx___x_xx___x_xx_xx_.IAttachmentSource>();

            foreach (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought in thoughts.Thoughts)
            {
				sources[((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id] = (__xxxx___x_xx___x_xx_xx_.IAttachmentSource)thought;
            }
            foreach (__xxxx___x_xx___x_xx_xx_.ThoughtLink link in links.Links)
            {
				sources[((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)link).Id] = (__xxxx___x_xx___x_xx_xx_.IAttachmentSource)link;
            }
            // Grouping state: the current group's source, user, local date and item, plus how many
            // changes it holds. lastItem starts null, so the first kept change always starts a
            // group.
            var lastSourceId = Guid.Empty;
            var lastUserId = Guid.Empty;
            __xxx__xxx___xx_xx___ lastItem = null;

            var groupCount = 0;

            // lastDate is never compared before a group starts, because grouping also needs
            // lastItem.
            var now = DateTime.UtcNow;
            var lastDate = now.Date;

            foreach (var change in changeArray)
            {
                Guid sourceId;
				__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ sourceType;
                if (change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought || change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
                {
                    sourceId = change.SourceId;
                    sourceType = change.SourceType;
                }
                else
                {
					// Other changes are kept only when an attachment or simulation attachment is
					// tied through ExtraA to a link or thought; that owner becomes the source.
					if ((change.SourceType != __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Attachment && change.SourceType != __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.SimulationAttachment) || (change.ExtraAType != __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link && change.ExtraAType != __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought))
					{
						continue;
					}
					sourceId = change.ExtraAId;
					sourceType = change.ExtraAType;
                }

                // A change joins the current group when it has the same source and user, the group
                // holds fewer than MaxGroupedChanges, and its local date equals the group's first
                // date. Example: twelve same-day edits of one thought by one user give one item
                // with ten changes and another with two.
                if (lastItem != null && sourceId == lastSourceId && change.UserId == lastUserId && groupCount < MaxGroupedChanges)
                {
                    var created = ((__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)change).CreationDateTime;
                    created = created.ToLocalTime();
                    if (lastDate == created.Date)
                    {
                        lastItem._______xx_____x_x_x__x_.Add(change);
                        groupCount++;
                        continue;
                    }
                }

                __xxx__xxx___xx_xx___ item = null;
                if (sources.ContainsKey(sourceId))
                {
                    // The stored object decides which item is built; a disagreement with the
                    // declared source type is only logged.
                    if (sources[sourceId] is __xxxx___x_xx___x_xx_xx_.ThoughtLink)
                    {
                        if (sourceType != __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
                        {
                            logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\r%16\u0012\u0015\u000B\u0016\u0008£ùþííÅÈàÂ²¬ê÷", "\u0003/ð!Ýi\rv·d") + string.Format("{0}", sourceType) + Decode("\u0004\u0011kW)88?B\u000B\u0015W2ìâø´\u0081åÀÒÔ¢¢±¸\u0094\u008E\u0081\u009BÜhdu#\0", "") + Newtonsoft.Json.JsonConvert.SerializeObject(change)), 464);
                        }
                        item = CreateLinkItem(sourceId, sources, brain);
                    }
                    else if (sources[sourceId] is __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)
                    {
                        if (sourceType != __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought)
                        {
                            logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("w+/<(\u0013\r\u000C\u0002]÷äçëÃÂúÌÌ¦ðñ", "²NûANæ¡") + string.Format("{0}", sourceType) + Decode("ÊË¡\u0091n}cr=FN\u0012m((;24\u0017DQ5\u0010âäòòÁÈÄÞÑ«ì¿µ\u0086ÒÏ", "Ú\u00151Ã¥Hò") + Newtonsoft.Json.JsonConvert.SerializeObject(change)), 469);
                        }
                        item = CreateThoughtItem(sourceId, sources, brain);
                    }
                    else
                    {
                        logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "´\u001Eg£¢ëv") + string.Format("{0}", sourceType) + Decode("¨\u00ADÙôÆÀÖÞÝ¤¸ºµ\u008FÈ\u0083\u0099\u009A?,", "vÎ~ÂmøT\u000F") + Newtonsoft.Json.JsonConvert.SerializeObject(change)), 473);
                    }
                }

                // A new item restarts the group with this change as its first member and this
                // change's local date. When no item is built, the group state is kept, so a later
                // change to that earlier source can still join its group.
                if (item != null)
                {
                    lastSourceId = sourceId;
                    lastUserId = change.UserId;
                    lastItem = item;
                    var created = ((__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)change).CreationDateTime;
                    created = created.ToLocalTime();
                    lastDate = created.Date;
                    groupCount = 1;
                }

                // A source that could not be shown still gives an item when the change deletes a
                // thought or link. lastItem is cleared so that no later change merges into it.
                if (item == null && change.ModType == __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Deleted)
                {
                    if (change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link || change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought)
                    {
                        item = CreateDeletedItem(change, brain);
                        lastItem = null;
                    }
                }

                if (item != null)
                {
                    // The item's two name fields are made equal. Its date is the change's creation
                    // time as stored, not the local time used for grouping.
                    item._xxx__x___xxx____xxx__x = item.__xx_xx_x_x_x_xx__xxx__;
                    item.____x_x____x_____xx___x = ((__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)change).CreationDateTime;
                    var groupedChanges = new List<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>();
                    groupedChanges.Add(change);

                    // Each item's change list starts with the change that created it, and grouped
                    // changes are appended to this same list.
                    item._______xx_____x_x_x__x_ = groupedChanges;
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Returns null when the link or either endpoint thought is missing from the fetched
        /// sources, or when brain's flag is set and either endpoint has ACType 1. The change is
        /// then dropped unless it is a deletion.
        /// </summary>
        __xxx__xxx___xx_xx___ CreateLinkItem(Guid linkId, Dictionary<Guid, __xxxx___x_xx___x_xx_xx_.IAttachmentSource> sources, _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain)
        {
            if (!sources.ContainsKey(linkId))
            {
                return null;
            }
            var link = (__xxxx___x_xx___x_xx_xx_.ThoughtLink)sources[linkId];
            if (!sources.ContainsKey(link.ThoughtIdA)
                || !sources.ContainsKey(link.ThoughtIdB))
            {
                return null;
            }

            if (brain.___xxx__xx__x_xxxxxx_x_x)
            {
                var thoughtA = (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)sources[link.ThoughtIdA];
                var thoughtB = (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)sources[link.ThoughtIdB];
                if (thoughtA.ACType == 1 || thoughtB.ACType == 1)
                {
                    return null;
                }
            }

            var item = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x, _xx_x_xx_xx_x__x___xxxx.___xxxx__________xxx_x_, ___x___x_x__x_xx___xx_x._xxx_____x____xxxxx_x_x, __xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__.None);
            // The label comes from brain for this link; the link is then handed to a collection on
            // brain.
            item.__xx_xx_x_x_x_xx__xxx__ = brain._xxx__xxx_x___x_x_____x((__xxxx___x_xx___x_xx_xx_.IAttachmentSource)link).Item;
            item._xxx_x_x_xx_xxxx_x__x__ = linkId;
            ((__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink>)brain.__x____x__xxx__xx_x__x_._xx_xx_x___x_x___x__x_)._x_xxxx_xxxxxxx_xx_____x(link);

            // Only a colour that is set gets converted and stored; otherwise the item keeps its
            // default.
            if (link._x_xxxxx_xx__x__xx_.HasValue)
            {
                item.__x______x_xxxx_x_xx___ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(link._x_xxxxx_xx__x__xx_.Value);
            }
            return item;
        }

        /// <summary>
        /// Applies the same rules as CreateLinkItem to one thought: missing from sources, or hidden
        /// by ACType 1 under brain's flag, gives null. Optional colours, icon path, forgotten state
        /// and kind are copied onto the item.
        /// </summary>
        __xxx__xxx___xx_xx___ CreateThoughtItem(Guid thoughtId, Dictionary<Guid, __xxxx___x_xx___x_xx_xx_.IAttachmentSource> sources, _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain)
        {
            if (!sources.ContainsKey(thoughtId))
            {
                return null;
            }
            var thought = (__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)sources[thoughtId];
            if (brain.___xxx__xx__x_xxxxxx_x_x && thought.ACType == 1)
            {
                return null;
            }

            var item = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x, _xx_x_xx_xx_x__x___xxxx.__x__xx_xxxxx_x_x___x_x_, ___x___x_x__x_xx___xx_x._xxx_____x____xxxxx_x_x, __xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__.None);
            item.__xx_xx_x_x_x_xx__xxx__ = brain._xxx__xxx_x___x_x_____x((__xxxx___x_xx___x_xx_xx_.IAttachmentSource)thought).Item;
            item._xxx_x_x_xx_xxxx_x__x__ = ((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id;
            ((__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)brain.__x____x__xxx__xx_x__x_.____x__x____xx__x_x_)._x_xxxx_xxxxxxx_xx_____x(thought);

            if (thought._________xxx_x____x_x_.HasValue)
            {
                item._xxxx_xxxxxx_x_xx_xx = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(thought._________xxx_x____x_x_.Value);
            }
            if (thought.__xxxxxx_xx__x___xx_x__.HasValue)
            {
                item._xxxxxx________xx_x__x__ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(thought.__xxxxxx_xx__x___xx_x__.Value);
            }
            item.__x_xx__x_xxx_x__x__xx = thought.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_;
            if (thought.ForgottenDateTime.HasValue)
            {
                item._xx__x_xxx_x__x___x___ = true;
            }
            item._x__xxx_____xxxxx____xxx = thought.Kind;
            return item;
        }

        /// <summary>
        /// Builds a faded item for a deleted thought or link without the source object. A thought's
        /// label comes from the change itself; a link's comes from brain, using the two ids in
        /// ExtraA and ExtraB.
        /// </summary>
        __xxx__xxx___xx_xx___ CreateDeletedItem(__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____ change, _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain)
        {
            var item = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x, change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link ? _xx_x_xx_xx_x__x___xxxx.___xxxx__________xxx_x_ : _xx_x_xx_xx_x__x___xxxx.__x__xx_xxxxx_x_x___x_x_, ___x___x_x__x_xx___xx_x._xxx_____x____xxxxx_x_x, __xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__.None);

			if (change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought)
			{
				item.__xx_xx_x_x_x_xx__xxx__ = change._xxxxxxxxx___xxxx___x_x();
			}
			else if (change.SourceType == __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link)
			{
				item.__xx_xx_x_x_x_xx__xxx__ = brain.___xx_xx___x____x__x_x_(change.ExtraAId, change.ExtraBId).Item;
			}
            item._xx__x_xxx_x__x___x___ = true;
            return item;
        }

        /// <summary>
        /// Logger shared by the class, created once when the type is initialised.
        /// </summary>
        static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("\u009B¾¸¦\u0099\u0093\u0090o&KsnO_]In\u000B!;;/\u0003\u0002\u000C/éýûíÇÛ", "\u0002ùF\u008Dó"));
    }
}
