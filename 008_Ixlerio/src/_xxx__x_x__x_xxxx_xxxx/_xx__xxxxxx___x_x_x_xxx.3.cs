using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text.Json;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx;

public partial class _xx__xxxxxx___x_x_x_xxx
{
    public __xx_x____xxxxxx_xx___x_ __x__xx____x_____xx_xx__(_x_x_x_x_xxx_x__x__x_ location)
    {
        if (location == null || location.____xx_xxxxxx_x_xxx_x_xx >= _xx___xx___xx_xx_x___xx)
        {
            return __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x;
        }
        int lineIndex = location.____xx_xxxxxx_x_xxx_x_xx;
        int itemIndex = location._xxxx_x_x____x_xxx_xx___;
        if (itemIndex < 0)
        {
            return __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x;
        }
        if (!location.__xx__xxx__x__x_xxx_xx_x)
        {
            return new __xx_x____xxxxxx_xx___x_(lineIndex, itemIndex);
        }
        int offset = 0;
        string lineText = ____x_xx_x____xxx__xxxx_(lineIndex);
        List<_xx__xxxxxx___x_x_x_xxx._xxx_x_____xxx_xxxx_x_> items;
        if (location._x_xxx_xxxx___xxx____xx != null)
        {
            int? cellIndex = location._x_xxx_xxxx___xxx____xx;
            if (cellIndex.HasValue)
            {
                int? partIndex = location.__xx_xx____x_xx_x_x__x__;
                if (partIndex.HasValue)
                {
                    int[] cellOffsets = _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(lineText, excludeParent: false);
                    if (cellOffsets.Length <= location._x_xxx_xxxx___xxx____xx.Value)
                    {
                        return __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x;
                    }
                    offset += cellOffsets[location._x_xxx_xxxx___xxx____xx.Value];
                    string text = _xxxxx_x___xx___xx_____x.__x_x_xxx_x_xxxx___xx_x_(lineText, excludeParent: false)[location._x_xxx_xxxx___xxx____xx.Value];
                    if (location.__xx_xx____x_xx_x_x__x__.Value > 1)
                    {
                        MatchCollection matchCollection = _xxxxx_x___xx___xx_____x.___x__x_x_xxx_xx____x__x.Matches(text);
                        if (matchCollection.Count <= location.__xx_xx____x_xx_x_x__x__.Value - 2)
                        {
                            return __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x;
                        }
                        int index = matchCollection[location.__xx_xx____x_xx_x_x__x__.Value - 2].Groups[1].Index + _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx.Length;
                        offset += index;
                        lineText = text.Substring(index);
                    }
                    else
                    {
                        lineText = text;
                    }
                }
            }
        }
        items = __x___x___xxxxx_xx_x_xx_(lineText, ____x_xxxxxxx___x____x__(lineIndex), listItem: true);
        if (itemIndex >= items.Count)
        {
            if (!_____xx____x______x__x_x(lineIndex))
            {
                return __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x;
            }
            int[] cellOffsets = _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(lineText, excludeParent: false);
            return new __xx_x____xxxxxx_xx___x_(lineIndex, cellOffsets[^2]);
        }
        if (itemIndex > 0 && items[itemIndex - 1]._x___x____x____x_______x != '\n')
        {
            return new __xx_x____xxxxxx_xx___x_(lineIndex, items[itemIndex - 1].__xx_xx_x_______xxxxxxx_ + 1 + offset);
        }
        return new __xx_x____xxxxxx_xx___x_(lineIndex, items[itemIndex].__xx_xx_x_______xxxxxxx_ + offset);
    }

