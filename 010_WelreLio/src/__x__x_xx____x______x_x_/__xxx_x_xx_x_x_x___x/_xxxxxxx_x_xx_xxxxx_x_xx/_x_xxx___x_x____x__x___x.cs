/*
 * Places the thoughts around an active thought in five screen regions and moves a selected grid
 * cell between those regions. The layout pass (the override taking offsets, depth and refresh)
 * sorts the shown lists and builds a center block. It then lays out region 1 below that block,
 * region 4 on its left, region 3 above it, region 0 inside it and, when a flag is set, region 2 on
 * its right, each through LayoutRegion and LayoutBlock. LayoutBlock records a (region, column,
 * row) cell per top-level thought in thoughtByCell and cellByThought and stores one view per
 * thought, which the link methods later read to build and re-anchor link views. The four movement
 * overrides read the same maps and build neighborIds from them on first use, so they give useful
 * results only after a layout pass.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx;

/// <summary>
/// 层级布局 - 父节点在上，子节点在下，跳转节点在左，兄弟节点在右
/// </summary>
public class _x_xxx___x_x____x__x___x : _xx________x_x__x_xx_x_ {
    #region << 方向常量 >>

    /// <summary>
    /// Slot numbers into the four-element neighborIds array; they only need to be distinct values
    /// from 0 to 3.
    /// </summary>
    private const int DirectionUp = 0;
    private const int DirectionDown = 1;
    private const int DirectionLeft = 2;
    private const int DirectionRight = 3;

    #endregion

    #region << 成员变量 >>

    /// <summary>
    /// Thought ids found from the active thought in each direction, indexed by the Direction
    /// constants; null until the first movement call or an explicit rebuild fills it.
    /// </summary>
    private Guid[] neighborIds;

    /// <summary>
    /// Two-way map between layout cells and thought ids, written together in LayoutBlock for
    /// depth-0 nodes only; a cell with no entry reads as empty.
    /// </summary>
    private Dictionary<_x_xxx_x_x__xxxxxxxxx, Guid> thoughtByCell;
    private Dictionary<Guid, _x_xxx_x_x__xxxxxxxxx> cellByThought;

    /// <summary>
    /// Links gathered from every nested sub-layout in LayoutBlock; created on first use, only
    /// appended to in this class, and added after the main links when link views are built.
    /// </summary>
    private List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x> extraLinks;
    /// <summary>
    /// Named values for MoveWithinRegion's wrap flag, so call sites read as NoWrap or Wrap.
    /// </summary>
    private const bool NoWrap = false;
    private const bool Wrap = true;
    /// <summary>
    /// Ids of links from the main link list; a link view whose link id is missing here gets its
    /// flag set, which separates nested-layout links from main ones.
    /// </summary>
    private HashSet<System.Guid> primaryLinkIds = new HashSet<System.Guid>();

    #endregion
    #region << 构造 >>

    /// <summary>
    /// Runs the inherited setup call first, then creates the empty cell maps; neighborIds and
    /// extraLinks stay null until they are first used.
    /// </summary>
    public _x_xxx___x_x____x__x___x() {
        ___x__x__x___x_x_x__x_xx();
        thoughtByCell = new Dictionary<_x_xxx_x_x__xxxxxxxxx, Guid>();
        cellByThought = new Dictionary<Guid, _x_xxx_x_x__xxxxxxxxx>();
    }

    /// <summary>
    /// Same steps as the parameterless constructor, then stores the settings that TopMargin and the
    /// overflow ratio read later.
    /// </summary>
    public _x_xxx___x_x____x__x___x(WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx settings) {
        ___x__x__x___x_x_x__x_xx();
        thoughtByCell = new Dictionary<_x_xxx_x_x__xxxxxxxxx, Guid>();
        cellByThought = new Dictionary<Guid, _x_xxx_x_x__xxxxxxxxx>();
        ___xxx___x_x_x__x____x__ = settings;
    }

    #endregion

    #region << 辅助方法 >>

    /// <summary>
    /// 在区域内按偏移移动，目标单元格为空时停留在当前单元格
    /// </summary>
    private _x_xxx_x_x__xxxxxxxxx MoveWithinRegion(_x_xxx_x_x__xxxxxxxxx cell, int dx, int dy, bool wrap) {
        // Signed step along the moving axis: (0,-1) gives -1 and (1,0) gives 1. Only the wrap
        // branch uses it, passing its negation.
        int step = dx == 0 ? dy : dx;

        // The candidate keeps the region and shifts column by dx and row by dy, e.g. (region 1,
        // column 2, row 0) moved by (0,1) gives (1, 2, 1).
        _x_xxx_x_x__xxxxxxxxx target = new _x_xxx_x_x__xxxxxxxxx(
            cell._x_x_xx____x__xxxx_xx_x,
            cell._xxx_xxx_xxx_x___xxx_xx_ + dx,
            cell._xxx______x_xx_x_xx__x__ + dy
        );

        // An empty target covers both a position past the grid and a hole at the end of a short
        // column.
        if (IsEmptyCell(target)) {
            // Only a rightward move gets a second try: starting from the empty target, the lookup
            // follows _x__x____x_xx__x____x___ until it reaches a filled cell, which is returned
            // if one is found.
            if (dx == 1 && dy == 0) {
                _x_xxx_x_x__xxxxxxxxx previous = __xxx_x____x__x___x__x_x(target);

                if (!IsEmptyCell(previous)) {
                    return previous;
                }
            }

            // With wrap on, the inherited object is called with the region and the opposite step,
            // and the selection still stays on the current cell.
            if (wrap) {
                _xxxx_xx_x___x_xxxx__x_._____xxxxx_xxx_x_x_xx_xx(cell._x_x_xx____x__xxxx_xx_x, -step);
            }
            return cell;
        }

        return target;
    }

    /// <summary>
    /// 沿前驱方向查找第一个非空的单元格。
    /// </summary>
    public _x_xxx_x_x__xxxxxxxxx __xxx_x____x__x___x__x_x(_x_xxx_x_x__xxxxxxxxx cell) {
        // A filled cell is returned as is, and so is an empty cell whose _xx____x_x__xx__xxxxxx is
        // false; only empty cells with that flag set are walked.
        if (!IsEmptyCell(cell) || !cell._xx____x_x__xx__xxxxxx) {
            return cell;
        }

        // The counter stops the walk after 1002 steps, so a chain that never reaches a filled cell
        // cannot loop forever; the last cell visited, possibly still empty, is then returned.
        int guard = 0;

        while (IsEmptyCell(cell)) {
            cell = cell._x__x____x_xx__x____x___;

            if (guard > 1000) {
                break;
            }
            guard++;
        }

        return cell;
    }

    /// <summary>
    /// 候选单元格为空时返回备用单元格。
    /// </summary>
    private _x_xxx_x_x__xxxxxxxxx FirstNonEmpty(_x_xxx_x_x__xxxxxxxxx candidate, _x_xxx_x_x__xxxxxxxxx fallback){
        // Moves into region 0 use this, so they fall back to the current cell when nothing sits at
        // (0,0,0).
        if (IsEmptyCell(candidate)) {
            return fallback;
        }
        return candidate;
    }

    /// <summary>
    /// Maps a cell to the thought placed there by the last layout; an unknown cell gives
    /// default(Guid), which the rest of the class reads as "no thought".
    /// </summary>
    public override System.Guid _xxx_x___xx_x_x__x_x_xx_(_x_xxx_x_x__xxxxxxxxx cell) {
        if (thoughtByCell.ContainsKey(cell)) {
            return thoughtByCell[cell];
        }
        return default(System.Guid);
    }

    private bool IsEmptyCell(_x_xxx_x_x__xxxxxxxxx cell) {
        // Empty means the lookup returned default(Guid), so every cell outside the last layout
        // counts as empty.
        return _xxx_x___xx_x_x__x_x_xx_(cell) == default(System.Guid);
    }

    public override _xxxx___x_xxxx_x_xxx___ __x_xx__xxx___x_x___xxx_(_x_xxx_x_x__xxxxxxxxx cell) {
        // Resolves the cell to a thought id and then to its view through the inherited lookup.
        _xxxx___x_xxxx_x_xxx___ view = __xxx_x______x___x_x_x(_xxx_x___xx_x_x__x_x_xx_(cell));
        if (view == null) {
            return null;
        }
        return view;
    }

    #endregion

    #region << 方向向量缓存 >>

    /// <summary>
    /// Rebuilds all four neighbor ids from the active thought. Each call passes a direction vector,
    /// the active id and a filter that accepts only ids whose recorded cell lies in the region in
    /// that direction: up to region 3, down to region 1, left to region 4 and right to region 2.
    /// Ids that have no recorded cell are rejected.
    /// </summary>
    public void ________x__x_xx_x_x_x__x() {
        neighborIds = new Guid[4];

        // Reads the active thought's id, so an active thought must be set before any movement
        // call.
        Guid activeId = __x___x__xx___x___xx____._______xxx_xx__xxx_xx_x.Id;

        neighborIds[DirectionUp] = _x__x____x____xx_xxxxxx(
            0,
            -1,
            activeId,
            id =>
                cellByThought.ContainsKey(id) &&
                cellByThought[id]._x_x_xx____x__xxxx_xx_x == 3
            );

        neighborIds[DirectionDown] = _x__x____x____xx_xxxxxx(
            0,
            1,
            activeId,
            id =>
                cellByThought.ContainsKey(id) &&
                cellByThought[id]._x_x_xx____x__xxxx_xx_x == 1
            );

        neighborIds[DirectionLeft] = _x__x____x____xx_xxxxxx(
            -1,
            0,
            activeId,
            id =>
                cellByThought.ContainsKey(id) &&
                cellByThought[id]._x_x_xx____x__xxxx_xx_x == 4
            );

        neighborIds[DirectionRight] = _x__x____x____xx_xxxxxx(
            1,
            0,
            activeId,
            id =>
                cellByThought.ContainsKey(id) &&
                cellByThought[id]._x_x_xx____x__xxxx_xx_x == 2
            );
    }

    /// <summary>
    /// 获取指定思维所在的单元格，找不到时由当前单元格给出默认单元格。
    /// </summary>
    private _x_xxx_x_x__xxxxxxxxx CellOfThought(Guid thoughtId, _x_xxx_x_x__xxxxxxxxx current) {
        // Otherwise the current cell supplies a fallback; the up and down cases treat a result in
        // the current cell's region as "not found".
        if (cellByThought.ContainsKey(thoughtId)) {
            return cellByThought[thoughtId];
        }
        return current._xx_xxx___xx_x__xx_x____();
    }

    #endregion

    #region << 基础布局方法 >>

    /// <summary>
    /// 向上移动选中的单元格。
    /// </summary>
    public override _x_xxx_x_x__xxxxxxxxx ___xx__x__xxx_x_____x_(_x_xxx_x_x__xxxxxxxxx current) {
        // Built only while still null; callers must use the public rebuild method to refresh the
        // ids after the active thought changes.
        if (neighborIds == null) {
            ________x__x_xx_x_x_x__x();
        }

        switch (current._x_x_xx____x__xxxx_xx_x) {
            case 0:
                // From the center, up goes toward the cell of the thought found in region 3.
                _x_xxx_x_x__xxxxxxxxx neighbor = CellOfThought(neighborIds[DirectionUp], current);

                // 找不到时停留在当前单元格
                if (neighbor._x_x_xx____x__xxxx_xx_x == current._x_x_xx____x__xxxx_xx_x) {
                    return current;
                }

                // Lands in region 3's middle column on its bottom row: with 4 columns and 3 rows
                // recorded for region 3 the target is column 4/2-1 = 1, row 2. With no sizes
                // recorded (arrays of length 3 or less) it keeps the neighbor's column, clamped to
                // two columns, and uses row 0.
                int columns = 2;
                int row = 0;
                int column = neighbor._xxx_xxx_xxx_x___xxx_xx_;

                if (____xx__xxxxx__x___x____.Length > 3) {
                    columns = ____xx__xxxxx__x___x____[3];
                    row = ____x__xx_x__x__x__x__x[3] - 1;
                    column = columns / 2 - 1;
                }
                // Clamping keeps the column within 0..columns-1; a single recorded column gives
                // 1/2-1 = -1, which becomes 0.
                if (column < 0) {
                    column = 0;
                }
                if (column >= columns) {
                    column = columns - 1;
                }
                return new _x_xxx_x_x__xxxxxxxxx(neighbor._x_x_xx____x__xxxx_xx_x, column, row);

            case 1:
                // In region 1, when the cell reached through _x__x____x_xx__x____x___ is empty, up
                // leaves the region for the center cell (0,0,0), or stays put if that cell is
                // empty too.
                if (IsEmptyCell(current._x__x____x_xx__x____x___)) {
                    return FirstNonEmpty(
                        new _x_xxx_x_x__xxxxxxxxx(
                            0,
                            0,
                            0
                        ),
                        current
                    );
                }

                // Otherwise it moves one row up inside region 1 without wrapping.
                return MoveWithinRegion(current, 0, -1, NoWrap);
            case 3:
                // In region 3 up only moves within the region, without wrapping.
                return MoveWithinRegion(current, 0, -1, NoWrap);

            case 2:
            case 4:
                // The side columns, regions 2 and 4, step one row up with wrap enabled.
                return MoveWithinRegion(current, 0, -1, Wrap);
            default:
                // Any other region number throws; the message text is produced by DecodeString.
                throw new Exception(DecodeString("\u001B'9(\u0008\u000FR\u0011áñëµîÆÞÄÊÑ£©ôºÂ\u0087\u0095\u0080ÞMhmUC_dBN))", "çv\u0080i¦oäGZ"));
        }
    }

    /// <summary>
    /// 向下移动选中的单元格。
    /// </summary>
    public override _x_xxx_x_x__xxxxxxxxx ____x__x_x__xx__xx(_x_xxx_x_x__xxxxxxxxx current) {
        if (neighborIds == null) {
            ________x__x_xx_x_x_x__x();
        }

        switch (current._x_x_xx____x__xxxx_xx_x) {
            case 0:
                // From the center, down goes toward region 1's middle column on row 0; e.g. 4
                // recorded columns give column 1.
                _x_xxx_x_x__xxxxxxxxx neighbor = CellOfThought(neighborIds[DirectionDown], current);

                // 找不到时停留在当前单元格
                if (neighbor._x_x_xx____x__xxxx_xx_x == current._x_x_xx____x__xxxx_xx_x) {
                    return current;
                }

                int columns = 2;
                int column = neighbor._xxx_xxx_xxx_x___xxx_xx_;
                // Without a recorded column count for region 1, the neighbor's own column is kept
                // and clamped to two columns.
                if (____xx__xxxxx__x___x____.Length > 1) {
                    columns = ____xx__xxxxx__x___x____[1];
                    column = columns / 2 - 1;
                }
                if (column < 0) {
                    column = 0;
                }
                if (column >= columns) {
                    column = columns - 1;
                }
                return new _x_xxx_x_x__xxxxxxxxx(
                    neighbor._x_x_xx____x__xxxx_xx_x,
                    column,
                    0
                );

            case 3:
                // In region 3, when the cell reached through _xxxxxx___xxx_x_xx_xx is empty, down
                // goes to the center cell (0,0,0), or stays put if that cell is empty.
                if (IsEmptyCell(current._xxxxxx___xxx_x_xx_xx)) {
                    return FirstNonEmpty(
                        new _x_xxx_x_x__xxxxxxxxx(
                            0,
                            0,
                            0
                        ),
                        current
                    );
                }

                // Otherwise it moves one row down inside region 3 without wrapping.
                return MoveWithinRegion(current, 0, 1, NoWrap);

            case 1:
                // In region 1 down stays inside the grid without wrapping.
                return MoveWithinRegion(current, 0, 1, NoWrap);
            case 2:
            case 4:
                // The side columns step one row down with wrap enabled.
                return MoveWithinRegion(current, 0, 1, Wrap);
            default:
                throw new Exception(DecodeString("þÜÔ·¥´÷¶\u0084\u009A\u0096ÚpldblKIW\u001A h!3*D \u0017\0ÎæøÁéÓÆÔ", "Éì§ä²²¢«®½\u009f³£¦¤"));
        }
    }

    /// <summary>
    /// 向左移动选中的单元格。
    /// </summary>
    public override _x_xxx_x_x__xxxxxxxxx _xxxx__x____x______xx__(_x_xxx_x_x__xxxxxxxxx current) {
        if (neighborIds == null) {
            ________x__x_xx_x_x_x__x();
        }

        switch (current._x_x_xx____x__xxxx_xx_x) {
            case 0:
                // From the center, left goes to the cell of the thought found in region 4, or to
                // CellOfThought's fallback.
                return CellOfThought(
                    neighborIds[DirectionLeft],
                    current
                );
            case 2:
                // From region 2 on the right side, left returns to the center cell if it holds a
                // thought.
                return FirstNonEmpty(
                    new _x_xxx_x_x__xxxxxxxxx(0, 0, 0),
                    current
                );
            case 4:

                // Region 4 is the leftmost region, so moving left keeps the selection.
                return current;
            case 1:
            case 3:
                // In the grids above and below the center, left steps one column with wrap
                // enabled.
                return MoveWithinRegion(
                    current, -1, 0, Wrap
                );
            default:
                throw new Exception(DecodeString("BppSAP\u001B*(&2~\u0017\t\u0007\u000Fóæêò½Å\u008BÜÜ·ç\u0085°¥\u00AD\u008B\u0087¬uwbp", "°~êöY¦5´ñY"));
        }
    }

    /// <summary>
    /// 向右移动选中的单元格。
    /// </summary>
    public override _x_xxx_x_x__xxxxxxxxx _xxxxx______x_x_xxx_xx_(_x_xxx_x_x__xxxxxxxxx current) {
        if (neighborIds == null) {
            ________x__x_xx_x_x_x__x();
        }

        switch (current._x_x_xx____x__xxxx_xx_x) {
            case 0:
                // From the center, right goes to the cell of the thought found in region 2, or to
                // the fallback.
                return CellOfThought(neighborIds[DirectionRight], current);
            case 4:

                // From region 4 on the left side, right returns to the center cell if it holds a
                // thought.
                return FirstNonEmpty(new _x_xxx_x_x__xxxxxxxxx(0, 0, 0), current);
            case 2:
                // Region 2 is the rightmost region, so moving right keeps the selection.
                return current;

            case 1:
            case 3:

                // In the grids above and below the center, right steps one column with wrap
                // enabled.
                return MoveWithinRegion(current, +1, 0, Wrap);
            default:
                throw new Exception(DecodeString("\u0010\">-3\u0002M\u001C\u001Aôì°åûÑÙÁÔ¤¬ï·ý\u008A\u008E\u0085ÙJmvX|R\u007FGI,\"", "¾\u009AË\u001Eá."));
        }
    }

    #endregion

    #region << 字符串混淆解密 >>

    /// <summary>
    /// The seed is the sum of the key's first four chars, truncated to 16 bits by the cast, so the
    /// key needs at least four chars. Char i is XORed with (seed + 7i) % 255, because % binds
    /// tighter than ^. With a seed of 300, char 0 uses 45 and char 1 uses 52. XOR undoes itself, so
    /// running this twice with the same key returns the input.
    /// </summary>
    private static string DecodeString(string data, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    #endregion

    #region << 布局维度计算 >>
    /// <summary>
    /// 计算ContentArea的溢出比例。
    /// </summary>
    public float ____xx___xx_xx_xx___x___() {
        // Takes half the center block height, plus one row height, plus twice another inherited
        // size, as a share of the settings value, clamped to [0, 0.49]; e.g. 100 over 400 gives
        // 0.25, and 300 over 400 is capped at 0.49.
        float overflow = CenterBlockHeight * 0.5f + ___xxx_x_xx_xxx____xx__x + __xxxxxxx__xxxxxx_x__xxx * 2f;
        float total = ___xxx___x_x_x__x____x__.__x_xx_xxx_x_x_x_x_xx___;
        return Math.Min(Math.Max(overflow / total, 0), 0.49f);
    }

    /// <summary>
    /// 计算ContentArea的压缩比例。
    /// </summary>
    public float _x_____xxx__x_xx__xxxx__() {
        // The complement of the overflow ratio, so it stays within [0.51, 1] whenever that ratio
        // is a number.
        return (1 - ____xx___xx_xx_xx___x___());
    }

    #endregion

    #region << 枝节布局算法 >>

    /// <summary>
    /// 对单个思维节点进行布局。
    /// </summary>
    private void LayoutRegion(_xx__xxx__xx_xx____xx area, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ node, float centerY, int maxColumns, int regionKind, int offset, bool paged, int depth) {
        // Wraps one optional node in a list so a single thought goes through the list layout; a
        // null node gives an empty list, which still records a block at depth 0.
        List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> nodes = new List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>();
        if (node != null) {
            nodes.Add(node);
        }
        LayoutRegion(area, nodes, centerY, maxColumns, regionKind, offset, paged, depth);
    }

    /// <summary>
    /// Returns the block for the distributed nodes.
    /// </summary>
    private _xx__xxx__xx_xx____xx LayoutRegion(_xx__xxx__xx_xx____xx area, List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> nodes, float centerY, int maxColumns, int regionKind, int offset, bool paged, int depth) {
        // A startY of 0 means "not chosen yet": the first single-column pass centers its column
        // and writes the top back, and later columns of the same region reuse that top so all
        // columns line up.
        float startY = 0;
        _xx__xxx__xx_xx____xx block = LayoutBlock(area, nodes, centerY, maxColumns, ref startY, regionKind, offset, paged, depth, 0);
        // Only top-level regions are recorded: the block and its kind are appended as a pair to
        // two parallel inherited lists, to which LayoutBlock also appends nested slots with kind
        // -1.
        if (depth == 0) {
            _xx__xx_x__xxx_x_______x.Add(block);
            _x___x__xxxx_xxxx_x___x.Add(regionKind);
        }
        return block;
    }

    /// <summary>
    /// 返回从起始索引开始的若干项，超出范围时向前收缩。
    /// </summary>
    private static List<T> ClampedRange<T>(List<T> list, int start, int count) {
        // Moves start back until the window fits, then trims count by however far start fell below
        // zero. E.g. 5 items, start 4, count 3 gives start 2 and items 2 to 4; 2 items, start 1,
        // count 3 gives start -1, then start 0 and count 2.
        for (int total = list.Count; 
            start + count > total; 
            start--){}

        for (; start < 0; start++) {
            count--;
        }

        if (count <= 0) {
            count = 0;
        }

        return list.GetRange(start, count);
    }

    /// <summary>
    /// Cuts count until the window ends at the list end, returning an empty list when nothing is
    /// left or start is negative; e.g. 7 items, start 6, count 3 gives item 6 alone, and start 9
    /// gives an empty list.
    /// </summary>
    private static List<T> SafeRange<T>(List<T> list, int start, int count) {
        for (int total = list.Count; start + count > total; count--)
        {
        }

        if (count <= 0 || start < 0) {
            return new List<T>();
        }

        return list.GetRange(start, count);
    }

    #endregion

    #region << 计算方法 >>

    /// <summary>
    /// Converts edges to the (left, top, width, height) form; a right edge left of the left edge
    /// gives a negative width.
    /// </summary>
    private _xx__xxx__xx_xx____xx RectFromEdges(float left, float top, float right, float bottom) {
        return new _xx__xxx__xx_xx____xx(
            left, top, right - left, bottom - top
           );
    }

    #endregion

    #region << 核心布局方法 >>

    /// <summary>
    /// 对嵌套子布局中的一组节点进行布局。
    /// </summary>
    private void LayoutSubRegion(int depth, _xx__xxx__xx_xx____xx area, float centerY, int regionKind, List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> nodes) {
        // Keeps only nodes for which both inherited checks return false, sorts them with the
        // shared comparer, and lays them out as a nested region starting at offset 0 with paging
        // off.
        List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> visible = new List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>();
        // One array is reused for every node's check.
        Guid[] ids = new Guid[1];
        int maxColumns;
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ node in nodes) {
            ids[0] = node.Id;
            if (!__x___x__xx___x___xx____.___xx_xxxx_________x___x(ids) && !__xx_____x__x_xx_xx_x(node.Id)) {
                visible.Add(node);
            }
        }
        // With no visible node, nothing is laid out or recorded for this sub-region.
        if (visible.Count == 0) {
            return;
        }
        // Column cap by kind: kind 4 gets one column, kind 3 up to three, others up to four; at
        // depth above 0 LayoutBlock tries every count from 2 up, not only even ones.
        maxColumns = 4;
        if (regionKind == 4) {
            maxColumns = 1;
        } else if (regionKind == 3) {
            maxColumns = 3;
        }
        visible.Sort(_x_x_x_xxxx_xx_xxxx___());
        LayoutRegion(area, visible, centerY, maxColumns, regionKind, 0, false, depth);
    }

    /// <summary>
    /// 创建思维节点的绘制对象。
    /// </summary>
    private _xxxx___x_xxxx_x_xxx___ CreateNodeView(float x, float y, float width, float scale, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ node, int depth, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x anchor, bool isNested, bool isCenter) {
        // Builds the view from the current theme, inherited sizes, settings and the given
        // geometry; this layout is passed in two parameter positions.
        WelreLio._xx__xx__x_x_x___x__xxx_.___xxxx_xxx_xxxx____x__._xxx_xxxxx_x_x__x_xx___ theme = _xxxx_xx_x___x_xxxx__x_._x__x___xxxx____x_xxxx__().____x_x___x__xx_xxx_;
        return _xxxx___x_xxxx_x_xxx___._xx___x_xx_x_x__xxxxx_x(this, x, y, _x____x_xxxx___xx___x_x, ____xx___x_xxxx__x_xxx__, ___xxx___x_x_x__x____x__, theme, __x_x_x_xx__x____x_xx_x_._x_x_x___xxxxxxx_x_x_x_x, __x_x_x_xx__x____x_xx_x_.__x__x____x__xx___x_x, this, width, scale, node, depth, anchor, isNested, isCenter);
    }

    /// <summary>
    /// The posititon of the blocks is calculated here.
    /// Returns the block for the distributed nodes.
    /// </summary>
    private _xx__xxx__xx_xx____xx LayoutBlock(_xx__xxx__xx_xx____xx area, List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> nodes, float centerY, int maxColumns, ref float startY, int regionKind, int offset, bool paged, int depth, int columnIndex) {
        float nodeHeight = _x_xxx_x___xx_x_x_x_xx__;   // 节点高度
        float rowHeight = ___xxx_x_xx_xxx____xx__x;      // 行高

        // Nested nodes use 45% of the node height and their rows shrink to match, e.g. 40 becomes
        // 18.
        if (depth > 0) {
            nodeHeight *= 0.45f;  // 嵌套层级的节点更小
            rowHeight = nodeHeight;
        }

        // A region under one unit in both directions is returned unchanged, before any view or
        // cell is made.
        if (area._x_xxx_____x__x_xxx___x_ < 1 && area._x___xx__xxx__xx_x_____ < 1) {
            return area;
        }

        // 硬性安全-防止节点渲染太小
        if (area._x___xx__xxx__xx_x_____ < rowHeight) {
            // Height floor: a region shorter than one row becomes 1.1 rows tall, keeping its
            // top-left corner.
            area = new _xx__xxx__xx_xx____xx(
                area._x__x_______xx__x_xxx___, area.___xx__xxxx______xxx____, area._x_xxx_____x__x_xxx___x_, rowHeight * 1.1f
            );
        }

        // Width floor: a region narrower than one row height becomes 2.5 row heights wide; both
        // floors run before the empty-list check, so an empty list returns the enlarged area.
        if (area._x_xxx_____x__x_xxx___x_ < rowHeight) {
            area = new _xx__xxx__xx_xx____xx(
                area._x__x_______xx__x_xxx___, area.___xx__xxxx______xxx____, rowHeight * 2.5f, area._x___xx__xxx__xx_x_____
            );
        }

        if (nodes.Count < 1) {
            return area;
        }

        if (maxColumns == 1) {
            // Rows that fit are floor(height / rowHeight), e.g. 250 / 40 gives 6.
            int rowCount = (int)Math.Floor((double)(area._x___xx__xxx__xx_x_____ / rowHeight));
            // The first top-level pass for a region records its row count; an entry that is
            // already nonzero is left alone here.
            if (____x__xx_x__x__x__x__x[regionKind] == 0 && depth == 0) {
                ____x__xx_x__x__x__x__x[regionKind] = rowCount;
            }
            // The offset is capped by the region's value from ___xx_x_x___x__xxxxxx_xx.
            offset = Math.Min(offset, ___xx_x_x___x__xxxxxx_xx(regionKind));
            // When that value is nonzero and the column is not paged, a 14-unit strip is taken off
            // the side columns: from the right edge in region 2 and from the left edge in region
            // 4.
            if (depth == 0 && ___xx_x_x___x__xxxxxx_xx(regionKind) != 0 && !paged) {
                if (regionKind == 2) {
                    area = new _xx__xxx__xx_xx____xx(area._x__x_______xx__x_xxx___, area.___xx__xxxx______xxx____, area._x_xxx_____x__x_xxx___x_ - 14f, area._x___xx__xxx__xx_x_____);
                } else if (regionKind == 4) {
                    area = new _xx__xxx__xx_xx____xx(area._x__x_______xx__x_xxx___ + 14f, area.___xx__xxxx______xxx____, area._x_xxx_____x__x_xxx___x_ - 14f, area._x___xx__xxx__xx_x_____);
                }
            }
            // At least one row is shown even in an area shorter than a row.
            if (rowCount < 1) {
                rowCount = 1;
            }
            // On overflow a window of rowCount nodes is shown from offset, or from 0 when paged
            // because the caller has already cut the page; e.g. 10 nodes, 6 rows and offset 7 make
            // ClampedRange start at 4.
            if (nodes.Count > rowCount) {
                nodes = ClampedRange(nodes, paged ? 0 : offset, rowCount);
            }
            // Column height is the node count times rowHeight.
            float columnHeight = ColumnHeight(nodes, area._x_xxx_____x__x_xxx___x_, rowHeight);
            float top;
            // A top shared from an earlier column wins; otherwise the column is centered on
            // centerY and pushed back inside the area. E.g. centerY 300 and 5 rows of 40 give top
            // 200, and an area spanning 220 to 620 moves it to 220.
            if (startY != 0f) {
                top = startY;
            } else {
                top = centerY - columnHeight * 0.5f;
                if (top < area.___xx__xxxx______xxx____) {
                    top = area.___xx__xxxx______xxx____;
                }
                if (top + columnHeight > area.___xx__xxxx______xxx____ + area._x___xx__xxx__xx_x_____) {
                    top = area.___xx__xxxx______xxx____ + area._x___xx__xxx__xx_x_____ - columnHeight;
                }
                // Stores the top for the other columns of this region.
                startY = top;
            }
            int count = nodes.Count;
            float step = rowHeight;
            for (int row = 0; row < count; row++) {
                // Each node is centered across the area; row r sits at top + rowHeight * (r +
                // 0.5), e.g. top 200, row 2 gives 300.
                float centerX = 0.5f * (area._xx_xx_xxx_xxxxx_x__x_xx + area._x__x_______xx__x_xxx___);
                float nodeY = top + step * (0.5f + row);
                float slotY = nodeY;
                // View and slot widths are equal: 94% of the area width minus an inherited factor
                // times nodeHeight times 0.46.
                float viewWidth = area._x_xxx_____x__x_xxx___x_ * 0.94f - __x_x_x_xx__x____x_xx_x_._x_x_x___xxxxxxx_x_x_x_x * nodeHeight * 0.46f;
                float slotWidth = area._x_xxx_____x__x_xxx___x_ * 0.94f - __x_x_x_xx__x____x_xx_x_._x_x_x___xxxxxxx_x_x_x_x * nodeHeight * 0.46f;
                WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ node = nodes[row];
                WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x_x_x_____xxxxxxxxx_xxx subLayout = null;
                // When nested layouts are on (_____________x_x___xxx above 1), each top-level node
                // gets a sub-layout built from it, and its view moves up a quarter node height
                // while the slot stays centered on the row.
                if (depth == 0 && _____________x_x___xxx > 1) {
                    subLayout = _xxxx_xx_x___x_xxxx__x_.__x_x_x____xx___xxx___xx(node, false);
                    subLayout.__x___xx_xx___x__x__xx_x(_xxxx_xx_x___x_xxxx__x_.___x_xx_x_xx_x__xxxxx_x, this, _x_xx___x_xxxxx_xxx____(node.Id), _xxxx_xx_x___x_xxxx__x_.__x__x_xxx___x__xxx___);
                    nodeY -= nodeHeight * 0.25f;
                }
                float scale = 1f;
                // The active thought is drawn 1.2 times larger, and its slot grows by the same
                // factor around the same center.
                if (__x___x__xx___x___xx____._______xxx_xx__xxx_xx_x.Id == node.Id) {
                    scale = 1.2f;
                }
                _xx__xxx__xx_xx____xx slot = new _xx__xxx__xx_xx____xx(centerX - scale * slotWidth / 2f, slotY - scale * rowHeight / 2f, scale * slotWidth, scale * rowHeight);
                WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x anchor = default;
                bool isNested = false;
                bool isCenter = regionKind == 0;
                // Anchor value 3 goes to nested nodes of kind 4 and to any node in the list that
                // region 4 is laid out from; && binds tighter than ||, so the list test alone is
                // enough.
                if (depth > 0 && regionKind == 4 || __x___x__xx___x___xx____.__xxxx___xx__x_x_xxxxx__.Contains(node)) {
                    anchor = (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x)3;
                }
                if (depth > 0) {
                    isNested = true;
                }
                _xxxx___x_xxxx_x_xxx___ view = CreateNodeView(centerX, nodeY, viewWidth, scale, node, depth, anchor, isNested, isCenter);
                // Only top-level nodes get cells, keyed by (region, column index from the caller,
                // row); a thought placed twice keeps only its latest cell in cellByThought, while
                // both cells still map to it.
                if (depth < 1) {
                    _x_xxx_x_x__xxxxxxxxx cell = new _x_xxx_x_x__xxxxxxxxx(regionKind, columnIndex, row);
                    thoughtByCell[cell] = node.Id;
                    cellByThought[node.Id] = cell;
                }
                // For nested layouts the slot is recorded with kind -1, then three depth-1
                // sub-regions are laid out inside it. Kind 1 goes below the view across the whole
                // slot, kind 3 above the view in the right three quarters, and kind 4 above the
                // view in the left quarter; they are centered on the sub-area's top, its bottom
                // and the view's middle.
                if (depth == 0 && _____________x_x___xxx > 1) {
                    _xx__xx_x__xxx_x_______x.Add(slot);
                    _x___x__xxxx_xxxx_x___x.Add(-1);
                    _xx__xxx__xx_xx____xx viewRect = new _xx__xxx__xx_xx____xx(centerX - viewWidth / 2f, nodeY - nodeHeight / 2f, viewWidth, nodeHeight);
                    _xx__xxx__xx_xx____xx subArea = RectFromEdges(slot._x__x_______xx__x_xxx___, viewRect._xx_xxx____x_x___x_xxxx_, slot._xx_xx_xxx_xxxxx_x__x_xx, slot._xx_xxx____x_x___x_xxxx_);
                    float subCenterY = subArea.___xx__xxxx______xxx____;
                    LayoutSubRegion(depth + 1, subArea, subCenterY, 1, subLayout.__xx_x_xxx_x___x__x____);
                    subArea = RectFromEdges(slot._x__x_______xx__x_xxx___ + slot._x_xxx_____x__x_xxx___x_ * 0.25f, slot.___xx__xxxx______xxx____, slot._xx_xx_xxx_xxxxx_x__x_xx, viewRect.___xx__xxxx______xxx____);
                    subCenterY = subArea._xx_xxx____x_x___x_xxxx_;
                    LayoutSubRegion(depth + 1, subArea, subCenterY, 3, subLayout.____x__x_xxxx_x__x___xx_);
                    subArea = RectFromEdges(slot._x__x_______xx__x_xxx___, slot.___xx__xxxx______xxx____, slot._x__x_______xx__x_xxx___ + slot._x_xxx_____x__x_xxx___x_ * 0.25f, viewRect.___xx__xxxx______xxx____);
                    subCenterY = viewRect.___xx__xxxx______xxx____ + viewRect._x___xx__xxx__xx_x_____ * 0.5f;
                    LayoutSubRegion(depth + 1, subArea, subCenterY, 4, subLayout.__xxxx___xx__x_x_xxxxx__);
                    // Links from every sub-layout gather here across the whole pass.
                    if (extraLinks == null) {
                        extraLinks = new List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x>();
                    }
                    extraLinks.AddRange(subLayout.___x___x__x_x_xxxxx_x_x);
                }
                // The first view stored for a thought id is kept; later placements of the same
                // thought still get a view object but are not registered.
                if (_x_xx___xxx_____xx_xx__ != null) {
                    Guid nodeId = node.Id;
                    if (!_x_xx___xxx_____xx_xx__.ContainsKey(nodeId)) {
                        _x_xx___xxx_____xx_xx__[nodeId] = view;
                    }
                }
            }
            // Returns the area after any resizing, not a rectangle fitted to the stacked rows.
            return area;
        }

        int columns = -1; // 列数
        // One or two nodes get one column each. More nodes try 2, 4, ... up to maxColumns at depth
        // 0 (2, 3, 4, ... when nested) and keep the first count that fits the most. E.g. height
        // 200, rowHeight 40, 9 nodes, maxColumns 4: both 2 and 4 columns fit 9, and since a tie
        // keeps the earlier count, 2 wins.
        if (nodes.Count <= 2) {
            columns = nodes.Count;
        } else { // 选择能容纳最多节点的列数
            int bestFit = 0;
            int candidate = 2;

            // 顶层只检查偶数列数
            while (candidate <= maxColumns) {
                int fitting = CountFitting(area, nodes, candidate, rowHeight);
                if (fitting > bestFit) {
                    bestFit = fitting;
                    columns = candidate;
                }
                candidate += depth == 0 ? 2 : 1;
            }
        }

        // 默认为 2 列
        if (columns < 0) {
            // Reached only when maxColumns is below 2 and there are more than two nodes.
            columns = 2;
        }
        // An inherited width is divided among the columns and stored in an inherited field.
        _x____x_xxxxxx_xx__xx_x = _xxx__x_x_x_x_xxx__x_xxx / columns;



        // Rows per column are ceil(count / columns), reduced until they fit the height; e.g. 9
        // nodes in 2 columns give 5 rows, which a 180-high area cuts to 4.
        int rows = (int)Math.Ceiling(nodes.Count / (1.0 * columns));
        while (rows * rowHeight > area._x___xx__xxx__xx_x_____) {
            rows--;
        }

        // The movement code reads these recorded sizes.
        if (depth == 0) {
            ____xx__xxxxx__x___x____[regionKind] = columns;
            ____x__xx_x__x__x__x__x[regionKind] = rows;
        }

        float columnWidth = area._x_xxx_____x__x_xxx___x_ / columns;
        _xx__xxx__xx_xx____xx block = area;

        float blockTop = block.___xx__xxxx______xxx____;
        float reserved = 0;

        // For paged top-level regions with a nonzero value from ___xx_x_x___x__xxxxxx_xx, a
        // 14-unit strip is reserved at the bottom in region 1 and at the top in region 3, which
        // moves the block down. Rows are then recounted against the smaller height.
        if (depth == 0 && ___xx_x_x___x__xxxxxx_xx(regionKind) != 0 && paged) {
            if (regionKind == 1) {
                reserved = 14f;
                block = new _xx__xxx__xx_xx____xx(
                     area._x__x_______xx__x_xxx___,
                     area.___xx__xxxx______xxx____,
                     area._x_xxx_____x__x_xxx___x_,
                     area._x___xx__xxx__xx_x_____ - reserved
                );
            } else if (regionKind == 3) {
                reserved = 14f;
                block = new _xx__xxx__xx_xx____xx(
                     area._x__x_______xx__x_xxx___,
                     area.___xx__xxxx______xxx____ + 14f,
                     area._x_xxx_____x__x_xxx___x_,
                     area._x___xx__xxx__xx_x_____ - reserved
                );
            }
            rows = (int)Math.Ceiling(nodes.Count / (1.0 * columns));
            while (rows * rowHeight > block._x___xx__xxx__xx_x_____) {
                rows--;
            }
        }

        // Each column gets at least one row even when none fits.
        if (rows <= 0) {
            rows = 1;
        }

        // The sizes are written again so they include the paging recount and the one-row minimum.
        if (depth == 0) {
            ____xx__xxxxx__x___x____[regionKind] = columns;
            ____x__xx_x__x__x__x__x[regionKind] = rows;
        }

        for (int column = 0; column < columns; column++) {
            int pageColumn = column;
            // When paged, column c shows slice c + offset, so the offset counts whole columns:
            // with 4 rows, offset 1 and column 0, nodes 4 to 7 are taken.
            offset = Math.Min(offset, ___xx_x_x___x__xxxxxx_xx(regionKind));
            if (paged) {
                pageColumn += offset;
            }

            // SafeRange gives a short or empty slice at the end of the list, so the last columns
            // may be partly filled or empty.
            List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> columnNodes =
                SafeRange(nodes, pageColumn * rows, rows);

            _xx__xxx__xx_xx____xx columnArea = new _xx__xxx__xx_xx____xx(
                block._x__x_______xx__x_xxx___ + column * columnWidth, block.___xx__xxxx______xxx____, columnWidth, block._x___xx__xxx__xx_x_____
            );

            // Each slice is laid out as a single column with its own index, which becomes the cell
            // column.
            _xx__xxx__xx_xx____xx laidOut = LayoutBlock(columnArea, columnNodes, centerY, 1, ref startY,
                regionKind, offset, paged, depth,
                column);
            if (columnArea.___xx__xxxx______xxx____ != laidOut.___xx__xxxx______xxx____) {
                blockTop = laidOut.___xx__xxxx______xxx____;
            }
        }
        return new _xx__xxx__xx_xx____xx(block._x__x_______xx__x_xxx___, blockTop, block._x_xxx_____x__x_xxx___x_, block._xx_xxx____x_x___x_xxxx_ - blockTop + reserved);
    }



    private int CountFitting(_xx__xxx__xx_xx____xx area, List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> nodes, int columns, float rowHeight) {
        // Whole rows that fit, times the column count, capped at the number of nodes.
        int rowsFitting = (int)(area._x___xx__xxx__xx_x_____ / rowHeight);
        return Math.Min(nodes.Count, rowsFitting * columns);
    }

    private float ColumnHeight(List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> nodes, float width, float rowHeight) {
        return nodes.Count * rowHeight;
    }


    #endregion

    #region << 置顶/置底 >>

    public float _x___x_xx_xxxx___x__xxx {
        get {
            return 0.5f;
        }
    }
    private float TopMargin {
        get {
            // Starts at 1.8 times an inherited size, takes off that size times another factor when
            // the inherited object's check returns false, and adds the settings offset when
            // settings exist; e.g. a size of 20 with neither change gives 36.
            float margin = __xxxxxxx__xxxxxx_x__xxx * 1.8f;

            if (_xxxx_xx_x___x_xxxx__x_ != null && _xxxx_xx_x___x_xxxx__x_.______xx__xxxx_______xxx != null && !_xxxx_xx_x___x_xxxx__x_.______xx__xxxx_______xxx.__xxxxx__x_xxxxxx__xxx__()) {
                margin -= (__xxxxxxx__xxxxxx_x__xxx * _x_x_x__x____x___xx_x___);
            }
            if (___xxx___x_x_x__x____x__ != null) {
                margin +=  ___xxx___x_x_x__x____x__._xx_x_x_x__xx_xx_xxx__x;
            }
            return margin; 
            
        }
    }


    private float CenterOffsetRatio {
        get {
            // Left offset that centers the block: (1 - 0.5) / 2 = 0.25 of the layout width.
            return (1.0f - _x___x_xx_xxxx___x__xxx) / 2;
        }
    }

    private float CenterY {
        get {
            // The vertical center is the sum of one inherited value and twice another, scaled by
            // an inherited factor.
            return   (___xxxxxx__x_x_xxx_xx_x_ + 2 * _x__x__x_xx___x___xx___x) * _x_x_x__x__x____xxx___;
             
        }
    }
    private float CenterBlockHeight {
        get {
            // The center block is 5.75 times the inherited size, e.g. 20 gives 115; the overflow
            // ratio uses half of it.
            return __xxxxxxx__xxxxxx_x__xxx * 5.75f;
        }
    }


    #endregion


    #region << 核心布局渲染方法重写-最重要 >>

    /// <summary>
    /// 开始显示
    /// </summary>
    public override void __x__x__xx__x__x_xxx_xx_(WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx settings, float scale) {
        // The inherited display step runs first, then two further inherited steps in this order.
        base.__x__x__xx__x__x_xxx_xx_(settings, scale);
        __xxx__xx_xxx_x___x_();
        _xxxx_xx_xxxxxx_xxx___x();
    }

    /// <summary>
    /// 为已布局的思维节点之间的连线创建绘制对象
    /// </summary>
    public override void __x__x______xxx__x__x() {
        // Builds link views from the main links plus the nested ones. A link gets a view only when
        // both of its thoughts have registered views and its id has no view yet. Links that are
        // not from the main list have their flag set.
        List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x> links = new List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x>(__x___x__xx___x___xx____.___x___x__x_x_xxxxx_x_x);
        // Main link ids are recorded before any view is made, so the flag below can be set.
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x link in __x___x__xx___x___xx____.___x___x__x_x_xxxxx_x_x) {
            primaryLinkIds.Add(link.Id);
        }
        if (extraLinks != null) {
            links.AddRange(extraLinks);
        }

        WelreLio._xx__xx__x_x_x___x__xxx_.___xxxx_xxx_xxxx____x__._xxx_xxxxx_x_x__x_xx___ theme = _xxxx_xx_x___x_xxxx__x_._x__x___xxxx____x_xxxx__().____x_x___x__xx_xxx_;
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x link in links) {
            System.Guid idA = link.ThoughtIdA;
            System.Guid idB = link.ThoughtIdB;

            if (_x_xx___xxx_____xx_xx__.ContainsKey(idA)
                &&_x_xx___xxx_____xx_xx__.ContainsKey(idB)
                &&!__xxx__x_x__x___xx_xx___.ContainsKey(link.Id)
                   ){
                _xxxx___x_xxxx_x_xxx___ viewA = _x_xx___xxx_____xx_xx__[idA];
                _xxxx___x_xxxx_x_xxx___ viewB = _x_xx___xxx_____xx_xx__[idB];
                ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x anchorA, anchorB;
                // Both anchors come from an inherited method given the two views and the link
                // relation.
                _xxxxx___x_x_x_xx__x____(viewA, viewB, link.Relation, out anchorA, out anchorB);
                ____xx__x__xxx_x__xxx__x linkView = new ____xx__x__xxx_x__xxx__x(link, theme, anchorA, anchorB, link.Relation, viewA, viewB, this);
                linkView._x_x__x_x__x_x_xx_xxx = !primaryLinkIds.Contains(link.Id);
                __xxx__x_x__x___xx_xx___[link.Id] = linkView;

            }
        }

    }

    /// <summary>
    /// 更新连线两端的锚点
    /// </summary>
    protected override void __x_x___xxx__xx___x__xxx() {
        // Recomputes both anchors of every existing link view from its two views and relation;
        // views with no link object are skipped.
        foreach (____xx__x__xxx_x__xxx__x linkView in __xxx__x_x__x___xx_xx___.Values)
        {
            if (linkView._xxxxxx__xx_x_xx_xx____x != null)
            {
                // The flag is set again from primaryLinkIds, which may have gained ids after the
                // view was built.
                linkView._x_x__x_x__x_x_xx_xxx = !primaryLinkIds.Contains(linkView._xxxxxx__xx_x_xx_xx____x.Id);

                ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x anchorA, anchorB;
                _xxxxx___x_x_x_xx__x____(linkView.__xxxx_xx_xx____x_x__x_, linkView._xxxx__x____x_xx____xx, linkView._xxxxxx__xx_x_xx_xx____x.Relation, out anchorA, out anchorB);
                linkView.__x_x_x___x__x__x = anchorA;
                linkView._xx__xxxx___x_x__x___x__ = anchorB;
            }
        }
    }

    /// <summary>
    /// 计算各区域的位置并完成布局
    /// </summary>
    public override void _xx_xxxxx_____x_xxxxx__x(int[] offsets, int depth, bool refresh)
    {
        // 如果布局有NaN，不做任何事情。
        if (float.IsNaN(_xxx__x_x_x_x_xxx__x_xxx) || float.IsNaN(___xxxxxx__x_x_xxx_xx_x_))
        {
            // A NaN in the layout width or in the value used for CenterY stops the pass before
            // anything is registered or laid out.
            return;
        }

        // Children, siblings and the active thought are registered with region numbers 1, 2 and 0
        // through an inherited call before sorting.
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ child in __x___x__xx___x___xx____._x____xxxx__xx_xx__xx__)
        {
            _x_xx__x_xxxx___xx____(child.Id, 1);
        }

        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ sibling in __x___x__xx___x___xx____.____x____x_xxx_x_xx_xx__)
        {
            _x_xx__x_xxxx___xx____(sibling.Id, 2);
        }

        _x_xx__x_xxxx___xx____(__x___x__xx___x___xx____._______xxx_xx__xxx_xx_x.Id, 0);

        // sort 
        __x___x__xx___x___xx____._x_xx___x_x_x_xx_xx__x__(_xxxx_xx_x___x_xxxx__x_.___x_xx_x_xx_x__xxxxx_x, this, _xxxx_xx_x___x_xxxx__x_.__x__x_xxx___x__xxx___);

        // distributed
        __x___x__xx___x___xx____.__xx_x_xxx_x___x__x____.Sort(_x_x_x_xxxx_xx_xxxx___());
        // The lists that feed the regions are sorted with one comparer, which fixes the order in
        // which nodes fill rows and columns.
        __x___x__xx___x___xx____.____x__x_xxxx_x__x___xx_.Sort(_x_x_x_xxxx_xx_xxxx___());
        __x___x__xx___x___xx____.____x____x_xxx_x_xx_xx__.Sort(_x_x_x_xxxx_xx_xxxx___());
        __x___x__xx___x___xx____.__xxxx___xx__x_x_xxxxx__.Sort(_x_x_x_xxxx_xx_xxxx___());

        if (depth > 0)
        {
            // Nested passes write a fixed message to the console.
            Console.WriteLine(DecodeString("ÒÙ\u00ADê¢°°\u0093\u0081\u0090Ûao1bzTB\u0018\u001B,&o", "¹åïµ¿ÆÕÎËÖ¬Ü\u0097µå°¢£"));
        }
        __xxx_x____x___x____x_();

        // Adjust the long side size of the distribution block.
        float sideHeight;
        // Side-column height: with no children it is the full height minus the top margin;
        // otherwise it runs to the center block's bottom, less an inherited value. E.g. height 600
        // and margin 36 give 564.
        sideHeight = __x___x__xx___x___xx____.__xx_x_xxx_x___x__x____.Count == 0 ? _xx_xx_xx___x_x_____xxxx - TopMargin : CenterY + (CenterBlockHeight * 0.5f - _xx_x_xxx__xx_xxxxx_xxx_) - TopMargin;

        // The center block is half the layout width, starts a quarter of the width in and is
        // centered on CenterY; e.g. width 800 from x 0 spans 200 to 600.
        _xx__xxx__xx_xx____xx centerBlock = new _xx__xxx__xx_xx____xx(
            _x_xx__xxx_x__x__xxxxxx._x__x_______xx__x_xxx___ + _xxx__x_x_x_x_xxx__x_xxx * CenterOffsetRatio,
            CenterY - CenterBlockHeight / 2,
            _xxx__x_x_x_x_xxx__x_xxx * _x___x_xx_xxxx___x__xxx,
            CenterBlockHeight
            );

        // 子节点区域
        float gap = _xx_x_xxx___xx__xxxxxxx_ * 0.5f;
        // Region 1 spans the full width from the center block's bottom to the layout bottom. It is
        // paged, and its column cap comes from an inherited method given its width.
        _xx__xxx__xx_xx____xx childArea = new _xx__xxx__xx_xx____xx(_x_xx__xxx_x__x__xxxxxx._x__x_______xx__x_xxx___, centerBlock._xx_xxx____x_x___x_xxxx_, _xxx__x_x_x_x_xxx__x_xxx, _xx_xx_xx___x_x_____xxxx - centerBlock._xx_xxx____x_x___x_xxxx_);
        _xx__xxx__xx_xx____xx childBlock = LayoutRegion(childArea, __x___x__xx___x___xx____.__xx_x_xxx_x___x__x____, CenterY, _x__x_xx_xxx__x_x_xx_x_(childArea._x_xxx_____x__x_xxx___x_), 1, offsets[1], true, depth);
        // A paging step for region 1 follows, using the same offset and region value.
        __xxxx_x_xx_____xxxx(childArea, 1, offsets[1], ___xx_x_x___x__xxxxxx_xx(1), false);

        // Re-Allocation.
        if (childBlock.___xx__xxxx______xxx____ != childArea.___xx__xxxx______xxx____)
        {
            sideHeight -= ___xxx_x_xx_xxx____xx__x;

            // If the size is reduced, the height must be adjusted again.
            if (centerBlock._xx_xxx____x_x___x_xxxx_ > childBlock.___xx__xxxx______xxx____)
            {
                float bottom = childBlock.___xx__xxxx______xxx____;
                centerBlock = new _xx__xxx__xx_xx____xx(centerBlock._x__x_______xx__x_xxx___, centerBlock.___xx__xxxx______xxx____, centerBlock._x_xxx_____x__x_xxx___x_, bottom - centerBlock.___xx__xxxx______xxx____);
            }

        }

        // 跳转节点区域
        _xx__xxx__xx_xx____xx jumpArea = new _xx__xxx__xx_xx____xx(_x_xx__xxx_x__x__xxxxxx._x__x_______xx__x_xxx___, TopMargin, centerBlock._x__x_______xx__x_xxx___ - gap - _x_xx__xxx_x__x__xxxxxx._x__x_______xx__x_xxx___, sideHeight);
        // Region 4 runs from the left edge to half a gap before the center block and from the top
        // margin down by the side height, in one unpaged column.
        LayoutRegion(jumpArea, __x___x__xx___x___xx____.__xxxx___xx__x_x_xxxxx__, CenterY, 1, 4, offsets[4], false, depth);
        _x_x_x_xxxxx___xx_x_x_x(jumpArea, 4, offsets[4], ___xx_x_x___x__xxxxxx_xx(4), true);

        // 父节点区域
        _xx__xxx__xx_xx____xx parentArea = new _xx__xxx__xx_xx____xx(
                centerBlock._x__x_______xx__x_xxx___ + gap,
                TopMargin,
                centerBlock._x_xxx_____x__x_xxx___x_ - _xx_x_xxx___xx__xxxxxxx_,
                centerBlock.___xx__xxxx______xxx____ - TopMargin
               );
        // Region 3 sits above the center block from the top margin, inset by half a gap on each
        // side, and is paged.
        LayoutRegion(parentArea, __x___x__xx___x___xx____.____x__x_xxxx_x__x___xx_, CenterY, _x__x_xx_xxx__x_x_xx_x_(parentArea._x_xxx_____x__x_xxx___x_), 3, offsets[3], true, depth);
        __xxxx_x_xx_____xxxx(parentArea, 3, offsets[3], ___xx_x_x___x__xxxxxx_xx(3), true);
        
        // 思考
        _xx__xxx__xx_xx____xx activeArea = new _xx__xxx__xx_xx____xx(
                centerBlock._x__x_______xx__x_xxx___ + _xx_x_xxx___xx__xxxxxxx_ * 2,
                centerBlock.___xx__xxxx______xxx____,
                centerBlock._x_xxx_____x__x_xxx___x_ - _xx_x_xxx___xx__xxxxxxx_ * 4,
                centerBlock._x___xx__xxx__xx_x_____
              );
        // Region 0 holds only the active thought, inside the center block inset by two gaps on
        // each side. The views map keeps the first view per id, so if the active thought also
        // appears in region 1, 4 or 3, that earlier view is the registered one, while its cell
        // becomes the region 0 cell.
        LayoutRegion(activeArea, __x___x__xx___x___xx____._______xxx_xx__xxx_xx_x, CenterY, 1, 0, 0, false, depth);
        // 兄弟节点区域
        if (_xxxx_xx_x___x_xxxx__x_._x_xxx_x_xxxxxxxxxx_x_x) {
            // Region 2 is laid out only when the inherited flag is set; it starts half a gap right
            // of the center block and has the same width formula as region 4.
            _xx__xxx__xx_xx____xx siblingArea = new _xx__xxx__xx_xx____xx(centerBlock._xx_xx_xxx_xxxxx_x__x_xx + gap, TopMargin, centerBlock._x__x_______xx__x_xxx___ - gap - _x_xx__xxx_x__x__xxxxxx._x__x_______xx__x_xxx___, sideHeight);
            LayoutRegion(siblingArea, __x___x__xx___x___xx____.____x____x_xxx_x_xx_xx__, CenterY, 1, 2, offsets[2], false, depth);
            _x_x_x_xxxxx___xx_x_x_x(siblingArea, 2, offsets[2], ___xx_x_x___x__xxxxxx_xx(2), false);
        }
        // The inherited point-type field is set to a new value built from (0, 0).
        _x_x__xxxx_xx___xxxx__x = new _xxxx____x_xxx___xx_xxxx(0, 0);
    }


    #endregion
}
