/*
 * Drives a paste command that can paste in three ways, tried in a fixed order: attachments carried
 * in a custom clipboard format, other payload items held by a shared clipboard holder, and text or
 * links inserted into a notes editor, before falling back to a generic paste. The enable check,
 * the two label methods and the execute method all make the same probes: whether the custom format
 * is on the clipboard and decodes to a non-empty item list, and whether the holder flag is set.
 * Static helpers read and parse the custom-format bytes and import them into a target source,
 * reporting failures through message dialogs. Log texts and lookup keys are stored as encoded
 * literals and decoded at run time by Unscramble.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    /// <summary>
    /// The attribute tags the class with the string "Edit.Paste"; the class overrides base members
    /// for the enable check, two texts and the paste action.
    /// </summary>
    [___x_________xxxx______x("Edit.Paste")]
    public class __x_xxx__x_xx_xxx__xx_x_ : _x___xx_x_xx__xxx___xx_x
    {
        /// <summary>
        /// One logger is shared by all instances; its name is decoded once, when the type is first
        /// used.
        /// </summary>
        private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Log = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Unscramble("¡\u0094aI`xII\0qY0!%7/H.\u001B\u0016ïèþóí\u008BüÒÉµ\u00AD\u008C¹°\u0089\u008A\u009C\u009D", ""));

        /// <summary>
        /// True only when the shared field is non-null and its flag is set; CanPasteIntoNotes reads
        /// the same field, but with a null-conditional, so a null field gives false there too.
        /// </summary>
        private bool CanPasteAttachments
        {
            get { return _xxx_xx_xxx__x__x_x_xx_x != null && _xxx_xx_xxx__x__x_x_xx_x.__x_x_xx__x_xxxx_______x; }
        }

        private bool CanPasteIntoNotes => _xxx_xx_xxx__x__x_x_xx_x?._x_x_x_xx___xx_xx___xx ?? false;

        /// <summary>
        /// When the static focus target has focus, or the nested flag on the shared field is true,
        /// the result is just the inherited flag. Otherwise, if notes pasting is possible, that
        /// flag is also required, and the other object's flag must not be true; a null object
        /// counts as not true.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            if (___x__xx_xx___xxxx__xx_x._________xxxxxx__x___xx_?.HasFocus == true
                || _xxx_xx_xxx__x__x_x_xx_x?.___x__x_x___xxxxxx___x_?._x_xxxx_xxx_____xxx__x__.___xx___xxxx_x__x_x_x == true)
            {
                return _x_x_x_x_xxx_xxxxx____x_;
            }

            // Example: notes pasting off and the other flag null gives true; notes pasting on with
            // the inherited flag false gives false.
            return (!CanPasteIntoNotes || _x_x_x_x_xxx_xxxxx____x_)
                   && _x_xxx__xx_xxxxxxxxxx__?._xxxxx__xx___x__x_x_x_xx != true;
        }

        /// <summary>
        /// True only if the custom format is present, its data is a non-null byte array and the
        /// parsed result holds at least one item; it is the gate used before every custom-format
        /// read below.
        /// </summary>
        protected bool _x_xxxxx__xxx_xxx_xx_xx()
        {
            // The cheap format check comes first, so the byte read and the parse run only when the
            // format is present.
            if (!Xwt.Clipboard.ContainsData(_xx_____xx_xxxx_xx__xxx_.__xxxx__x_x_x__x___x_xx))
                return false;

            // The direct cast assumes the stored object is a byte array; any other type throws
            // instead of giving null.
            byte[] raw = (byte[])___x_xx_xx_x__xx______xx.GetClipboardData(_xx_____xx_xxxx_xx__xxx_.__xxxx__x_x_x__x___x_xx);
            if (raw == null)
                return false;

            // Count() enumerates the item sequence; Any would stop at the first item, but the
            // result is the same.
            return _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x.__x_____x___x_x__x__(raw).___x____xxxx_xxx_xx_x__.Count() > 0;
        }

        /// <summary>
        /// Reads a static flag on the clipboard holder; callers use it as the second choice after
        /// custom-format content.
        /// </summary>
        protected bool ___xxx__x_x_xx_x_x_x____()
        {
            return _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xxxxxxxx___x_xx___xx;
        }

        /// <summary>
        /// Only when the instance flag is set: custom-format content wins, then holder content; in
        /// every other case the base text is returned.
        /// </summary>
        public override string ___xxxx_xx____xx_xxxxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            if (___x__x____x_x_xxxxx__x_)
            {
                if (_x_xxxxx__xxx_xxx_xx_xx())
                    return __x_____x__xx____xx_xx();

                if (___xxx__x_x_xx_x_x_x____())
                    return ___x__x___xxx_x_xxxxxxxx();
            }

            return base.___xxxx_xx____xx_xxxxx_x(context);
        }

        /// <summary>
        /// Mirrors the method above. The custom-format text depends on the item count; holder
        /// content picks between two fixed keys by whether it holds exactly one item.
        /// </summary>
        public override string _xxxx__xx______xxxx___(_x__x__x__xxxx__x_x__xx context)
        {
            if (___x__x____x_x_xxxxx__x_)
            {
                if (_x_xxxxx__xxx_xxx_xx_xx())
                {
                    // The clipboard bytes are read and parsed again here rather than reused from
                    // the probe, so the probe and this read each touch the clipboard.
                    var raw = _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x.__x_____x___x_x__x__((byte[])___x_xx_xx_x__xx______xx.GetClipboardData(_xx_____xx_xxxx_xx__xxx_.__xxxx__x_x_x__x___x_xx));
                    int xCount = raw.___x____xxxx_xxx_xx_x__.Count();
                    // For one item, the lookup text is followed by a decoded separator and the
                    // first item's text property.
                    if (xCount == 1)
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xxx______xxxx_x___xxx_(1, Unscramble("MarkdownTable", "yÆ?]\u0016\u0094¿õÓ1")), 1, false)
                               + Unscramble("\u0090", "DÇ¹êµ¦)\u009E Í_º¾\u009AÃ")
                               + raw.___x____xxxx_xxx_xx_x__.First().__x_xx_x__x_x_xx__x___x;
                    // For more than one item, the count is passed as a string to the lookup, for
                    // example 3 becomes "3".
                    if (xCount > 1)
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xxx______xxxx_x___xxx_(xCount, Unscramble("UrIFSW$i\u000B15\u0017D!\u0019\u000CòèÀóÍÜ×ßÊ", "æ\u0086áÆûÒ")), 1, xCount.ToString());
                    // Reached only when the parsed list is empty at this point, for example when
                    // the clipboard changed after the probe; the code logs and then falls through
                    // to the base text.
                    Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble(")ìäçþÈÓíÙÕ³¨¾¹\u00AD\u0082¯\u0081\u0095gft8|IC@Z+'#wnE\u0018\u001B\u0015ôïçâî\u008A", "")), 74);
                }
                else if (___xxx__x_x_xx_x_x_x____())
                {
                    // Exactly one payload item selects the first key; zero or several items select
                    // the second.
                    if (_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetClipboardPayload()._xxx_xxxxx____x_x_x_x_xx.Count == 1)
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("PlainText", "F\u0013\u0011\u000CÚ¾-T"), 1, false);
                    else
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("#\u0010\u0012ö¤ÁùìÒÈùÎ®½¹§²\u0080\u00AD\u0087\u008Ecjxz{KX@", "ç\u0094\u000BæK\u0090"), 1, false);
                }
            }

            return base._xxxx__xx______xxxx___(context);
        }

        /// <summary>
        /// Returns true when something was inserted into the notes editor reached through the
        /// shared field, and false otherwise, so that the caller can fall back to the generic
        /// paste.
        /// </summary>
        private bool PasteIntoNotes()
        {
            var thtId = default(Guid);
            var collConn = _xxx_xx_xxx__x__x_x_xx_x;

            // Custom-format content takes priority over plain clipboard text.
            if (_x_xxxxx__xxx_xxx_xx_xx())
            {
                var raw = _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x.__x_____x___x_x__x__((byte[])___x_xx_xx_x__xx______xx.GetClipboardData(_xx_____xx_xxxx_xx__xxx_.__xxxx__x_x_x__x___x_xx));
                // When this editor flag is set, each attachment is converted by the editor's own
                // method; otherwise only each item's text property is used.
                if (collConn._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx.__x___xxx__x______xx_xx)
                {
                    var stSb = new StringBuilder();
                    // Items are emitted in the order of the parsed id list, not the item list. Ids
                    // with no matching item are skipped, and a repeated id is emitted again. Each
                    // lookup scans the whole item list.
                    foreach (Guid id in raw._x_x_xx__xx___x_xx_xxxx_)
                    {
                        var att = raw.___x____xxxx_xxx_xx_x__.FirstOrDefault(t => t.Id == id);
                        if (att != null)
                        {
                            stSb.Append(collConn._x_x_xxxx___x_x_x_xxx.______xx_x_x__xx_xxx__(att) + Unscramble("\u000C", "\u0018s\u008Dì7"));
                        }
                    }
                    collConn._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(stSb.ToString(), out _, false);
                    return true;
                }

                // Same walk as above, with a different decoded separator after each entry; the
                // combined string goes to the editor in one insert call.
                var thSb = new StringBuilder();
                foreach (Guid id in raw._x_x_xx__xx___x_xx_xxxx_)
                {
                    var th = raw.___x____xxxx_xxx_xx_x__.FirstOrDefault(t => t.Id == id);
                    if (th != null)
                    {
                        thSb.Append(th.__x_xx_x__x_x_xx__x___x + Unscramble("\u0092", "ÃçE§ö\u001F\u0082dÇÎ\u00063ÇoA"));
                    }
                }
                collConn._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(thSb.ToString(), out _, false);
                return true;
            }

            // Any exception from the clipboard text read is logged and leaves clipText null, which
            // sends control to the final else branch.
            String clipText = null;
            try
            {
                clipText = Xwt.Clipboard.GetText();
            }
            catch (Exception ex)
            {
                Log.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("ÿ¡®¢°¸Ã\u009E\u009EØrbzguF\\T\u0018\\*$$9\r\u0008\u0002\u0013^ñéëî\u008F\u0088êÎÞ¡»¦°\u008F\u0089ÔÕ", "\u0011ßÖñ6÷0") + ex), 126);
            }

            // Null, empty or whitespace-only text skips link handling entirely.
            if (!string.IsNullOrWhiteSpace(clipText))
            {
                // Text starting with the shared prefix constant is parsed into two ids, passed by
                // ref, and a kind value that selects the branch below.
                if (clipText.StartsWith(_x_x___xxx_xx___xxx__x_._______x_____x_xxxx_x__._xxx___x__xx__xx_xxxxxx_))
                {
                    Guid outId = default(Guid);
                    var t = _x_x___xxx_xx___xxx__x_._______x_____x_xxxx_x__.__x__x_xx__xx___xx_x_xx(clipText, ref outId, ref thtId);
                    if (t == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxxxxx_x__x_xxxxx_xx_xx.ThtWithLinks)
                    {
                        // If the current collection's id equals the parsed collection id, the item
                        // is looked up there directly; otherwise the open collections are
                        // searched.
                        if (_xx_xx___xx_x_______x__x != null &&
                            ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).____x____x_xx_xx_x_xxx__ == outId)
                        {
                            var th88 = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).__xxxx___xx__xxx___xxx_x(thtId);
                            if (th88._xxx__x_xxxx__xxxxxx_xx())
                            {
                                var htm = th88.Thought.__x_xx_x__x_x_xx__x___x;
                                collConn._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(Unscramble("á", "") + Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx__x____________x__x(htm, true) + Unscramble("¾Â", "") + clipText + Unscramble("Ey", ""), out _, false);
                                return true;
                            }
                        }
                        else
                        {
                            // The candidate list starts with the current id, then adds every other
                            // open collection whose flag is set. In that search the current id,
                            // even when it does not match the parsed id, is tried first.
                            var thList = new List<Guid>() { _xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__ };

                            thList.AddRange(
                                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_
                                    .Where(b => b._x__x____x_xxxx____xx__x != _xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__
                                                && b._xx__x__x_x_x_xxx__xx)
                                    .Select(b => b._x__x____x_xxxx____xx__x)
                                );

                            foreach (Guid id in thList)
                            {
                                // SingleOrDefault expects at most one match per candidate id; the
                                // first candidate whose lookup succeeds inserts and returns.
                                var th = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.___x_____x_x_xx__x_xxx(id, true, true, false)
                                    .SingleOrDefault(x => x._xx_x____x_xx_xx_x_x____ == outId);
                                if (th != null)
                                {
                                    // The nested lookup receives both parsed ids, so the item is
                                    // found inside the matching collection.
                                    var th2 = th._x__xx___xxx_______xxx._xx_x_xx_xxx_xx____x____(outId, thtId);
                                    if (th2._xxx__x_xxxx__xxxxxx_xx())
                                    {
                                        var htm = th2.Thought.__x_xx_x__x_x_xx__x___x;
                                        collConn._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(Unscramble("J", "¡e\u0014õÑ¬ø\u0019") + Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx__x____________x__x(htm, true) + Unscramble("\u001C`", "ÔàL?h\\\u0091-I\u0016\\") + clipText + Unscramble("-\u0001", ""), out _, false);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    else if (t == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxxxxx_x__x_xxxxx_xx_xx.Tht)
                    {
                        // For this kind the lookup always uses the current collection; a failed
                        // lookup drops to the split fallback below.
                        var thRes = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).__xxxx___xx__xxx___xxx_x(thtId);
                        if (thRes._xxx__x_xxxx__xxxxxx_xx())
                        {
                            var htm = thRes.Thought.__x_xx_x__x_x_xx__x___x;
                            collConn._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(Unscramble("\u008C", "8Å\u0002×Åë¨n") + Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx__x____________x__x(htm, true) + Unscramble("~\u0002", "¶Ó\u0084\u0014cA(F'¹¹") + clipText + Unscramble("\u0014N", ":\u009A³´eé"), out _, false);
                            return true;
                        }
                    }

                    // Fallback for prefixed text whose lookup failed: the last '/' segment becomes
                    // the visible label. Example: "a/b/c" gives "c", and "a/b/" gives an empty
                    // label.
                    var parts = clipText.Split('/', StringSplitOptions.None);
                    // String.Split returns at least one element, so this branch always runs and
                    // prefixed text always ends in an insert returning true.
                    if (parts.Length != 0)
                    {
                        string lastPart = parts[parts.Length - 1];
                        string link = Unscramble("»", " 0\u0088\u0008&]\u0018Öå&û×5.") + Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx__x____________x__x(lastPart, true) + Unscramble("³Ý", "\u0085\u000BtéMë\u0091©ÙÞ") + clipText + Unscramble("@z", "(]\u0011Òr");
                        collConn._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(link, out _, false);
                        return true;
                    }
                }
                else if (collConn._x_x_xxxx___x_x_x_xxx._xxxxx_xxx_x_____x__xxx())
                {
                    // Non-prefixed text is handed to the editor's own paste method, and its result
                    // decides whether the generic paste is skipped.
                    return true;
                }
            }
            else if (collConn._x_x_xxxx___x_x_x_xxx._xxxxx_xxx_x_____x__xxx())
            {
                // With no usable text, the editor's own paste method still gets a chance.
                return true;
            }

            // Reached only when the editor's own paste method returned false.
            return false;
        }

        /// <summary>
        /// The order matters: attachments are tried before notes and notes before the generic
        /// paste. Each successful path returns, so exactly one kind of paste runs.
        /// </summary>
        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            if (CanPasteAttachments)
            {
                if (_x_xxxxx__xxx_xxx_xx_xx())
                {
                    // Custom-format content is imported into the target held by the instance
                    // field.
                    ___________xx___xx_xx_xx(__________x___xx_xx___x);
                    return;
                }

                if (___xxx__x_x_xx_x_x_x____())
                {
                    // Each holder item is added to the same target one at a time; the finishing
                    // call runs once, after the loop.
                    foreach (var item in _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetClipboardPayload()._xxx_xxxxx____x_x_x_x_xx)
                    {
                        _xx_____xx_xxxx_xx__xxx_.__xx___x___xx_x___x__xxx.___x___xx_x__xxx__x_____(__________x___xx_xx___x, item);
                    }
                    _xx_____xx_xxxx_xx__xxx_.__xx___x___xx_x___x__xxx._x__x_x__x_xxx__x__x_x__();
                    return;
                }
            }

            // PasteIntoNotes runs only when notes pasting is possible; a false result falls
            // through to the generic paste.
            if (CanPasteIntoNotes && PasteIntoNotes())
                return;

            _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.Paste();
        }

        /// <summary>
        /// Symmetric XOR transform: applying it twice with the same key restores the input. It
        /// reads only the first four characters of key.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The four character codes are summed as int and cast to char, so a sum above 65535
            // wraps.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7·i) mod 255.
                // Example: for seed 400, position 0 uses 145 and position 1 uses 152.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static version of the custom-format label. A missing byte array, a null parse or an
        /// empty item list each log and return an empty string instead of falling back.
        /// </summary>
        public static string __x_____x__xx____xx_xx()
        {
            byte[] data = (byte[])___x_xx_xx_x__xx______xx.GetClipboardData(_xx_____xx_xxxx_xx__xxx_.__xxxx__x_x_x__x___x_xx);
            // This method does no format probe before reading, so a missing format shows up here
            // as null data.
            if (data == null)
            {
                Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("-èèûòô×éÝÑÏ¤¢µ©\u0086«\u0085\u0099\u009Ajh4xMGDVW+?sjA\u001C\u0007\u0019\u0008ããæê\u008E", "I\u001Fú\u0016")), 223);
                return "";
            }

            var raw = _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x.__x_____x___x_x__x__(data);
            // This null check on the parse result is missing from the instance probe earlier in
            // the class.
            if (raw == null)
            {
                Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("", "")), 228);
                return "";
            }

            // One item gives a lookup text plus a decoded separator plus the first item's text;
            // several items give a lookup with the count string.
            int count = raw.___x____xxxx_xxx_xx_x__.Count();
            if (count == 1)
                return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", ""), 0, false) + Unscramble("M", "6vTlVa8Úð") + raw.___x____xxxx_xxx_xx_x__.First().__x_xx_x__x_x_xx__x___x;
            // This overload of the lookup takes the key and the count string only.
            if (count > 1)
                return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("Æãþ÷ÀÆË\u0098ø\u00A0¢¦÷°\u0086\u009D\u0081\u0099Pc}lGOZjl/?#93", "AÆ\nsö7®ý"), count.ToString());

            Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("ÍÈÈÛÒÔ·\u0089½±¯\u0084\u0082\u0095\u0089gHdv{JH\u0014X-'$67\u000B\u001FSJ¡üçùèÃÃÆÊî", "")), 237);
            return "";
        }

        /// <summary>
        /// Label for holder payload: exactly one item selects a single-item lookup, and any other
        /// count, zero included, goes into the second lookup as a string.
        /// </summary>
        public static string ___x__x___xxx_x_xxxxxxxx()
        {
            int count = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetClipboardPayload()._xxx_xxxxx____x_x_x_x_xx.Count;
            if (count == 1)
                return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "Ná\u0015Î\u001ER4"), 0, false);

            return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", ""), count.ToString());
        }

        /// <summary>
        /// Returns the first parsed item and sets text from the parsed result; on missing data, a
        /// null parse or an empty list it logs, returns null and leaves text null.
        /// </summary>
        public static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ _x____xx_xx__xxx____xxx_(out string text)
        {
            text = null;
            byte[] data = (byte[])___x_xx_xx_x__xx______xx.GetClipboardData(_xx_____xx_xxxx_xx__xxx_.__xxxx__x_x_x__x___x_xx);
            if (data == null)
            {
                Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("", "È\u000B\u009Dà>;\u008Dý-")), 256);
                return null;
            }

            var raw = _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x.__x_____x___x_x__x__(data);
            if (raw == null)
            {
                Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("u@@CZ,?\u00115\t\u0017\u000C\u001A\u001DñîÓíñÂÁÑ\u009B¡¦¾£¿\u008C\u0082\u0080Ú2)d\u007FqPK[N2f", "æÐ\t`Ús")), 261);
                return null;
            }

            // Only the first item is returned, even when several are present.
            if (raw.___x____xxxx_xxx_xx_x__.Count() >= 1)
            {
                text = raw._xxx_x_____x_x__x_xx___;
                return raw.___x____xxxx_xxx_xx_x__.First();
            }

            Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("Toa`{K^rTV6/;:\u0010\r2\u0002\u0010áàöºÂÇÁÂÜ\u00AD¥¡ùÐÇ\u009A\u009D\u0093qlzmS\t", "")), 269);
            return null;
        }

        /// <summary>
        /// Reads the custom-format bytes and imports them with error dialogs off; missing data
        /// returns silently.
        /// </summary>
        public static void ___________xx___xx_xx_xx(WelreLio.Core.Model.IAttachmentSource source)
        {
            byte[] data = (byte[])___x_xx_xx_x__xx______xx.GetClipboardData(_xx_____xx_xxxx_xx__xxx_.__xxxx__x_x_x__x___x_xx);
            if (data == null)
                return;

            ___________xx___xx_xx_xx(source, data, false);
        }

        /// <summary>
        /// Imports parsed custom-format data into the collection held by the shared reference, with
        /// source.Id as the target; each failure stops the method.
        /// </summary>
        public static void ___________xx___xx_xx_xx(WelreLio.Core.Model.IAttachmentSource source, byte[] hxmlData, bool openErrorDialog = false)
        {
            // When the static flag is false, a message dialog with two looked-up texts is shown
            // and nothing is imported.
            if (!_xx_____xx_xxxx_xx__xxx_._x__xxx_xx_x_x_xx__x___)
            {
                _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(
                    WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("19", "_\u0081V¢ùàý"), 0, false),
                    WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("<óíêÓùÍßÛÖ®é\u008Dº¬\u009A«\u009F\u009CPf}aywB^MX.9'\u0012\u000C9\u0002\u0018", ""), 0, false));
                return;
            }

            // The bytes are parsed here, so a caller can pass data not taken from the clipboard; a
            // null parse returns without a message.
            WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x __x___x_xx_x__x__x__xx_x = _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x.__x_____x___x_x__x__(hxmlData);
            if (__x___x_xx_x__x__x__xx_x == null)
                return;

            // Data whose origin id is not the special constant must match an open collection with
            // its flag set; otherwise the method returns with no message.
            if (__x___x_xx_x__x__x__xx_x.__x____x___xx_xxxxx___xx.___xx_xxxxx__x_x__xxxx_ != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______
                && !_xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_.Any(b => b._x__x____x_xxxx____xx__x == __x___x_xx_x__x__x__xx_x.__x____x___xx_xxxxx___xx.___xx_xxxxx__x_x__xxxx_ && b._xx__x__x_x_x_xxx__xx))
            {
                return;
            }

            // openErrorDialog is passed through to the import call; failures it reports are also
            // shown in a dialog below.
            var thtRes = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._x_x__xxx_x_xxx_xxxx_x_(source.Id, __x___x_xx_x__x__x__xx_x, false, openErrorDialog);

            // Only the first error of a failed result is shown.
            if (thtRes._xx__xx_xxxxx__x__x__x_())
            {
                _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("6çúãöùÀ\u0082öÞ¨¼á\u0086¼\u0097\u009F\u0097\u00ADigzquP", ""), 0, false), thtRes.Errors[0]);
                return;
            }

            // The follow-up step runs only when the imported item's flag is set.
            if (thtRes.Item.___x_x_xx___x_x_x_xx__x)
            {
                // The imported item is wrapped and given the instance field before its property is
                // read; when that property is null, the step is skipped.
                var pastedGroup = new _xxx_xxx_x_xxxxx__x_x__x(thtRes.Item);
                pastedGroup.____xx_______xxx_xxx_xx_(___x__x___x__xx_xxx);

                if (pastedGroup._x_x_____x__x__xxx__xx_ != null)
                {
                    // The second operation pairs a member of the parsed data with the wrapper's
                    // property; its first error, if any, is shown the same way.
                    var relRes = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._____xxxxx__xx_x___x____(__x___x_xx_x__x__x__xx_x._xx_x_xxx__xx_x_________, pastedGroup._x_x_____x__x__xxx__xx_, false);
                    if (relRes._xx__xx_xxxxx__x__x__x_())
                    {
                        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "8\u0010\u0090\u000BÈ-+9õ]í"), 0, false), relRes.Errors[0]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// This property is always false for this command.
        /// </summary>
        public override bool _x_xx__xxxxx__x__xx_xx_ => false;
    }
}
