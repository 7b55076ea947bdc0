/*
 * Turns a list of items of type _xx_x_x_xxx__x___xxxx, and single block kinds of _x__x__xxx_xx___,
 * into string fragments. Each item carries a kind (_xxx_xx_xx_x__x_xx__x_x_), a boolean flag
 * (_x____x_x____xxxx__xx__x) and an integer field (___xx_xxxxx_xx_x_xx_x__x), and most methods
 * pick a fixed string from the kind and the flag. _____x_______xxx_____x filters the list by the
 * integer field and the flag. __x___xxxxx_x_x_xx__xx__ pairs a flagged item with its unflagged
 * counterpart by counting nesting depth. It then returns the nearest earlier flagged item of a
 * second kind. _xxxxxxx__xxx_x___x_x fills some fragments with the item's own text, a partner's
 * text or re-serialized JSON, and the block-kind methods map list and heading kinds to strings or
 * prefixes.
 */
using System;
using System.Collections.Generic;
using Ixlerio.__x_x__x__x_____xx_____.____x__x__;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public partial class __________x____x__xx__x
    {
        /// <summary>
        /// Returns, in list order, every item whose integer field equals the given number and whose
        /// flag equals the given bool. The first pass counts matches so the array can be sized
        /// exactly, and the second pass fills it. An empty list or no matches gives a zero-length
        /// array, and a null list throws when the foreach starts.
        /// </summary>
        _xx_x_x_xxx__x___xxxx[] _____x_______xxx_____x(List<_xx_x_x_xxx__x___xxxx> _____xx_xxxxxxx___x__xx, int _________xxxx__x_xx_x_, bool _xx_x___x_x___xx__x_xxx_)
        {
            var pos = 0;
            foreach (var __________x__x___xx_x_xxx in _____xx_xxxxxxx___x__xx)
            {
                if (__________x__x___xx_x_xxx.___xx_xxxxx_xx_x_xx_x__x == _________xxxx__x_xx_x_ && __________x__x___xx_x_xxx._x____x_x____xxxx__xx__x == _xx_x___x_x___xx__x_xxx_) pos++;
            }
            var x_x___xxxxx_x_x_x___x_x = new _xx_x_x_xxx__x___xxxx[pos];
            // pos counted matches in the first pass and is reused here as the write index, so it
            // must start again at zero or the fill would run past the end of the array.
            pos = 0;
            foreach (var __________x__x___xx_x_xxx in _____xx_xxxxxxx___x__xx)
            {
                if (__________x__x___xx_x_xxx.___xx_xxxxx_xx_x_xx_x__x == _________xxxx__x_xx_x_ && __________x__x___xx_x_xxx._x____x_x____xxxx__xx__x == _xx_x___x_x___xx__x_xxx_) x_x___xxxxx_x_x_x___x_x[pos++] = __________x__x___xx_x_xxx;
            }

            return x_x___xxxxx_x_x_x___x_x;
        }
        /// <summary>
        /// Works only on items of kind ___x__xxx_x__xx__xxx__, treating flagged items as openers
        /// and unflagged ones as closers. num is the running depth: it goes up on each opener and
        /// records the depth at which the given item opens, and it goes down on each closer. The
        /// first closer that takes the depth below that recorded value is the partner. For example,
        /// in opener A, target opener, closer, closer, the depth runs 1, 2 (recorded), 1, so the
        /// first closer is picked. With target opener, inner opener, closer, closer, it runs 1
        /// (recorded), 2, 1, 0, so the second closer is picked.
        /// </summary>
        _xx_x_x_xxx__x___xxxx? __x___xxxxx_x_x_xx__xx__(_xx_x_x_xxx__x___xxxx _x__xx_x_x__x_____xxx___, List<_xx_x_x_xxx__x___xxxx> _x__xx_x__xx__x____)
        {
            _xx_x_x_xxx__x___xxxx? __x___xxxxx_x_x_xx__xx___ = null;
            var num = 0;
            // Starts at -1 so that, until the given item has been seen, a closer only stops the
            // scan once the depth reaches -2.
            var x____xx__x_xx_x_xxx__ = -1;
            for (var i = 0; i < _x__xx_x__xx__x____.Count; i++)
            {
                var _x_xxxx__x_xx_ = _x__xx_x__xx__x____[i];
                if (_x_xxxx__x_xx_._xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.___x__xxx_x__xx__xxx__)
                {
                    if (_x_xxxx__x_xx_._x____x_x____xxxx__xx__x)
                    {
                        num++;
                        if (_x_xxxx__x_xx_.Equals(_x__xx_x_x__x_____xxx___)) x____xx__x_xx_x_xxx__ = num;
                    }
                    else
                    {
                        num--;
                        if (num < x____xx__x_xx_x_xxx__)
                        {
                            __x___xxxxx_x_x_xx__xx___ = _x_xxxx__x_xx_;
                            break;
                        }
                    }
                }
            }

            // When no closer took the depth below the recorded value, a message is sent through
            // __x_x_xxxx__xx__x_xx_ and null is returned without searching further.
            if (__x___xxxxx_x_x_xx__xx___ == null)
            {
                __x_x_xxxx__xx__x_xx_.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x________xx___x_xxxxx_x("³\u009Dmgw}\0SA\u0015Z*$5x:\u0008\tT\u0008òèþ·øÉÍÔ", "â¸\u007FÚÙdoÇÈ\u0016½")));
                return null;
            }

            // Walks backward from the item just before the partner, which IndexOf locates by its
            // first equal occurrence. It returns the nearest flagged item of kind
            // ________xx_xxx__x__x, and that item can lie between the given item and its partner.
            for (var i = _x__xx_x__xx__x____.IndexOf(__x___xxxxx_x_x_xx__xx___.Value) - 1; i >= 0; i--)
            {
                if (_x__xx_x__xx__x____[i]._xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.________xx_xxx__x__x && _x__xx_x__xx__x____[i]._x____x_x____xxxx__xx__x) return _x__xx_x__xx__x____[i];
            }

            // Reached only when no flagged item of that kind precedes the partner, so the caller
            // receives null after the message.
            __x_x_xxxx__xx__x_xx_.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x________xx___x_xxxxx_x("", "\u0095ÝA\u001F")));
            return null;
        }
        /// <summary>
        /// Chooses a fragment from the item's kind and flag, and for some kinds fills in data.
        /// Seven kinds return one of two fixed strings depending on the flag. Kinds with no branch
        /// here, and the last three kinds when their flag condition fails, all fall through to an
        /// empty string.
        /// </summary>
        string _xxxxxxx__xxx_x___x_x(_xx_x_x_xxx__x___xxxx _x_x___xx_x_x__xx______, _xx_x_x_xxx__x___xxxx? __x_x__x_x_xxx_x__xx_xx_, int _xxx_xxx_x_x__x___x, Ixlerio.__x_x__x__x_____xx_____._____xx___xx_xx_xx_xxx __xx_x_xx________xx_x_x, string ___x_xxxx_x_x__xxxx_x_xx, string ___x__x_x__xxx_xxx__x_, Func<string, bool> __x___xxxxx___x__xxx_x_x)
        {
            var _xxx_xx_xx_x__x_xx__x_x_ = _x_x___xx_x_x__xx______._xxx_xx_xx_x__x_xx__x_x_;
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._______xxxxx__xxx_____xx)
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("\u0006#v", "d²\u00A0\u0082") : _x________xx___x_xxxxx_x("is\u0001T", "ÕÒo=ü\u008DÏ");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_x_____x____xxx____x)
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("\u001AD\n", "\u0091Î\u0007¾óº½") : _x________xx___x_xxxxx_x("2:u\u001D", "á»*FQvM\u008C°*·Ãe");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.__x_xxx_x____x___xx_x)
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("{;k", "¶»\u0097=+_t_~") : _x________xx___x_xxxxx_x("\u00AD·ê\u0098", "");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.____xx_xxx____x_xx__x___)
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("\u00053y", "") : _x________xx___x_xxxxx_x("\u0097\u009DÊþ", "9\u0010pñ3;Êh<");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_x_x__x_xx______x_x_x_)
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("6rw{C\u0013", "\u0093ãs\u001F$ø[") : _x________xx___x_xxxxx_x("", "sdï\u000CÓ\u0088q\u009F");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_xxx_x_x___xxx_xx__)
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("};:&c", "") : _x________xx___x_xxxxx_x("\0l9$(a", "");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x__x_________x___x__x_x)
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("V\u0002\r\u001D¸", "ú<Sß\u0019sZ\\L") : _x________xx___x_xxxxx_x("*2W^P\u0007", "");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x___x_x__x__x__xxx_xx__)
            {
                var ____xx_xx_x__x___xxxx = "";
                // The extra fragment is added only when a predicate is supplied and returns true
                // for the item's _x_xxxxx__x__x____x_xxxx value; a null predicate is treated as
                // false.
                if (__x___xxxxx___x__xxx_x_x != null && __x___xxxxx___x__xxx_x_x(_x_x___xx_x_x__xx______._x_xxxxx__x__x____x_xxxx)) ____xx_xx_x__x___xxxx = _x________xx___x_xxxxx_x("", "");
                return _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("£Ç\u008DÜÉ§¯íõ", "FÞ\u0093æ") + _x_x___xx_x_x__xx______._x_xxxxx__x__x____x_xxxx + _x________xx___x_xxxxx_x("\u0088", "") + ____xx_xx_x__x___xxxx + _x________xx___x_xxxxx_x("ô", "") : _x________xx___x_xxxxx_x("\u00A0\u008CË\u008F", "þ\u0093a¨\u001D+v¶");
            }
            // Only flagged items of this kind are handled, and an unflagged one reaches the
            // empty-string return at the end.
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_xxx__x_xx_xxx_____xx && _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x)
            {
                // When the item's text starts with the given prefix, the prefix is cut off and
                // ___x__x_x__xxx_xxx__x_ is put in its place. For example, prefix "ab" and text
                // "abcd" leave "cd" after the replacement string. A null prefix skips this and
                // wraps the full text.
                if (___x_xxxx_x_x__xxxx_x_xx != null && _x_x___xx_x_x__xx______.__x_xx__xxx_xxxxx_x_x_.StartsWith(___x_xxxx_x_x__xxxx_x_xx))
                {
                    var x_x_x__x_x___xxxx = _x_x___xx_x_x__xx______.__x_xx__xxx_xxxxx_x_x_.Substring(___x_xxxx_x_x__xxxx_x_xx.Length);
                    return _x________xx___x_xxxxx_x("", "Ð\u0090\u001Bx5") + ___x__x_x__xxx_xxx__x_ + x_x_x__x_x___xxxx + _x________xx___x_xxxxx_x("", "ê\u000FÑ\u009B×");
                }
                return _x________xx___x_xxxxx_x("", "\tÛÏ;×©q\u009C¡º(\u00ADÇ8") + _x_x___xx_x_x__xx______.__x_xx__xxx_xxxxx_x_x_ + _x________xx___x_xxxxx_x("\u0003\u0008\\BD(.o{\u0004\u000E\u001D\u0005\u0010âó«¸öÈÁÝÕ§òð¡»\u0097\u0098\u009A\u0099ce=vrLK]\0#';\"2\tPPV¾", "+\u0011Ø\u000C\u001FLa");
            }
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.__x__xx___x_xxxxx___x_xx && _x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x)
            {
                // The item's text is cleaned of one fragment and then deserialized into
                // ___xxx_x_xx_xxx_xxxxxxx. The null-forgiving operator means a JSON literal null
                // would fail on the next line rather than here.
                var __xx_x_x______xxxx = Newtonsoft.Json.JsonConvert.DeserializeObject<___xxx_x_xx_xxx_xxxxxxx>(_x_x___xx_x_x__xx______.__x_xx__xxx_xxxxx_x_x_.Replace(_x________xx___x_xxxxx_x("", "\u0006\u001E\u00A0¿,"), ""))!;
                // A colour left as SKColor.Empty takes the colour field of the passed object, or
                // opaque black when that object is null, so the re-serialized JSON always carries
                // an explicit colour.
                if (__xx_x_x______xxxx._____xx_x__xx_x___xxxx__ == SKColor.Empty) __xx_x_x______xxxx._____xx_x__xx_x___xxxx__ = __xx_x_xx________xx_x_x != null ? __xx_x_xx________xx_x_x.__xx___x__x___x__x___x__ : new SKColor(0, 0, 0);
                // The object is serialized again and URL-encoded so it can be embedded in the
                // string below. That string is followed by the integer parameter and the item's
                // own integer field.
                var ____xx_xx_x__x___xxxx = System.Web.HttpUtility.UrlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(__xx_x_x______xxxx));
                return _x________xx___x_xxxxx_x("®ðÍÀ\u008EÖÐ¢¹¢åý\u008B\u008C\u0080\u0093!*bj|UH@\u0006`f\"20\u0001\t\u0001Wìéûþ²", "úº\u000FÍ\u0099èu£") + ____xx_xx_x__x___xxxx + _x________xx___x_xxxxx_x("F_\u000CY¢æþôòÌÏØ\u0087ã¥®¤¶\u0080\u0084\u0085\u0097DlfbrV\u0005W])3\u00034(\u000BB", "E D¼+÷") + $"{_xxx_xxx_x_x__x___x}" + _x________xx___x_xxxxx_x("'", "") + $"{_x_x___xx_x_x__xx______.___xx_xxxxx_xx_x_xx_x__x}" + _x________xx___x_xxxxx_x("\u001B\u001B`hp", "");
            }
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.___x__xxx_x__xx__xxx__)
            {
                if (!_x_x___xx_x_x__xx______._x____x_x____xxxx__xx__x) return _x________xx___x_xxxxx_x("¹£àêÀÆ\u0091", "\u0003ÃFx\u001DTØ");
                // A flagged item gets the partner's text only when a partner is passed; with no
                // partner the method falls through to the empty string.
                if (__x_x__x_x_xxx_x__xx_xx_.HasValue) return _x________xx___x_xxxxx_x("Çpzpv?", "h\u009CI\u00ADd\u0086}Ã") + __x_x__x_x_xxx_x__xx_xx_.Value.__x_xx__xxx_xxxxx_x_x_ + _x________xx___x_xxxxx_x("{", "");
            }
            return "";
        }

        /// <summary>
        /// Maps thirteen item kinds to fixed strings, one per kind for each flag value, and never
        /// reads the item's text or other fields. Any other kind gives an empty string. It is a
        /// data-free counterpart to _xxxxxxx__xxx_x___x_x for the same kinds.
        /// </summary>
        string __xxx_xxx_xxx_x___xx____(_xx_x_x_xxx__x___xxxx _x__x__xx___xxxx_x_xxx_)
        {
            var _xxx_xx_xx_x__x_xx__x_x_ = _x__x__xx___xxxx_x_xxx_._xxx_xx_xx_x__x_xx__x_x_;
            var _x____x_x____xxxx__xx__x = _x__x__xx___xxxx_x_xxx_._x____x_x____xxxx__xx__x;
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._______xxxxx__xxx_____xx)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x(">k.", "m0M\u0017\u000CXÉ\u0018}") : _x________xx___x_xxxxx_x("\u008A\u0092¦õ", "tN\u0092aIèV");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_x_____x____xxx____x)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("\u0005)y", "·Ù\u001B\u008C(yað»") : _x________xx___x_xxxxx_x("Õß\u009EÀ", "@G¯²\u000C7");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.__x_xxx_x____x___xx_x)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("ºøª", "") : _x________xx___x_xxxxx_x("", "");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.____xx_xxx____x_xx__x___)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("W\u0001G", "\u009B<»×\u008Cô") : _x________xx___x_xxxxx_x("", "\u008Btºæ×[L©l´");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_x_x__x_xx______x_x_x_)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("¶ò÷ûÃ\u0093", "\\ø;ùZ~") : _x________xx___x_xxxxx_x("\u0013\u0019^+/7g", "");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_xxx_x_x___xxx_xx__)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("h(\u0017\u0019N", "") : _x________xx___x_xxxxx_x("\n\u00127>\"g", "%æk¾+`¬L\u001EUÊ½É&ë");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x__x_________x___x__x_x)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("", "") : _x________xx___x_xxxxx_x("\u0098\u0084ÁÌ¢ù", "\u0087ÜæY\u008BÖ\u0002ì2bQ\u000B¾ô~D");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x___x_x__x__x__xxx_xx__)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("\u001FYAYQf.8:\u0011\u001AMU\u0012ìâø·ÕÍ×Â\u009Fú", "9\u0018÷Ùý\u0013ÞYPW`Û") : _x________xx___x_xxxxx_x("ôà¥\u00AD\u0085\u0085Ì", "ì~_ýMõí");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_xxxx_xx___xxx___x_x__)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("\u00A0ÐÚÐÖ\u009F¥¡µ¨\u0091ÔÒ\u009B\u0097hf6%", "") : _x________xx___x_xxxxx_x("", "");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._xx___x____x__xx_x_x___)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("+mUM]\u001A\"$.%.YI\u0001\0óóëø¾\u009D", "\u0084xÀYµ") : _x________xx___x_xxxxx_x("\u0091\u009BÈ²¨¾é", "jÞúiâ¿");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_xxx__x_xx_xxx_____xx)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("t<&<\nK\u0011\u0015áôý¨¾ÊÇÐßÚäó", "µpÝD\rsu6") : _x________xx___x_xxxxx_x("XD\u0001\táé°", "ª`Í\u008BÜP\u000Cb#");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.__x__xx___x_xxxxx___x_xx)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("7aiAI\u000EVP\"9\"e}\u000B\u000C\0\u0013¯àýöùÀ\u008E\u0093É±\u00AD£º¾\u008C\u008E\u0091\u0092<*iwqWN\u0010\u0007", "DL==q7ãó") : _x________xx___x_xxxxx_x("F®ûÿ÷ó\u009A", "ËxFïÒ\u008D`áuÖé.\u001B");
            if (_xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x.___x__xxx_x__xx__xxx__)
                return _x____x_x____xxxx__xx__x ? _x________xx___x_xxxxx_x("", "¦6\u0017·Õx") : _x________xx___x_xxxxx_x("\u009C\u0088ÝÅÝ\u00ADô", "P±\t\u0095Py\t");
            return "";
        }


        /// <summary>
        /// Returns the string for a block kind. Both out values are set to null first so every path
        /// leaves them assigned. Only BulletTodo and BulletDone replace the second out value, and
        /// the first is always null here. Kinds without a case throw.
        /// </summary>
        string _xxxx__x____x__x___xx_(_x__x__xxx_xx___ _xx_xx__xxxx_xxx_x_____x, out string? ___x__x__xx__x_xx__x_xx, out string? _x_xx__xx__x___xxxxxx__)
        {
            ___x__x__xx__x_xx__x_xx = null;
            _x_xx__xx__x___xxxxxx__ = null;

            switch (_xx_xx__xxxx_xxx_x_____x)
            {
                case _x__x__xxx_xx___.Normal:
                    return _x________xx___x_xxxxx_x("]", "ft\u0080Ñ}\u008F");
                case _x__x__xxx_xx___.BulletUnordered:
                case _x__x__xxx_xx___.BulletOrdered:
                    return _x________xx___x_xxxxx_x("MA", "5Âu³?Ã©");
                case _x__x__xxx_xx___.BulletTodo:
                    _x_xx__xx__x___xxxxxx__ = _x________xx___x_xxxxx_x("kII[", "æ\u0086¤\rÐþ'");
                    return _x________xx___x_xxxxx_x("zt", "");
                case _x__x__xxx_xx___.BulletDone:
                    _x_xx__xx__x___xxxxxx__ = _x________xx___x_xxxxx_x("=\u000F\t\u000B", "6ß\u0094®ÓU");
                    return _x________xx___x_xxxxx_x("µ\u0089", "5\u00A0\u0019ê÷\u0080~'\u001AòL a");
                case _x__x__xxx_xx___.H1:
                case _x__x__xxx_xx___.H2:
                case _x__x__xxx_xx___.H3:
                case _x__x__xxx_xx___.H4:
                case _x__x__xxx_xx___.H5:
                case _x__x__xxx_xx___.H6:
                    // The heading digit is '1' shifted by the kind's distance from H1, so a kind
                    // two above H1 yields '3'.
                    return _x________xx___x_xxxxx_x("þ", "LÚÛ\u0093ÁF\u001A\n>\u0011>´BGÁ") + ((char)((int)'1' + (int)_xx_xx__xxxx_xxx_x_____x - (int)_x__x__xxx_xx___.H1)).ToString();
                case _x__x__xxx_xx___.HR:
                    return _x________xx___x_xxxxx_x("\u0099\u008A", "\u0006õ\u008Eg'\r\u001AÑ$úv\u001Bå3");
                default:
                    throw new Exception(_x________xx___x_xxxxx_x("/ïí÷æøÇß×Ýà·¯§½\u0084\u0098\u0090\u0088hSwey", "Q1\u001BÜN©\u0080"));
            }
        }

        _x__x__xxx_xx___? _xx________xxx___xxx____(_x__x__xxx_xx___ ___x____x_x_xx_x_xxxx_)
        {
            switch (___x____x_x_xx_x_xxxx_)
            {
                case _x__x__xxx_xx___.BulletUnordered:
                case _x__x__xxx_xx___.BulletOrdered:
                    return ___x____x_x_xx_x_xxxx_;
                case _x__x__xxx_xx___.BulletTodo:
                case _x__x__xxx_xx___.BulletDone:
                    return _x__x__xxx_xx___.BulletTodo;
                default:
                    return null;
            }
        }

        public string _____xxx_x_xx_xx__x__xxx(_x__x__xxx_xx___ _xxxx_x_xxxx___xx_x, string? ____x_xxxx_x_xxx____x__ = null)
        {
            switch (_xxxx_x_xxxx___xx_x)
            {
                case _x__x__xxx_xx___.BulletUnordered:
                    return _x________xx___x_xxxxx_x("ýã", "ö~ÃO{Y");
                case _x__x__xxx_xx___.BulletTodo:
                case _x__x__xxx_xx___.BulletDone:
                    if (____x_xxxx_x_xxx____x__ is not null) return _x________xx___x_xxxxx_x("", "æ\u0091áÆ©");
                    return _x________xx___x_xxxxx_x("oM", "V6\r\u0080n\u0080ÈY");
                case _x__x__xxx_xx___.BulletOrdered:
                    var _xxx_xx_xxx_xxx__x_ = "";
                    // For ordered lists the optional text is parsed by
                    // __x_x_x___x__xxx_xx_x_x_._xx_x_x_xx__x_x_xx_xx_, and only the index output
                    // is used. An extra fragment holding the index is added when that index is not
                    // 1, so a list whose index is 1 and one given no text get the same prefix.
                    if (____x_xxxx_x_xxx____x__ is not null)
                    {
                        __x_x_x___x__xxx_xx_x_x_._xx_x_x_xx__x_x_xx_xx_(____x_xxxx_x_xxx____x__, out var num, out var index, out _, out _);
                        if (index != 1) _xxx_xx_xxx_xxx__x_ = _x________xx___x_xxxxx_x("F\u001E\0\u001Aðý\u00ADµ", "\u0007\\Ç;\u0094&Zå)\u0003ÎÁ¶õ") + $"{index}" + _x________xx___x_xxxxx_x("\u001A", "");
                    }

                    return _x________xx___x_xxxxx_x("¦¼", "\"\u000C©ñ\u0092kWùä") + _xxx_xx_xxx_xxx__x_;
                default:
                    throw new Exception(_x________xx___x_xxxxx_x("", ""));
            }
        }
    }
}
