/*
 * Handles the copy command registered under Edit.Copy. It covers three sources: content handled by
 * the current view itself, a focused editable element, and the main window's item selection. The
 * label methods and the execute method check the same shared state in a similar order, with the
 * view and editor cases first and the main-window selection second. For a selection, execution
 * exports the chosen ids through the brain object, applies view settings, serializes the result
 * and puts the bytes on the clipboard under a custom data type, then posts a notification. When
 * none of its cases apply, it hands control to the window manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using WelreLio.Data;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
    [_xxxxx__xx_x_xx__x_____("Edit.Copy")]
    public class CopyCommand : _xx__x____xx____xxxxxx
    {
        /// <summary>
        /// Enabled is the default. Every path that does not return earlier, including a caught
        /// exception, ends in true, so false comes only from the explicit checks below.
        /// </summary>
        public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
        {
            try
            {
                if (_x__x_x____xx__x_x___x__)
                {
                    if (__x_x____xx_x_x_____x._xxx_xxxxx__xx__xx___xx && !_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__)
                    {
                        Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx source;
                        // If the lookup on the view's object succeeds, copy is allowed outright;
                        // otherwise the nested flag decides.
                        if (_x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx._xxxxxx_xx_____x_x(_x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx.__xx____x____x_x_xx, out source))
                        {
                            return true;
                        }
                        return _x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;
                    }
                    if (_x__x_xx__x_____x_x_xxx._x_xxx_x_xx____xx__x_x__ != null && _x__x_xx__x_____x_x_xxx._x_xxx_x_xx____xx__x_x__._x_x_x_xxx_xx__x_x__xxx._x__xxx_x__x_xx_x__xxx)
                    {
                        return _x__x_xx__x_____x_x_xxx._x_xxx_x_xx____xx__x_x__._x_x_x_xxx_xx__x_x__xxx._x_x___xxx_xxxx_xxx_x_xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;
                    }
                    // Only an editable element that currently has focus decides the result here.
                    if (_xx___xx_xx____x_x___._x__x________x_xx___x != null && ((WindowFrame)_xx___xx_xx____x_x___._x__x________x_xx___x).HasFocus)
                    {
                        _xx___xx_xx____x_x___ editable = _xx___xx_xx____x_x___._x__x________x_xx___x;
                        // && binds tighter than ||, so this is true when either pair of flags both
                        // hold.
                        return editable.__xx_xx__x___x_x_x__x_ && editable._x_x_xxx_xxx__xxxxx___ || editable._xx_xxx___xxx___x______ && editable._x__xxx___xx__xx__x_;
                    }
                    if (_x__x_xx__x_____x_x_xxx._x_xxxx___xx_x_x_xxx_xx != null && _x__x_xx__x_____x_x_xxx._x_xxxx___xx_x_x_xxx_xx.___x__xxx___x_xxxxxx____)
                    {
                        return true;
                    }
                    // This returns false only when the flag holds and the stored text is empty;
                    // non-empty text falls through to true.
                    if (_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__ && _x__x_xx__x_____x_x_xxx._xxx_____x_x_x_xx___x_._x____xxxxxxxxx__xx_xxx_.____xx_xxx___x_xx_._x_xxx_xx__x_x__xx___xxx.Length < 1)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to the logged message, and the command stays
                // enabled afterwards.
                Log._xxx_xx_x_xx_xxx_xxxx_x_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Decrypt("kN^XL,\"4z\u0004\u0010\u000C\u0013\rðâý÷\u0080ÎÀ\u0095ÿ¬º¨\u009B°\u008B\u0080\u0095\u0095g$RyqcUQX7=5m~", "ë«u\u0015Ù|Ï\u0091-û") + $"{ex}"), 39);
            }
            return true;
        }

        /// <summary>
        /// Builds the command's text. For a main-window selection it describes what will be copied,
        /// for the view cases it picks a fixed localized string, and otherwise it uses the base
        /// text.
        /// </summary>
        public override string ____xx___x_xxx_xx__x_(_xxxx_xx_xx_xx___x_x context)
        {
            if (_x__x_x____xx__x_x___x__)
            {
                if (__x__x______xx__x__xx__ && !_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__ && _xx___xx_xx____x_x___._x__x________x_xx___x == null && __x_x____xx_x_x_____x._x___x_xxxx_xx_x)
                {
                    if (context._x__xxx_____x__x_x__xx__ == _xx_x__x___x_x_______x_.None || context._x__xxx_____x__x_x__xx__ == _xx_x__x___x_x_______x_._xxx______xxxxxxxxx__x__)
                    {
                        // main window has focus
                        int count = _x________xx_x__xxxx_xxx._xxx_x___x_____xxx_xx__x.Count;
                        // With nothing selected, the text names the fallback item, whose Name sits
                        // between two decoded separators; the count of 0 is passed to the helper
                        // to choose the wording.
                        if (count == 0)
                        {
                            return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_x__xx_x_xx_x___x__x_x__(0, Decrypt("WtODQYZk\t73\u0015F,\u0019\rýßúöÕÀÆÁ", "RóÆ\u0007§Ò§")), 0, false) + Decrypt(">\u0007", "RÜÒD") + _x________xx_x__xxxx_xxx._x__xx_xx_____xxx__xx_x.Name + Decrypt("Ô", "½¥u");
                        }
                        if (count == 1)
                        {
                            // Single() needs exactly one id, which the count check above
                            // guarantees; the id is resolved through the brain object to read its
                            // Thought's Name.
                            var name = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_x__xxxxx_xxx__xx__)._x__xxx_x_x__x_xxxx_xx_(_x________xx_x__xxxx_xxx._xxx_x___x_____xxx_xx__x.Single()).Thought.Name;
                            return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_x__xx_x_xx_x___x__x_x__(1, Decrypt("àÊ¥Ä", "·\u00ADdµÈ")), 0, false) + Decrypt("°µ", "RÜÒD") + name + Decrypt("°", "hå¸²");
                        }
                        // Two or more selections put the count into the text; with 4 selected, 4
                        // goes both to the helper and in as the format argument.
                        return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_x__xx_x_xx_x___x__x_x__(count, Decrypt("bGB[\\*/|\u001C\u0004\u000E\u001A[?ìúèÌ÷ÉØÓÓ¶", "¤æ¬èª")), $"{count}");
                    }
                }

                Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx source;
                // This test must come before the next block, which shares its first two conditions
                // and would otherwise catch this case as well.
                if (!_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__ && __x_x____xx_x_x_____x._xxx_xxxxx__xx__xx___xx && _x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx._xxxxxx_xx_____x_x(_x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx.__xx____x____x_x_xx, out source) && !_x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
                {
                    return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt(".\u001B\u0016ïèþó°àÈÚÎï\u008B\u00A0¦¤¨\u0082\u009C\u0092@lkdxWX", ""), 0, false);
                }
                if (__x_x____xx_x_x_____x._xxx_xxxxx__xx__xx___xx && !_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__)
                {
                    // A non-empty string on the view picks one text, and an empty or null string
                    // picks the other.
                    if (!String.IsNullOrEmpty(_x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx._xx_xxxxxx_xx__xxx_xxx_x))
                    {
                        return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("BPeZ^oo[tSZ]j̈́ΐϊώύ", "êûSðJp²"), 0, false);
                    }
                    return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("¹md}vpA\u0002v^(<a\u00152\u0014\u00124\u000BïêÀúèÆ", "\u009AÝM5F¥"), 0, false);
                }
            }
            return base.____xx___x_xxx_xx__x_(context);
        }

        /// <summary>
        /// This is a private copy of the routine in CopyAsTextCommandBase, so the same text and key
        /// pairs decode the same way in both classes; it also needs a key of at least four
        /// characters.
        /// </summary>
        private static string Decrypt(string text, string key) { char keyA = (char)(key[0] + key[1] + key[2] + key[3]); char[] arr = text.ToCharArray(); for (int i = 0; i < arr.Length; i++) { arr[i] = (char)(arr[i] ^ ((keyA + i * 7) % 255)); } return new string(arr); }

        /// <summary>
        /// Repeats the label logic above but passes 1 instead of 0 as GetText's second argument,
        /// and for a selection it counts the brain's own selection list.
        /// </summary>
        public override string _x___xxx____x_xx___xxx_x(_xxxx_xx_xx_xx___x_x context)
        {
            if (_x__x_x____xx__x_x___x__)
            {
                if (__x__x______xx__x__xx__ && !_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__ && _xx___xx_xx____x_x___._x__x________x_xx___x == null && __x_x____xx_x_x_____x._x___x_xxxx_xx_x)
                {
                    if (context._x__xxx_____x__x_x__xx__ == _xx_x__x___x_x_______x_.None || context._x__xxx_____x__x_x__xx__ == _xx_x__x___x_x_______x_._xxx______xxxxxxxxx__x__)
                    {
                        // main window has focus
                        var selectedCount = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__).__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x.Count();
                        return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_x__xx_x_xx_x___x__x_x__(selectedCount, Decrypt("o\\W,)!2s!\u000F\u001B\r®Äáåå÷ÂÞÍØ®¹", "]\u008D\u0081¿E")), 1, false);
                    }
                }

                Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx source;
                // The ordering rule is the same as in the label method: this block must run before
                // the broader check that follows.
                if (!_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__ && __x_x____xx_x_x_____x._xxx_xxxxx__xx__xx___xx && _x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx._xxxxxx_xx_____x_x(_x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx.__xx____x____x_x_xx, out source) && !_x_xxx_____xx___xx__xx._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
                {
                    return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("Ïü÷ÌÉÁÒ\u0093\u0081¯»\u00ADÎ¤\u0081\u0085\u0085Hb|raCJGY09", ""), 1, false);
                }
                if (__x_x____xx_x_x_____x._xxx_xxxxx__xx__xx___xx && !_x__x_xx__x_____x_x_xxx._xxxx__x_x_x_xxxx__xxx__)
                {
                    if (!String.IsNullOrEmpty(_x__x_xx__x_____x_x_xxx.__xx__xxx__x_xx_x_xxxx._xx_xxxxxx_xx__xxx_xxx_x))
                    {
                        return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("°\u0095odqyz\u000BmGN +';8\n\u001F\\:ï÷÷Ôè×ËÒÐÒ££\u00A0", ""), 1, false);
                    }
                    return WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("PuLENXYj\u000E60\u0014I-\u001A\u000CúÌã÷òèÂÀÞ", "7ú\u009EB8,ZnS´\u000C"), 1, false);
                }
            }
            return base._x___xxx____x_xx___xxx_x(context);
        }

        public static void ApplyViewSettings(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_ export)
        {
            // Writes the result of a static lookup on the shared object into the export; Execute
            // calls this before serializing, so the clipboard bytes carry it.
            export._x___x___xxxxxx_x__xx_x = _xxx_xx____xx_xxx_xxxx_._xx__x___xxxxx_xx_x____(_x__xxxxx_xxx__xx__);
        }

        /// <summary>
        /// Runs the copy in order: view-specific handling first, then the selection export; the
        /// window manager acts only if neither of them returns.
        /// </summary>
        protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
        {
            _x__xxx__xx__xxx__xx_x_x view = _x__x_xx__x_____x_x_xxx;
            if (view != null)
            {
                // When this flag is set but the call returns false, execution goes on to the
                // selection export instead of stopping.
                if (view.__xxx____x_x___x_x___x_)
                {
                    if (view.__xx__xxx__x_xx_x_xxxx._x_xxxxx_______x__x_xx())
                    {
                        return;
                    }
                }
                else if (view._xxxx__x_x_x_xxxx__xxx__)
                {
                    // The stored text goes onto the clipboard as plain text, and nothing else
                    // runs.
                    Clipboard.SetData(TransferDataType.Text, (object)view._xxx_____x_x_x_xx___x_._x____xxxxxxxxx__xx_xxx_.____xx_xxx___x_xx_._x_xxx_xx__x_x__xx___xxx, true);
                    return;
                }
            }

            // All four flags must hold and the context must be None or the main-window value;
            // otherwise control reaches the window-manager call at the end.
            if (__x__x______xx__x__xx__ && _x__x_x____xx__x_x___x__ && __x_x____xx_x_x_____x._x___x_xxxx_xx_x && _x__x_xx__x_____x_x_xxx._x_____xx_xx__xxxx_x___x)
            {
                if (context._x__xxx_____x__x_x__xx__ == _xx_x__x___x_x_______x_.None || context._x__xxx_____x__x_x__xx__ == _xx_x__x___x_x_______x_._xxx______xxxxxxxxx__x__)
                {
                    try
                    {
                        List<Guid> destinations;
                        // An empty selection falls back to one item, cast so its Id can be read,
                        // so the export always has at least one id.
                        if (_x________xx_x__xxxx_xxx._xxx_x___x_____xxx_xx__x.Count() > 0)
                        {
                            destinations = new List<Guid>(_x________xx_x__xxxx_xxx._xxx_x___x_____xxx_xx__x);
                        }
                        else
                        {
                            destinations = new List<Guid>();
                            destinations.Add(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)_x________xx_x__xxxx_xxx._x__xx_xx_____xxx__xx_x).Id);
                        }

                        var brain = (WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_x__xxxxx_xxx__xx__;
                        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_ result = brain._xxxxx__x__xx____xx_xxxx(destinations, false).Item;

                        // View settings are applied before serialization so that the bytes include
                        // them.
                        ApplyViewSettings(result);
                        byte[] buffer = result._____xx_xxx_xx_x___x_xx_();
                        // The bytes are stored under the custom data type rather than as text; the
                        // plain-text form comes from CopyAsTextCommandBase.
                        Clipboard.SetData(___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx, (object)buffer, true);

                        // As in the text copy, the message starts with the number of exported ids.
                        var notification = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(
                            destinations.Count.ToString() + Decrypt("\u009E", "¬r\u0018\u0087Ø") + WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("ÅêåîÅÌ×\u0097\u0085£§¡ò\u00A0\u0085\u0081\u0081Toa`{K^", "¶+\u00ADø-C©"), 0, false),
                            brain.___x___xxxx___xx_xx____,
                            brain._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx,
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Success,
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.None);
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(notification);
                    }
                    catch (Exception ex)
                    {
                        // Failures are both logged and shown to the user with the exception
                        // message.
                        Log.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Decrypt("uO] <'3\u000E\u0006O\u0001\u0015íç÷¹ÃÈÞÌÕ\u00AD\u00ADëø¤Ö\u0090", "Ö4²rËÍ4"), ex), 163);
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("cPO0+6=q#\t\u001D\u000F¬ÊÿççñÄÜÏ¦\u00A0»\u0093¯\u0096\u0084\u0080", "ÔõÜ\u0086®ËÆ"), 0, false),
                            ex.Message);
                    }
                    // Returning here, even after a failure, keeps the window manager from also
                    // handling this request.
                    return;
                }
            }

            // This is reached only when neither the view handling nor the selection export
            // applied.
            ___x__x___xxx__xxxx_____.WindowManager.______xx_x_x___xx_xx_xxx();
        }

        public override bool _xx___xxxx__xx_x__x_x_x_
        {
            // This always reports false, whatever the state.
            get { return false; }
        }

        /// <summary>
        /// One logger is created per class, with a name decoded by Decrypt when the type
        /// initializes.
        /// </summary>
        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Log = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(Decrypt("\u0011$6\u0018\u0013\t\u0006\u0018SÀîáòÔÈÞ\u009Bÿ¬§¼¹±\u0082\u009EÚ¸lzh[pK@UU&", "3ÐõK\u0094K\u009E"));
    }

}
