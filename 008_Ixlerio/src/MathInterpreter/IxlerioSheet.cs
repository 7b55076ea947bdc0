/*
 * Runs one unorganize pass over the sheet's current selection, with all literal tokens passed
 * through a shared decoder. Unorganize checks several early exits, resets context, and may wrap
 * YAML or JSON text in a paragraph tag. It then evaluates or keys the selection, boxes the result
 * as a math equation and pushes the sheet. If a key's tag count is above one, the state is rolled
 * back and the pass retries with a shorter input.
 */
using System;
using System.Collections.Generic;
using Ixlerio.Common;

namespace Ixlerio.MathInterpreter
{
    public partial class IxlerioSheet
    {
        /// <summary>
        /// Every string literal compared against sr or passed on below goes through this one-line
        /// forward to WelreLio.EncodedStringTable.Decode.
        /// </summary>
        private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Both out flags start false and are only ever set to true. organizable is finally set by
        /// ChecksForLongMath, while organized also picks up paragraph wrapping, the abusive flag
        /// from Evaluate and the retry path.
        /// </summary>
        public IxlerioSerializer Unorganize(string sr, out bool organized, out bool organizable)
        {
            organized = false;
            organizable = false;
            // These exits return the current Result before ToReplaceNow and ResetContext run, so
            // they leave the context as it was.
            if (SheetHelper.CanUnorganize)
            {
                if (_x_xx__x___x___xx_x___x_)
                {
                    return ____xx_x__xxx__x_xxxx_xx.Result;
                }
                // notTag is true only when sr differs from both decoded values.
                var notTag = (sr != Decode("P", "ßÖ\u009D\tGgÁ") && sr != Decode("ß", "ø¡ÏkL®"));
                if (______xxxxxxx____x_x_ && notTag)
                {
                    var hasH = XTags.HasHeading(SheetHelper.GetText(____xx_x__xxx__x_xxxx_xx.Result.Id));
                    var hasT = XTags.HasTitle(SheetHelper.GetText(____xx_x__xxx__x_xxxx_xx.Result.Id));
                    var hasST = XTags.HasSubtitle(SheetHelper.GetText(____xx_x__xxx__x_xxxx_xx.Result.Id));
                    // One heading, title or subtitle mark in the text of Result is enough for an
                    // early return.
                    if (hasH || hasT || hasST)
                    {
                        return ____xx_x__xxx__x_xxxx_xx.Result;
                    }
                }
            }
            ToReplaceNow();

            // initialData must be read before ResetContext, because the retry path further down
            // restores it after a failed attempt.
            var initialData = _xx_x_xxx___x__xxxx_x__x;
            ResetContext();
            var _data = ____xx_x__xxx__x_xxxx_xx.Current;
            var id = _data.Id;

            if ((sr == Decode("\u0087", "_\u0006KÙ\u000B") || sr == Decode("U", "")))
            {
                if (SheetHelper.HasLines(_data))
                {
                    // Lines that are not cross tags are skipped. The first matching line ends the
                    // method after its trimmed form is made current and replaced. If no line
                    // matches, execution continues.
                    foreach (var li in SheetHelper.GetLines(_data.Id))
                    {
                        if (!li.IsCrossTag(_data))
                            continue;
                        var newLine = li.Trimmed;
                        SetCurrent(newLine);
                        ToReplace(ActionTypes.NotPipify, false, true);
                        return ____xx_x__xxx__x_xxxx_xx.Result;
                    }
                }
            }

            if (!____xx_x__xxx__x_xxxx_xx.IsReading && sr != Decode("\u0084", "") && sr != Decode("t", "GT&¼¢ìÄÂðª-\u0002") && SheetHelper.IsYamlOrJson(id))
            {
                var text = __xx__xx_xxxxxx_x__xx_.TextStore.GetText(_xx_x_xxx___x__xxxx_x__x.Data.Id);
                // idx defaults to the text's end. When a YAML block is read, idx becomes where
                // that block's string form would start if it ended the text. For example, text of
                // length 50 with a block string of length 10 gives 40.
                var idx = text.Length;
                var _yc = XTags.ReadYamlBlock(text, out _, out _);
                if (_yc != null)
                {
                    idx = text.Length - _yc.ToString().Length;
                }
                // At offset 0 the prefix of sr decides the wrap, and at offset idx the suffix
                // does. Only the offset-0 case also cleans _data by 1.
                if (_data.Offset == 0)
                {
                    if (!sr.StartsWith(Decode("\u001A", ""), StringComparison.OrdinalIgnoreCase) || sr.StartsWith(Decode("{R", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        WrapTag(_data, TagKinds.Paragraph, null);
                        _data = IxlerioSerializer.Clean(_data, 1);
                        organized = true;
                    }
                }
                else if (_data.Offset == idx)
                {
                    if (!sr.EndsWith(Decode("Â", ""), StringComparison.OrdinalIgnoreCase) || sr.EndsWith(Decode("·\u008E", "Ì4å\u0005\u0018ã"), StringComparison.OrdinalIgnoreCase))
                    {
                        WrapTag(_data, TagKinds.Paragraph, null);
                        organized = true;
                    }
                }
            }

            // This return can follow a paragraph wrap, so organized may already be true.
            if (SheetHelper.IsLongMatrix(____xx_x__xxx__x_xxxx_xx.Current, ____xx_x__xxx__x_xxxx_xx.CurrentEnd, true, false))
            {
                return ____xx_x__xxx__x_xxxx_xx.Result;
            }

            UnorganizeKeyLevel(Decode("½\u0095poclKCU@i'9<6=\u000C\u0002\u0014)ääêõéÍÄÜ", ""), false);

            IxlerioSerializer readered, readeredEnd;
            // A cached range takes precedence over a reading range. With neither, readered stays
            // null and no range is merged or keyed.
            if (____xx_x__xxx__x_xxxx_xx.IsCached)
            {
                readered = ____xx_x__xxx__x_xxxx_xx.CachedStart;
                readeredEnd = ____xx_x__xxx__x_xxxx_xx.CachedEnd;
            }
            else if (____xx_x__xxx__x_xxxx_xx.IsReading)
            {
                readered = ____xx_x__xxx__x_xxxx_xx.Current;
                readeredEnd = ____xx_x__xxx__x_xxxx_xx.CurrentEnd;
            }
            else
            {
                readered = null;
                readeredEnd = null;
            }

            IxlerioSerializer res = null;
            var abusive = false;
            // This branch runs only when nothing is cached, parts outside triples are shown, the
            // cached equations sit inside triple internal tags and contain no math.
            if (!____xx_x__xxx__x_xxxx_xx.IsCached && __xx__xx_xxxxxx_x__xx_.ShowPartsNotInTriple && SheetHelper.InTripleInternalTags(__xx__xx_xxxxxx_x__xx_.CachedEquations.Data) && !SheetHelper.ContainsMath(__xx__xx_xxxxxx_x__xx_.CachedEquations.Data, __xx__xx_xxxxxx_x__xx_.CachedEquations.Options, out _))
            {
                if (readered != null)
                {
                    var firstKey = __xx__xx_xxxxxx_x__xx_.KeyStore.CreateNewKey(__xx__xx_xxxxxx_x__xx_.CachedEquations, out var firstEntry, false, false, false);
                    __xx__xx_xxxxxx_x__xx_.KeyStore.InsertKeyToDictionary(__xx__xx_xxxxxx_x__xx_, firstKey, firstEntry, default(int?), default(int?), false);
                }

                // For these values of sr, including CrossTag and MissingTag, a key is normally
                // created and its reader becomes the result. YAML or JSON data whose math check
                // returns false is evaluated instead.
                if ((sr == Decode("¯", "") || sr == Decode("l", "?Øª\u009EðìVÔ")) || sr == XTags.CrossTag || sr == XTags.MissingTag)
                {
                    if (SheetHelper.IsYamlOrJson(__xx__xx_xxxxxx_x__xx_.CachedEquations.Data.Id) && !SheetHelper.ChecksAndPushesMath(__xx__xx_xxxxxx_x__xx_.CachedEquations.Data, __xx__xx_xxxxxx_x__xx_.CachedEquations.Options))
                    {
                        res = SheetHelper.Evaluate(_data, sr, _xx_x_xxx___x__xxxx_x__x, out _, out abusive, false);
                    }
                    else
                    {
                        var key = __xx__xx_xxxxxx_x__xx_.KeyStore.CreateKey(sr, __xx__xx_xxxxxx_x__xx_.CachedEquations, out var tmpx);
                        __xx__xx_xxxxxx_x__xx_.KeyStore.InsertKeyToDictionary(__xx__xx_xxxxxx_x__xx_, key, null, default(int?), default(int?), false);
                        res = tmpx.Reader;
                    }
                }
                else
                {
                    res = SheetHelper.Evaluate(_data, sr, _xx_x_xxx___x__xxxx_x__x, out _, out abusive, false);
                }
            }
            else
            {
                if (readered != null)
                {
                    // tmp is read before SetCurrent switches to readered, and ChecksMath receives
                    // that earlier value. The merge then widens _data to the read range before
                    // evaluation.
                    var tmp = _xx_x_xxx___x__xxxx_x__x;
                    SetCurrent(readered);
                    SheetHelper.ChecksMath(readered, readeredEnd, tmp, out _, false);
                    _data = _data.Merge(readered, readeredEnd);
                }
                res = SheetHelper.Evaluate(_data, sr, _xx_x_xxx___x__xxxx_x__x, out _, out abusive, false);
            }

            // abusive comes only from Evaluate, so the key path leaves organized unchanged here.
            organized |= abusive;

            res = __xx__xx_xxxxxx_x__xx_.Box(res, BoxTypes.MathEquation, ______xxxxxxx____x_x_, false, false, false);
            SetCurrent(res);

            ____xx_x__xxx__x_xxxx_xx.HasTables = true;
            ApplyKey(Decode("", ""));
            __x_x__x_xxxxxx___xx____.IsUnorganizable = true;

            PushSheet();

            if (__xx__xx_xxxxxx_x__xx_.HasKeys)
            {
                // The first key with more than one tag undoes this attempt. The string is removed,
                // initialData is restored, math is cleared, and the call recurses with sr's last
                // character dropped: "abc" retries as "ab", then "a". A one-character sr returns
                // _data instead. The inner flags are discarded.
                foreach (var it in GetAllCleanKeys(0, false, -1))
                {
                    if (it.TagCount > 1)
                    {
                        organized = true;
                        SheetHelper.RemoveString(_xx_x_xxx___x__xxxx_x__x, RemoveKeyData);
                        ____xx_x__xxx__x_xxxx_xx.Restore(initialData);
                        SheetHelper.ClearMath();

                        if (sr.Length > 1)
                        {
                            return Unorganize(sr.Substring(0, sr.Length - 1), out _, out _);
                        }
                        return _data;
                    }
                }
            }

            if (CrossTagState.GotCrossTags)
            {
                SetupCrossTagReader(_xx_x_xxx___x__xxxx_x__x, false, true);
            }

            // A non-null checklong means a replacement is needed, which forces both flags to true.
            var checklong = ChecksForLongMath(sr, _xx_x_xxx___x__xxxx_x__x, out _, out organizable);
            if (checklong != null)
            {
                organized = true;
                organizable = true;
                var stack = new Stack<string>();
                // Key levels are applied and pushed until none remain. After the replacement,
                // popping re-enters them with the last applied level coming back first.
                while (SheetHelper.HasKeyLevel)
                {
                    var key = SheetHelper.CurrentKey;
                    ApplyKey(key);
                    stack.Push(key);
                }

                // For the wait form, the replacement starts wait.Length before the current offset.
                // The marked range excludes two characters at each end. For example, a start of 30
                // and a checklong of length 12 mark 32 to 40.
                if (checklong == Decode("\u001Ee", "q¼]®\u0017B\u0019À") + XTagNames.Wait + Decode("±¸", "òzZÍÎaì^ß"))
                {
                    var wait = Decode("ba\u0010w", "");
                    var dscSer = new IxlerioSerializer(____xx_x__xxx__x_xxxx_xx.Current.Id, ____xx_x__xxx__x_xxxx_xx.Current.Offset - wait.Length);
                    var serRTQW = new IxlerioSerializer(____xx_x__xxx__x_xxxx_xx.Current.Id, dscSer.Offset + 2);
                    var serON = new IxlerioSerializer(____xx_x__xxx__x_xxxx_xx.Current.Id, dscSer.Offset + checklong.Length - 2);
                    ReplaceStringSimple(checklong, dscSer, ____xx_x__xxx__x_xxxx_xx.Current, out _, false);
                    __xx__xx_xxxxxx_x__xx_.MarkRange(serRTQW, serON, true);
                }
                else
                {
                    // Any other checklong replaces everything from offset 0 up to the current
                    // position.
                    ReplaceStringSimple(checklong, new IxlerioSerializer(____xx_x__xxx__x_xxxx_xx.Current.Id, 0), ____xx_x__xxx__x_xxxx_xx.Current, out _, false);
                }

                while (stack.Count > 0)
                {
                    UnorganizeKeyLevel(stack.Pop(), false);
                }
            }

            // This call runs only on this final path. The early returns above leave without it.
            PopUnorganizedCache(false, true);

            return res;
        }
    }
}
