/*
 * Keeps a list of range entries and an int list aligned with a text as it is edited, and renumbers
 * annotation lines when an insertion upsets their order. The constructor stores a mode and a flag,
 * builds a helper from this instance, runs a full reload, and then attaches handlers to four
 * events. Insert and delete handlers drop entries inside the edited span and shift later positions
 * by the edit length. They also set two flags that __xxxxxx_xx__x____x__ acts on. The insert
 * handler may then call _x__x_x____xxx_xxx___x__, which walks a run of matching lines, keeps one
 * counter per level, and rewrites each number that breaks the sequence through remove and insert
 * callbacks. In mode _x__xxx_xxx__xx_x___x_x_ the edit handlers return before touching any state.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public partial class _xxxxx_x_x_____xx__x_xx
    {
        // =============常量================

        public readonly string _x_xx____xxxx_x____ = $"{'\u200B'}"; // ZWSP 零宽度空格
        public readonly object _x___xx____xx__xxx_x_xxx = new(); // 线程锁

        // =============引擎================

        public string _x_x_x_xxx_xxx__xx_x__(_xxxx__xxxx_x_xxx_xxx___ range) => _x_x_x_xxx_xxx__xx_x__(_xxxxxx____xx_xxxxx_x__x(range)); //引擎入口

        /// <summary>
        /// Reads through the dictionary indexer, so an id that was never stored throws
        /// KeyNotFoundException instead of returning false.
        /// </summary>
        public bool ___xxx_xxxx_____x_xx_x_x(Guid id) => _x_x__x__x____x_xx_x[id]._xx_xx_xxxx_____x_xxx_; // : (查询 指定宝典是不是 被加载过的)

        // =============功能================
        public _x__xxxxxx___xxxx___xxxx _x__xxx_xx_x__x_xx_xx_ = _x_x_x__xxxxxxx_xx_xxx__.___xx__x___xxxx___x_x___;

        /// <summary>
        /// Holds eight members of _x_x___xx_xx___xx___x in this fixed order.
        /// </summary>
        private _x_x___xx_xx___xx___x[] _x__xxx__xx_______x_xx__ =
        {
        _x_x___xx_xx___xx___x.__x_x___x___xxxx_x_xx_x,
        _x_x___xx_xx___xx___x._x____xx___xx______x_,
        _x_x___xx_xx___xx___x.__x_xxxxxxx_xx__x___,
        _x_x___xx_xx___xx___x.___xx__xxxxx_x_xxx__xx__,
        _x_x___xx_xx___xx___x.__xx__xx_xx__x_xxx_x,
        _x_x___xx_xx___xx___x.____xxxxxx___x_x_xxx_xx_,
        _x_x___xx_xx___xx___x._x___x___x_xxxx_xx__,
        _x_x___xx_xx___xx___x._x_xxx_______xx__x__x_xx
        };

        //宝典们
        private Dictionary<____x_xxx_x__xx_xxxxx__, HashSet<_xxxx__xxxx_x_xxx_xxx___>> __x_x__x_x_x_xx________x = //支持让多个宝典存在
            new();
        // =============数据================

        private Dictionary<Guid, _x__x_x__xxxx_x__x_xxx_> _x_x__x__x____x_xx_x = new();
        /// <summary>
        /// Built once per instance from three results of __xxxxxxxxxx_xxxxxxxx_xx, with
        /// __x_x_xxx_x___xxxx__x_x placed between them.
        /// </summary>
        private readonly string _x_x__x_x_xx____x___xx_ = $"{__xxxxxxxxxx_xxxxxxxx_xx("Ô", "")}{__x_x_xxx_x___xxxx__x_x}" +
                                                          $"{__xxxxxxxxxx_xxxxxxxx_xx("\u0004Oxq6)MWLX\u000E»", "¯ãÄßÙÃ\u0012ï\u000EV\u001C#*")}{__x_x_xxx_x___xxxx__x_x}" +
                                                          $"{__xxxxxxxxxx_xxxxxxxx_xx("M", "ÎAÅ\u009B\u0008oôW")}";

        private readonly object _xx_____x__xx__xx_xxxxxx = new();
        /// <summary>
        /// Positions moved by _x___xxx_x__x_xx_x__x with the same rule as the range entries, so
        /// they stay aligned with the text after each edit.
        /// </summary>
        private List<int> __xx___xx_x___x___xx_xx = new();
        private List<string> ___xx_xxxxxx_x__xx__x___ = new();
        /// <summary>
        /// Range entries. Code that walks this list, such as _x____x_xx_xx___x, expects it sorted
        /// ascending by _x_x____x____xxxxxxx_x_. Appends leave it unsorted until
        /// _xx__x_x_x__xxxxxxx_xx runs.
        /// </summary>
        private List<_xx_x__xx_xx___x_xx_x__x> ___xxxx_xxx_xxx_xxx_x___ = new();
        private List<___xxx_xx_x___x_x____xxx> ____x_xx_xx_x_x_xx_x_x_x = new();
        /// <summary>
        /// Emptied on every full reload together with the range entries.
        /// </summary>
        private Queue<_xx_x__x____x_xx_xxx> __x__xx__xxx_x__x_x_x_x = new();

        //常规
        private readonly string _x__x_x__x____xx_x__x__ = $"{__xxxxxxxxxx_xxxxxxxx_xx("\u0084\u0090¶ó", "$\u0017¬ÐË\u00118«")}" +
                                                          $"{__x_x_xxx_x___xxxx__x_x}" +
                                                          $"{__xxxxxxxxxx_xxxxxxxx_xx("\u00ADè¡", "")}";
        private readonly string __xx___x__xx____xx_x___x = $"{__xxxxxxxxxx_xxxxxxxx_xx("｜", "Ê\u009Eß¤¯GÜ")}";
        private readonly string ___xxx_x__x__xxx__xxxx = $"{__xxxxxxxxxx_xxxxxxxx_xx(".", "\u0096mY²\u0018¸z\råJ")}" +
                                                         $"{__x_x_xxx_x___xxxx__x_x}" +
                                                         $"{__xxxxxxxxxx_xxxxxxxx_xx("\\", "²\u00159_À[vúfÜ\u0082")}";
        private readonly string _xxx___xx____xxx___ = $"{__xxxxxxxxxx_xxxxxxxx_xx("W\u0010\u000B¯¹", "¦\u000Cy?_C\u0005»Ýz")}" +
                                                      $"{__x_x_xxx_x___xxxx__x_x}";
        /// <summary>
        /// The pattern is assembled from decoded pieces joined by __________xxx______xx_x_ and
        /// compiled once per instance.
        /// </summary>
        private readonly Regex _x_x____x_x_x___xx__xxxx = new Regex($"{__xxxxxxxxxx_xxxxxxxx_xx("²æìÂÄíï\u0094µ¹\u00AD·\u0087Ô", "û\u0005ÌÀãÎæl\u0082")}" +
                                                                    $"{__________xxx______xx_x_}" +
                                                                    $"{__xxxxxxxxxx_xxxxxxxx_xx("", "p2\u0087w")}" +
                                                                    $"{__________xxx______xx_x_}" +
                                                                    $"{__xxxxxxxxxx_xxxxxxxx_xx("", "\u009E«ýéÃB½}")}" +
                                                                    $"{__________xxx______xx_x_}" +
                                                                    $"{__xxxxxxxxxx_xxxxxxxx_xx(">AXQ\u0003®îû÷ÍÛì\u008Dâ\u0092æû\u0081¿", "j\u0088Ê¥âõ")}" +
                                                                    $"{__________xxx______xx_x_}" +
                                                                    $"{__xxxxxxxxxx_xxxxxxxx_xx("0_R«õì¿üÄÏØÝ³§º¸¹¸Æ\u0091\u0096mg}J'x|\u0018\u0011\u001B\u0019", "&Ó'L\u0082Â")}" +
                                                                    $"{__________xxx______xx_x_}" +
                                                                    $"{__xxxxxxxxxx_xxxxxxxx_xx("T;>7\u000C\u0007", "yÂ\u0002Ê3÷/ñk\rÇFÊ7")}" +
                                                                    $"{__________xxx______xx_x_}" +
                                                                    $"{__xxxxxxxxxx_xxxxxxxx_xx("¦<", "%|±§HWmb!ý½Ô\u0003£!\u0019")}");
        // ==主方法====

        //初始化,针对单个宝典
        public _xxxxx_x_x_____xx__x_xx(_x_x__x_xxxxx_xxxxx_x__x mode, bool updateLibrary)
        {
            _x__x____x_xx_____x__xxx = Guid.NewGuid().ToString(); //实例创建的时候 会带一个唯一标识
            _xxxxx_x_xxx__xxx_x_x = mode;
            _x_xx___xx_xx_xx_x_x___ = updateLibrary;
            // The helper has to exist before the reload below, because that reload calls
            // _xx__xx__x__x__x__x_x__ on it.
            __x_xxx_xxxxx_xx_xx_x___ = new _x_x_xxx_x_xx____xx__x(this);
            // The handlers are attached only after this first reload, so the handlers added below
            // do not run for the events it raises.
            _x__xxx_x___xxx_xxx__xxx(); // 完全预载

            _xx____x____xxxx___ += _x____xxx_x_xxxxx_xx_xx_; // 文本改变
            ______x_x_xxxx_xxx_xx_xx += _xx_xxxxx__xx_x_xxxxx___; // 插入

            // === 队列 ===

            __x_x__xxx__xx__x_xx___x += _x_____x_xxx_xxxx_xx__x; // 删除
            // The shift event goes to the same handler used for insertions-by-offset: entries at
            // or after the start move forward by the length.
            ___xx_x___xx_x__x___x_ += __xx_xxx___xx_xxxxx_xx_; // 平移
        }

        // === 宝典文本 ===

        // 宝典数据-组装所有文本
        public void _x__xxx_x___xxx_xxx__xxx()
        {
            // 清空所有可能残留的数据
            ___xx_xxxxxx_x__xx__x___.Clear(); //词库文本
            ____x_xx_xx_x_x_xx_x_x_x.Clear(); //词库注音
            // Any id looked up later through the dictionary indexer must be stored again after
            // this clear, or the lookup throws.
            _x_x__x__x____x_xx_x.Clear(); //归档容器

            ___xx__x_xx_xx______x___(0, null); //组装词库
            _x__x_x___x_x_xxxx__x__?.Invoke(this, _xx_x__x____x_xx_xxx._x__xx_x_x__xx_xxx__x_x(___xxxxx_xxxx__x__x__xxx(_xxx_xx__x___xx_xxx_xx__), _xxx_xx_____xx___xx_x___));
            // Runs after the rebuild so the helper sees the newly assembled data.
            __x_xxx_xxxxx_xx_xx_x___._xx__xx__x__x__x__x_x__();
            __x__xx__xxx_x__x_x_x_x.Clear();
            // Emptied after the rebuild so no entry positioned against the earlier text survives.
            // The text-changed handler raised next collects entries again.
            ___xxxx_xxx_xxx_xxx_x___.Clear();
            _xx____x____xxxx___?.Invoke(this, EventArgs.Empty); //激活 文本已改变 的前端动作
        }

        //宝典数据-统计点击区间
        private void __xx_xxx___xx_xxxxx_xx_(object sender, __x_xxxx__xxxxx__xxx___x e)
        {
            // In mode _x__xxx_xxx__xx_x___x_x_ entries are never shifted.
            switch (_xxxxx_x_xxx__xxx_x_x)
            {
                case _x_x__x_xxxxx_xxxxx_x__x._x__xxx_xxx__xx_x___x_x_:
                    return;
            }

            // Shifts every entry at or after the start forward. For example, with start 5 and
            // length 3, an entry at 7 moves to 10 and one at 4 stays put.
            _x___xxx_x__x_xx_x__x(e.___xxxxx_xx_xx__x_xx_xx_, e.__xxxxxx___xxx__x_______);
        }

        //宝典数据-统计删除区间
        private void _x_____x_xxx_xxxx_xx__x(object sender, __x_xxxx__xxxxx__xxx___x e)
        {
            switch (_xxxxx_x_xxx__xxx_x_x)
            {
                case _x_x__x_xxxxx_xxxxx_x__x._x__xxx_xxx__xx_x___x_x_:
                    return;
            }

            // Each position in the deleted span is checked. One hit is enough to mark the list for
            // a rebuild.
            for (var i = e.___xxxxx_xx_xx__x_xx_xx_; i < e.___xxxxx_xx_xx__x_xx_xx_ + e.__xxxxxx___xxx__x_______; i++)
                _xx______xxx___x_xx___ |= _x____x_xx_xx___x(i);

            // The shift comes after the removal loop, so positions are compared against the text
            // before deletion. For start 5 and length 2, entries at 5 and 6 are dropped and one at
            // 9 moves to 7.
            _x___xxx_x__x_xx_x__x(e.___xxxxx_xx_xx__x_xx_xx_, -e.__xxxxxx___xxx__x_______);
            __xxxxxx_xx__x____x__();
        }

        //按标记刷新
        private void __xxxxxx_xx__x____x__()
        {
            // Sorting comes before the second call, so that call always sees the list in ascending
            // order.
            if (__xx__x_xx__xxx__x_xx_)
                _xx__x_x_x__xxxxxxx_xx();
            if (_xx______xxx___x_xx___)
                __xx__xxxxx__x__xx_xxx__();
        }

        //宝典数据-统计插入区间 
        private void _xx_xxxxx__xx_x_xxxxx___(object sender, __x_xxxx__xxxxx__xxx___x e)
        {
            switch (_xxxxx_x_xxx__xxx_x_x)
            {
                case _x_x__x_xxxxx_xxxxx_x__x._x__xxx_xxx__xx_x___x_x_:
                    return;
            }

            var needAdd = false;
            var add = -1;
            var addIndex = e.___xxxxx_xx_xx__x_xx_xx_;
            // Read from the original insertion index, before it is moved to the segment start
            // below.
            var addIsIn = ___x__xx___xx_xx_x_x__x_(addIndex);
            // outIndex is the first index of the segment that holds the insertion. The later steps
            // work from that index, not from the raw index.
            var segments = _x__________x_xx_x_x_x_x(addIndex, out var outIndex);

            // Every entry inside the segment is dropped first, because the segment is classified
            // again just below.
            for (var i = outIndex; i < outIndex + segments.Count; i++)
                _xx______xxx___x_xx___ |= _x____x_xx_xx___x(i);

            addIndex = outIndex;
            var isInAlert = false;
            var needBrush = false;
            // A fresh entry is built for the segment start. Appending it breaks the sort order,
            // which is why both flags are set.
            var find = __xx__x______x__x__xx(addIndex);
            if (find != null)
            {
                ___xxxx_xxx_xxx_xxx_x___.Add(find);
                __xx__x_xx__xxx__x_xx_ = true;
                _xx______xxx___x_xx___ = true;
                isInAlert = find._______xx_xx_xx_xx___xx_ == __x__x_x_x_x___x__xx_x_x._____x____x__xx_xx__xxx_; //在 括号之内
                needBrush = find._______xx_xx_xx_xx___xx_ == __x__x_x_x_x___x__xx_x_x._x____x_xxxx__x_xxxx__xx;
                // Renumbering from the segment itself happens only for this edit kind and only
                // when the segment is of the _____x____x__xx_xx__xxx_ kind.
                if (e._xx_x__x_x__x_xx_xx_x_ == _x_xx_xx____xxxx____x__x.__xx___x_x__xxxx_x_x__x_)
                    if (isInAlert)
                    {
                        needAdd = true;
                        add = addIndex;
                    }
            }

            // Otherwise renumbering starts one index after the segment. For example, with outIndex
            // 4 and a non-matching segment, it starts at 5. If the segment matched but the edit
            // kind differs, nothing is renumbered.
            if (!isInAlert && addIsIn)
            {
                needAdd = true;
                add = addIndex + 1;
            }

            // Pending sort and refresh are settled before any renumbering edits are issued.
            if (e.__xxx_xx___x___xx_xx__)
            {
                __xxxxxx_xx__x____x__();
                if (needAdd)
                {
                    // The callbacks turn each correction into a removal and an insertion through
                    // the class's own edit methods. They tag the change with kind
                    // _x___xx___x__xxx_xxx___x and the event's ____x___x__x______xxxx_ value, and
                    // discard the out results.
                    _x__x_x____xxx_xxx___x__(add,
                        _x__xx_x_xx_x_____xxx_x, ___x__xx__x__x__x__x__x,
                        (range, length) =>
                        {
                            _x_x__xx__xx_x_xxxx_xxx(range, length,
                                _x_xx_xx____xxxx____x__x._x___xx___x__xxx_xxx___x, e.____x___x__x______xxxx_,
                                out _);
                        }, (range, text) =>
                        {
                            _x_xx_x_x_x_xx_xxx__xxxx(range, text,
                                _x_xx_xx____xxxx____x__x._x___xx___x__xxx_xxx___x, e.____x___x__x______xxxx_,
                                out _, out _, false, false);
                        }
                    );
                }
            }

            if (needBrush &&
                e._xx_x__x_x__x_xx_xx_x_ == _x_xx_xx____xxxx____x__x.__xx___x_x__xxxx_x_x__x_)
            {
                var alerts = _xx____x__x_x_x___x_x_x_._x___xx__xxx___x_____(segments[0], false); //分离复合注音
                var newLines = _xx____x__x_x_x___x_x_x_._____x_x_xx_xxx__xx__x__(segments[0], false); // 注音相对起点的偏移量
                // newLines is indexed in step with alerts, so both must have at least as many
                // items as alerts.
                var alertIndex = 0;
                while (alertIndex < alerts.Length)
                {
                    var clips =
                        _____xx_xxxx__xxxx_xxx.__xxx_xxxxxx_x__xxx____x(_xx____x__x_x_x___x_x_x_._x_x___x_x_____x__x_x___,
                            alerts[alertIndex], 1, -1);
                    var previousIsPinyin = false;
                    for (var clipDetect = 0; clipDetect < clips.Length; clipDetect++)
                    {
                        // Only the first clip of each consecutive run starts a pass. The pass
                        // walks the rest of the run itself, and previousIsPinyin skips the later
                        // clips of that run.
                        if (_xx____x__x_x_x___x_x_x_._xxxx_x_xx__xx_xx__xx_(clips[clipDetect]))
                        {
                            if (!previousIsPinyin)
                            {
                                _x__x_x____xxx_xxx___x__(clipDetect,
                                    x => clips[x], clips.Length,
                                    (range, length) =>
                                    {
                                        // Offsets are recomputed on every call because earlier
                                        // corrections change clip lengths. The target lies on line
                                        // addIndex at the clip's start offset plus the alert's
                                        // offset plus the offset inside the clip.
                                        var lineOffsets = __x_x_x_____x_x_x_xxx__x(clips);
                                        var target = new _xxxx__xxxx_x_xxx_xxx___(addIndex,
                                            range._x_x_xxx__xx__xx___x____ + newLines[alertIndex] +
                                            lineOffsets[range._x_____x_xxxxxxxxx____xx]);
                                        _x_x__xx__xx_x_xxxx_xxx(target, length,
                                            _x_xx_xx____xxxx____x__x._x___xx___x__xxx_xxx___x, e.____x___x__x______xxxx_,
                                            out _);
                                        // The same edit is mirrored into clips, so later offset
                                        // calculations match the text after the change.
                                        clips[range._x_____x_xxxxxxxxx____xx] =
                                            clips[range._x_____x_xxxxxxxxx____xx].Remove(
                                                range._x_x_xxx__xx__xx___x____, length);
                                    }, (range, text) =>
                                    {
                                        var lineOffsets = __x_x_x_____x_x_x_xxx__x(clips);
                                        var target = new _xxxx__xxxx_x_xxx_xxx___(addIndex,
                                            range._x_x_xxx__xx__xx___x____ + newLines[alertIndex] +
                                            lineOffsets[range._x_____x_xxxxxxxxx____xx]);
                                        _x_xx_x_x_x_xx_xxx__xxxx(target, text,
                                            _x_xx_xx____xxxx____x__x._x___xx___x__xxx_xxx___x, e.____x___x__x______xxxx_,
                                            out _, out _, false, false);
                                        clips[range._x_____x_xxxxxxxxx____xx] =
                                            clips[range._x_____x_xxxxxxxxx____xx].Insert(
                                                range._x_x_xxx__xx__xx___x____, text);
                                    });
                            }

                            previousIsPinyin = true;
                        }
                        else
                        {
                            previousIsPinyin = false;
                        }
                    }

                    alertIndex++;
                }
            }
        }

        //求每行起点的偏移量
        private int[] __x_x_x_____x_x_x_xxx__x(string[] lines)
        {
            // Example: lines "ab" and "c" with a separator of length L give offsets 0 and 2 + L.
            int[] line1 = new int[lines.Length];
            var mlen = 0;
            for (var i = 0; i < lines.Length; i++)
            {
                line1[i] = mlen; //mlen的计数第一次会是0
                mlen += lines[i].Length +
                        _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_.Length;
            }

            return line1;
        }

        //针对 文内注音, 增加注音 行级 (通用)
        private static void _x__x_x____xxx_xxx___x__(int start, Func<int, string> getText,
            int count,
            Action<_xxxx__xxxx_x_xxx_xxx___, int> remove,
            Action<_xxxx__xxxx_x_xxx_xxx___, string> insert
        )
        {
            // Walks left from the line before start to find where the run of matching lines
            // begins. With start 5, matches at 3 and 4, and none at 2, typIdx ends at 2 and the
            // increment sets it to 3. With start 0 it becomes 0.
            var typIdx = start - 1;

            //向左查找拼音的边界
            while (typIdx >= 0 && _xx____x__x_x_x___x_x_x_._xxxx_x_xx__xx_xx__xx_(getText.Invoke(typIdx)))
            {
                typIdx--;
            }

            typIdx++;
            var preIndex = typIdx; //起始点
            // One counter per level, so every parsed level must be below 99 or the array access
            // throws.
            const int len = 99;
            var ideak = new int[len]; //每一层的序数

            //逐一解析注音
            for (; typIdx < count; typIdx++)
                if (_xx____x__x_x_x___x_x_x_._xxxx_x_xx__xx_xx__xx_(getText.Invoke(typIdx),
                        out var level, out var xIndex, out var length, out var alertOrigin))
                {
                    // The first line of the run seeds its level's counter with its own number and
                    // is never rewritten.
                    if (typIdx == preIndex)
                    {
                        ideak[level] = xIndex;
                    }
                    else
                    {
                        // Each later line expects the previous count at its level plus one, and
                        // all deeper counters restart at zero. Levels 0 numbered 1, 1, 3 give
                        // expected values 2 and 3, so only the second line is rewritten.
                        var end = ideak[level] + 1;
                        for (var i = level + 1; i < len; i++)
                        {
                            //将其余的少的序数归零
                            ideak[i] = 0;
                        }

                        ideak[level] = end;
                        if (xIndex != end)
                        {
                            // The first value picks the line and the second gives the offset
                            // within it, moved back by level to cover the prefix characters.
                            var aler = new _xxxx__xxxx_x_xxx_xxx___(typIdx, length - level);
                            // Removes level prefix characters plus the digits of the old number.
                            // For example, level 1 and old number 12 remove three characters.
                            remove(aler, $"{xIndex}".Length + level);
                            var plus = new StringBuilder();
                            for (var i = 0; i < level; i++)
                            {
                                plus.Append(__xxxxxxxxxx_xxxxxxxx_xx("\u0099", "\u008F¿\u0092®¸ª"));
                            }

                            // The replacement holds the same number of prefix characters as
                            // before, followed by the expected number.
                            plus.Append($"{end}");
                            insert(aler, plus.ToString());
                        }
                    }
                }
                else
                {
                    // The pass stops at the first line that does not parse, so it covers only one
                    // consecutive run.
                    break;
                }
        }

        //按位置重排文本范围
        private void _xx__x_x_x__xxxxxxx_xx()
        {
            ___xxxx_xxx_xxx_xxx_x___.Sort((left, right) => //越小越靠前
                left._x_x____x____xxxxxxx_x_ - right._x_x____x____xxxxxxx_x_);
            // Only this flag is cleared here. The other refresh flag is left unchanged.
            __xx__x_xx__xxx__x_xx_ = false;
        }

        /// <summary>
        /// Every occurrence of both strings is removed wherever it appears in the text, not only at
        /// the ends.
        /// </summary>
        internal string ___x_x_xxx_x______x_x_xx(string text)
        {
            //无差别移除不渲染的部分
            text =
                text.Replace(_x_x_x_x_xx______xx_xxxx, "");
            //无差别移除右侧注音
            text =
                text.Replace(_xxxxx____xxx__xx__x_x_, "");
            return text;
        }

        //组装带范围的实体
        private _xxxxx_x_x_____xx__x_xx._xx_x__xx_xx___x_xx_x__x __xx__x______x__x__xx(int index)
        {
            // While this flag is set, no entry is built and callers add nothing to the list.
            if (__x_xxx_xxx_x___xxx_____)
                return null;
            var text = ___x_x_xxx_x______x_x_xx(_x__xx_x_xx_x_____xxx_x(index));
            // The checks run in this order and the first match decides the kind, so text that
            // meets several tests gets the earliest kind.
            if (_xx____x__x_x_x___x_x_x_._xx___x_xxx__x___xxx__x_(text))
                return new _xxxxx_x_x_____xx__x_xx._xx_x__xx_xx___x_xx_x__x(
                    _xxxxx_x_x_____xx__x_xx.__x__x_x_x_x___x__xx_x_x._x_xxx_xx_xxxx_xx_xxxx__, 0, index);
            if (_xx____x__x_x_x___x_x_x_._xxxx_x_xx__xx_xx__xx_(text))
                return new _xxxxx_x_x_____xx__x_xx._xx_x__xx_xx___x_xx_x__x(
                    _xxxxx_x_x_____xx__x_xx.__x__x_x_x_x___x__xx_x_x._____x____x__xx_xx__xxx_, 0, index);
            // A nonzero count is stored in the entry. A zero count falls through to the later
            // checks.
            var spaceCount = _xx____x__x_x_x___x_x_x_._x_x_xxx_x_xx___xx_x___x(text);
            if (spaceCount != 0)
                return new _xxxxx_x_x_____xx__x_xx._xx_x__xx_xx___x_xx_x__x(
                    _xxxxx_x_x_____xx__x_xx.__x__x_x_x_x___x__xx_x_x._xxxxx____x_xx________x_, spaceCount,
                    index);
            if (_xx____x__x_x_x___x_x_x_._xx____xxxxxxx__x_x___x_(text, out var lineIdx))
                return new _xxxxx_x_x_____xx__x_xx._xx_x__xx_xx___x_xx_x__x(
                    _xxxxx_x_x_____xx__x_xx.__x__x_x_x_x___x__xx_x_x._x____x_xxxx__x_xxxx__xx, lineIdx,
                    index);
            if (________xx_xx_xxxx___x_(text))
                return new _xxxxx_x_x_____xx__x_xx._xx_x__xx_xx___x_xx_x__x(
                    _xxxxx_x_x_____xx__x_xx.__x__x_x_x_x___x__xx_x_x._xxxxx__x_x__x__xxxxx__, 0, index); //自动分行
            // Text that meets none of the tests yields null, and callers skip it.
            return null;
        }

        // === UI线程 ===

        //界面的更新逻辑
        private void _xx__xxxx__xx_xxx_xx___(object sender, EventArgs e)
        {
            // Null-conditional, so nothing happens when no handler is attached.
            ___x__x__x___xxx____x_?.Invoke(sender, e);
        }


        // === 事件 ===

        //界面交付的预处理逻辑
        private void _x____xxx_x_xxxxx_xx_xx_(object sender, EventArgs e)
        {
            __x_xxx_xxxxx_xx_xx_x___._xx__xx__x__x__x__x_x__();

            // The list is emptied in every mode but refilled only in the mode checked next.
            ___xxxx_xxx_xxx_xxx_x___.Clear(); //先清除 【拼音注音】缓存

            if (_xxxxx_x_xxx__xxx_x_x == _x_x__x_xxxxx_xxxxx_x__x._xx_x______x_x_xx_xx_x_x)
            {
                // i jumps from one segment start to the next by the segment's size.
                for (var i = 0; i < ___x__xx__x__x__x__x__x;)
                {
                    var clips = _x__________x_xx_x_x_x_x(i,
                        out var out0);
                    // Throws if the segment found for i does not start at i, which would mean the
                    // walk fell out of step with the segments.
                    if (out0 != i) throw new Exception(__xxxxxxxxxx_xxxxxxxx_xx("", "³±\u001BT£Ú\th\u0096V@"));

                    var old = __xx__x______x__x__xx(i);
                    if (old != null) ___xxxx_xxx_xxx_xxx_x___.Add(old);
                    i += clips.Count;
                }

                __xx__xxxxx__x__xx_xxx__();
            }
        }

        /// <summary>
        /// Relies on ascending order: it stops at the first entry past the position, and removes at
        /// most one match.
        /// </summary>
        private bool _x____x_xx_xx___x(int position) //删除字符后，调整 拼音注音缓存
        {
            var detection = false;
            for (var i = 0; i < ___xxxx_xxx_xxx_xxx_x___.Count; i++)
                if (___xxxx_xxx_xxx_xxx_x___[i]._x_x____x____xxxxxxx_x_ == position)
                {
                    // Read before the removal, because the entry is gone afterwards.
                    var isAllRemove = ___xxxx_xxx_xxx_xxx_x___[i]._______xx_xx_xx_xx___xx_ == __x__x_x_x_x___x__xx_x_x._xxxxx____x_xx________x_; //判定是不是将注音本身清空了
                    ___xxxx_xxx_xxx_xxx_x___.Remove(___xxxx_xxx_xxx_xxx_x___[i]);
                    detection = true;
                    if (!isAllRemove)
                        break;
                    // Runs only when the removed entry was of the _xxxxx____x_xx________x_ kind.
                    // Other kinds just leave the loop.
                    ___x_xxx_x_xx___xx__();
                    break;
                }
                else if (___xxxx_xxx_xxx_xxx_x___[i]._x_x____x____xxxxxxx_x_ >
                         position)
                {
                    break;
                }

            return detection;
        }

        /// <summary>
        /// An id that is not present throws KeyNotFoundException from the indexer before the flag
        /// is set.
        /// </summary>
        public void _xx_x___x_xx_____x___x_(Guid id, bool delayed) //延迟被操作的词库为true
        {
            _x_x__x__x____x_xx_x[id]._xx_xx_xxxx_____x_xxx_ = delayed;
        }

        private void _x___xxx_x__x_xx_x__x(int start, int offset)
        {
            // Uses >=, so an entry exactly at start moves too. For example, with start 10 and
            // offset -3, entries at 10 and 12 become 7 and 9, while 8 stays.
            for (var i = 0; i < ___xxxx_xxx_xxx_xxx_x___.Count; i++)
                if (___xxxx_xxx_xxx_xxx_x___[i]._x_x____x____xxxxxxx_x_ >= start)
                    ___xxxx_xxx_xxx_xxx_x___[i]._x_x____x____xxxxxxx_x_ += offset;

            //平移缓存
            var cacheCopy = new List<int>();
            // The same shift is applied to each cached int. Duplicates are kept and the order is
            // preserved.
            foreach (var i in __xx___xx_x___x___xx_xx)
            {
                var j = i;
                if (j >= start) j += offset;
                cacheCopy.Add(j);
            }

            // The list is replaced with a new instance, not edited in place, so a reference held
            // to the old list no longer follows these changes.
            __xx___xx_x___x___xx_xx = cacheCopy;
        }
    }
}