    public _x_x_x_x_xxx_x__x__x_ _x__xx___xx_xx___(__xx_x____xxxxxx_xx___x_ position, bool byItem)
    {
        if (position == __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x)
        {
            return null;
        }
        int lineIndex = position.__xx__xxx___x__x_x_____;
        int column = position._xx___x__x___x__x_x_____;
        _x_x_x_x_xxx_x__x__x_ location = new _x_x_x_x_xxx_x__x__x_
        {
            __xx__xxx__x__x_xxx_xx_x = byItem,
            ____xx_xxxxxx_x_xxx_x_xx = lineIndex
        };
        if (!byItem)
        {
            location._xxxx_x_x____x_xxx_xx___ = column;
            return location;
        }
        string lineText = ____x_xx_x____xxx__xxxx_(lineIndex);
        if (_____xx____x______x__x_x(lineIndex))
        {
            int[] cellOffsets = _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(lineText, excludeParent: false);
            string[] cells = _xxxxx_x___xx___xx_____x.__x_x_xxx_x_xxxx___xx_x_(lineText, excludeParent: false);
            location._x_xxx_xxxx___xxx____xx = _xxxxx_x___xx___xx_____x._x_xx_xx_xx_xxx__x___x__(cellOffsets, column);
            column -= cellOffsets[location._x_xxx_xxxx___xxx____xx.Value];
            string cellText = cells[location._x_xxx_xxxx___xxx____xx.Value];
            string[] parts = __x___xx_x_x_xxx__x_xxx._xx__x_xxx___xxx_x_x_(_xxxxx_x___xx___xx_____x.___x__x_x_xxx_xx____x__x, cellText, 1, -1);
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (column <= part.Length)
                {
                    location.__xx_xx____x_xx_x_x__x__ = i + 1;
                    lineText = parts[i];
                    break;
                }
                column -= part.Length + _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx.Length;
            }
        }
        List<_xx__xxxxxx___x_x_x_xxx._xxx_x_____xxx_xxxx_x_> items = __x___x___xxxxx_xx_x_xx_(lineText, ____x_xxxxxxx___x____x__(lineIndex), listItem: true);
        for (int j = 0; j < items.Count; j++)
        {
            if (items[j].__xx_xx_x_______xxxxxxx_ >= column)
            {
                location._xxxx_x_x____x_xxx_xx___ = j;
                return location;
            }
        }
        location._xxxx_x_x____x_xxx_xx___ = items.Count;
        return location;
    }

    public __xx_x____xxxxxx_xx___x_ _xxxx_x_xxx__xxx__xx__(int offset)
    {
        return ___xxxxxx_xxx____xxx_x_x(__xxxx____xxxxxx__xxx_, offset, normalize: true);
    }

    private int _______xxx___xx_xxx_x_xx(List<string> lines, int firstLine, __xx_x____xxxxxx_xx___x_ position)
    {
        int lineCount = position.__xx__xxx___x__x_x_____ - firstLine;
        int result = position._xx___x__x___x__x_x_____;
        for (int i = 0; i < lineCount; i++)
        {
            result += lines[i].Length + 1;
        }
        return result;
    }

    public __xx_x____xxxxxx_xx___x_ _xx_x_xx_xx_x_x_xxxxx_x(__xx_x____xxxxxx_xx___x_ position, SnapMode direction, bool skipPrefixes, bool textOption = false, bool allowInside = false, bool skipOption = false)
    {
        return __xx_x__x_xxx_x_x____xx_(position, direction, skipPrefixes, textOption, allowInside, skipOption, new HashSet<__xx_x____xxxxxx_xx___x_>(), new HashSet<__xx_x____xxxxxx_xx___x_>());
    }

    private __xx_x____xxxxxx_xx___x_ __xx_x__x_xxx_x_x____xx_(__xx_x____xxxxxx_xx___x_ position, SnapMode direction, bool skipPrefixes, bool textOption, bool allowInside, bool skipOption, HashSet<__xx_x____xxxxxx_xx___x_> visitedBackward, HashSet<__xx_x____xxxxxx_xx___x_> visitedForward)
    {
        __xx_x____xxxxxx_xx___x_ original = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(position, 0);
        bool repeated = false;
        if (direction == SnapMode.__x____x____xx__x__x_x__)
        {
            if (visitedBackward.Contains(position))
            {
                repeated = true;
            }
            else
            {
                visitedBackward.Add(position);
            }
        }
        else if (visitedForward.Contains(position))
        {
            repeated = true;
        }
        else
        {
            visitedForward.Add(position);
        }
        if (repeated)
        {
            throw new Exception(__xx_x__xx___xxx__xx_x("÷ÉÃßÙ¥¿·\u008D\u0085\u009F\u009A¥\u0093wbfpOIg[H&8?93F\u0005\u0015\u0008¢íõãûÆØÖÞá¡¡°´\u008A\u0082\u0086\u009C!zjuhVX[V.g", "6\u0014J\r\u007F0A¶ãGË]") + $"{position}" + __xx_x__xx___xxx__xx_x("F", "BS>\u0092\u0091ê5óä") + $"{direction}" + __xx_x__xx___xxx__xx_x("*", "\u0085î\u001Bz¹£)") + $"{skipPrefixes}");
        }
        if (position == __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x)
        {
            return position;
        }
        if (position.__xx__xxx___x__x_x_____ < 0)
        {
            throw new Exception(__xx_x__xx___xxx__xx_x("UM\\PTV\"m82\u000C\u000CP\u0019\u000Bèîöè\u0081", "") + $"{position.__xx__xxx___x__x_x_____}");
        }
        if (position.__xx__xxx___x__x_x_____ >= _xx___xx___xx_xx_x___xx)
        {
            position = new __xx_x____xxxxxx_xx___x_(_xx___xx___xx_xx_x___xx - 1, ___x_xx___xx_x__xxx_x__[_xx___xx___xx_xx_x___xx - 1].Length);
        }
        __xx_x____xxxxxx_xx___x_ result = ___xxxxxx_xxx____xxx_x_x(new __xx_x____xxxxxx_xx___x_(position.__xx__xxx___x__x_x_____, 0), position._xx___x__x___x__x_x_____, normalize: true);
        string lineText = ____x_xx_x____xxx__xxxx_(result.__xx__xxx___x__x_x_____);
        bool isCode = ____x_xxxxxxx___x____x__(position.__xx__xxx___x__x_x_____) || _xxxxx_x___xx___xx_____x._xx__xx_xxx_xx____x_xxxx(lineText);
        if (!_xx_x_xxx__xxx_xx__x_x_._x__x_x___xxxx___x_x_)
        {
            int indent = _xxxxx_x___xx___xx_____x._xx_xx___xxx_xxx__x___x(lineText);
            if (indent > result._xx___x__x___x__x_x_____)
            {
                if (direction == SnapMode.__x____x____xx__x__x_x__ && result.__xx__xxx___x__x_x_____ > 0)
                {
                    result = ___xxxxxx_xxx____xxx_x_x(new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, 0), -1, normalize: true);
                }
                result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, indent);
            }
        }
        if (skipPrefixes && ____xx___x_____x_x__x_xx)
        {
            int prefixLength = _xxxxx_x___xx___xx_____x.___x_xxx_x_xxx_xx__xxxxx(lineText);
            string maskedText = _xxxxx_x___xx___xx_____x._xxxx__x___x_xxx__x__x__(lineText.Replace(_xxxxx_x___xx___xx_____x._x_x___xxx_xx__xxx_xx_x, '~'));
            if (prefixLength > 0 && result._xx___x__x___x__x_x_____ < prefixLength)
            {
                if (direction == SnapMode.__x____x____xx__x__x_x__ && result.__xx__xxx___x__x_x_____ > 0 && !_xxx_x_x___xx_____xxx_x(result.__xx__xxx___x__x_x_____ - 1, inList: true))
                {
                    result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____ - 1, ____x_xx_x____xxx__xxxx_(result.__xx__xxx___x__x_x_____ - 1).Length);
                    return __xx_x__x_xxx_x_x____xx_(result, SnapMode.__x____x____xx__x__x_x__, skipPrefixes, textOption, allowInside, skipOption, visitedBackward, visitedForward);
                }
                result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, prefixLength);
            }
            else if (_xxxxx_x___xx___xx_____x._x_____xxxxx_xxx____x_(lineText) || _xxxxx_x___xx___xx_____x._x_xx_xx___x_____x_xxxxx(lineText) || _xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(lineText))
            {
                if (result._xx___x__x___x__x_x_____ > 0)
                {
                    if (direction == SnapMode.__x____x____xx__x__x_x__)
                    {
                        result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, 0);
                    }
                    else
                    {
                        result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____ + 1, 0);
                    }
                }
            }
            else if (maskedText.Contains(_xxxxx_x___xx___xx_____x._x_x___xxx_xx__xxx_xx_x))
            {
                if (result._xx___x__x___x__x_x_____ > 0 && result._xx___x__x___x__x_x_____ < maskedText.Length && maskedText[result._xx___x__x___x__x_x_____] == _xxxxx_x___xx___xx_____x._x_x___xxx_xx__xxx_xx_x)
                {
                    if (direction == SnapMode.__x____x____xx__x__x_x__ || direction == default)
                    {
                        result = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(result, -1);
                    }
                    else
                    {
                        result = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(result, 1);
                    }
                }
            }
            else
            {
                List<_x_xxxx_x___xxxx__xx__x_> tokens = _xxxxxx_xx___x_x__x_xx_(lineText, ____x_xxxxxxx___x____x__(result.__xx__xxx___x__x_x_____), _____xx____x______x__x_x(result.__xx__xxx___x__x_x_____));
                int openEnd = int.MaxValue;
                int closeStart = int.MaxValue;
                foreach (_x_xxxx_x___xxxx__xx__x_ token in tokens)
                {
                    if (token._x_xx_x__x__xx_x_x_xxx == _xxxx_x__x_x__x_x_x_xx.___x________xx_____xxx_x)
                    {
                        if (token.__xx__x_xxx__xxx_x_xxx_)
                        {
                            openEnd = token._x_xx_xx__x_xxxxx_xxx_xx;
                            continue;
                        }
                        closeStart = token._x_xx_xx__x_xxxxx_xxx_xx;
                        if (openEnd < result._xx___x__x___x__x_x_____ && closeStart > result._xx___x__x___x__x_x_____)
                        {
                            result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, (direction == SnapMode.__x____x____xx__x__x_x__ || direction == default) ? openEnd : closeStart);
                            if (result._xx___x__x___x__x_x_____ >= lineText.Length)
                            {
                                if (result.__xx__xxx___x__x_x_____ < _xx___xx___xx_xx_x___xx - 1)
                                {
                                    result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____ + 1, 0);
                                    return __xx_x__x_xxx_x_x____xx_(result, SnapMode.__x___xxxx_x_xxxxxxxx_, skipPrefixes, textOption, allowInside, skipOption, visitedBackward, visitedForward);
                                }
                                result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, openEnd);
                            }
                        }
                    }
                    else if (token._x_xx_x__x__xx_x_x_xxx == _xxxx_x__x_x__x_x_x_xx._xxxxxx_xx__xxxx____x__x && token.__xx__x_xxx__xxx_x_xxx_ && token._x_xx_xx__x_xxxxx_xxx_xx == result._xx___x__x___x__x_x_____)
                    {
                        if (direction == SnapMode.__x____x____xx__x__x_x__ || direction == default)
                        {
                            result = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(result, -1);
                        }
                        else
                        {
                            result = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(result, 1);
                        }
                    }
                }
            }
        }
        else if (result._xx___x__x___x__x_x_____ == 0 && !_x__x_xxxxxx_x_____xxx_(result, escape: true, false))
        {
            return result;
        }
        int adjusted = -1;
        WelreLio._x__xx_________xxx___x_._x_x_____xxxxx_x__xx_x_x.___x__xx_x_x____xxx_xx.___xx_x_x_x__xx____xx_x_(lineText, delegate(int start, int length)
        {
            _xxx_xx__x_x_xxx_xxx__x_(start, length, result._xx___x__x___x__x_x_____, direction, out adjusted, false);
            if (adjusted != -1)
            {
                result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, adjusted);
            }
        });
        if (!isCode && ____xx___x_____x_x__x_xx)
        {
            _xxxxx_x___xx___xx_____x.__x_x___x___xxxxx___xxx_(lineText, textOption, delegate(int start, int length, string match)
            {
                bool inCell = _____xx____x______x__x_x(position.__xx__xxx___x__x_x_____) && !_x__xx_x_x_xx__xx_xx__x(position, position) && _xxxxx_x___xx___xx_____x.__x__x_xxxx_xxxxx_xxxx_x.IsMatch(match);
                _xxx_xx__x_x_xxx_xxx__x_(start, length, result._xx___x__x___x__x_x_____, direction, out adjusted, inCell);
                if (adjusted != -1)
                {
                    result = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, adjusted);
                }
            });
        }
        if (!allowInside)
        {
            __xx_x____xxxxxx_xx___x_ startPosition = result;
            int step = ((direction == SnapMode.__x___xxxx_x_xxxxxxxx_) ? 1 : (-1));
            int attempts = 0;
            bool widened;
            __xx_x____xxxxxx_xx___x_ lowerBound;
            __xx_x____xxxxxx_xx___x_ upperBound;
            if (direction == default)
            {
                widened = false;
                lowerBound = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, 0);
                upperBound = new __xx_x____xxxxxx_xx___x_(result.__xx__xxx___x__x_x_____, lineText.Length);
            }
            else
            {
                widened = true;
                lowerBound = __xxxx____xxxxxx__xxx_;
                upperBound = _____x__xxx__x_x___x_xx_;
            }
            while (____xxx_x_xxxx_xx_x_x_xx(result, escape: false, skipOption))
            {
                if (attempts > 1)
                {
                    if (widened)
                    {
                        _xxx____xxx__xx_xx_xx_x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx_x__xx___xxx__xx_x("Gj|wOS\u000ESU-.q9\u007F\u0010\u000C\u0018\u0012æ©àûÿÆÉ\u0093Ü®ºïµ¨\u0096\u0098\u009D\u008B!%/skAYFQ)))u5\u0010J\u001E\r\u000B¦âò»ÀÆÅÙÚ¶", "\u0008#\u008DK»³")));
                        return __xxxx____xxxxxx__xxx_;
                    }
                    widened = true;
                    attempts = 0;
                    lowerBound = __xxxx____xxxxxx__xxx_;
                    upperBound = _____x__xxx__x_x___x_xx_;
                }
                result = ___xxxxxx_xxx____xxx_x_x(result, step, normalize: true);
                if (result <= lowerBound || result >= upperBound)
                {
                    if (!____xxx_x_xxxx_xx_x_x_xx(result, escape: false, skipOption))
                    {
                        break;
                    }
                    step *= -1;
                    result = startPosition;
                    attempts++;
                }
            }
        }
        if (result != original)
        {
            return __xx_x__x_xxx_x_x____xx_(result, direction, skipPrefixes, textOption, allowInside, skipOption, visitedBackward, visitedForward);
        }
        return result;
    }

    public bool _x__xx_______x___xx_xx(__x_x_xxxx___x_xx____xxx target, out string text)
    {
        text = null;
        _xx_____xxxx_xx__x_x__ outline;
        if (!_xxx_x_xx__x__xxx__x_x_(target._x__xxxx__xxx_xx____x_, out outline, out text, SnapMode.______x_x__x___x_xxx, exact: true))
        {
            _xxx_x_xx__x__xxx__x_x_(target.__x__x____xxxxx___xxx, out outline, out text, SnapMode.______x_x__x___x_xxx, exact: true);
        }
        if (text != null)
        {
            return true;
        }
        return false;
    }

    internal List<_x_xxxx_x___xxxx__xx__x_> _xxxxxx_xx___x_x__x_xx_(string text, bool isCode, bool inTable)
    {
        int contentStart = 0;
        int contentEnd = 0;
        _x_xxxxx__x_x__x_xx_x__x blockKind = (isCode ? _x_xxxxx__x_x__x_xx_x__x.Code : _xxxxx_x___xx___xx_____x.__x_x__x_xxx_x_x_____xxx(text, inTable, out _x__x__xxxxxx_x__xxxx___ _, out contentStart, out contentEnd, out int _, new Func<_x_xxxxx__x_x__x_xx_x__x, _x__x__xxxxxx_x__xxxx___>(_xxx_xxx_x_x_x_xxxx__xxx)));
        return _xxxxx_x___xx___xx_____x._xx____x_x____xxxxxx_xx(text, blockKind, contentStart, contentEnd, ___xxxxxx_x_____x_____xx, includeDepth: ___x_xxxxxxx_x_xx___x_xx != __x_x__x_xx_xxxxxx___x_.____x_xxxxx__x__xxx__xxx, returnToLineStart: false);
    }
}
