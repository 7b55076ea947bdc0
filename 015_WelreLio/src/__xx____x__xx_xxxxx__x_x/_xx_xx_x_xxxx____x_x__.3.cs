/*
 * Holds the editor's flow for choosing content for the current note, plus helpers that stage note
 * resources in a temporary folder. The dialog method checks the current mode and item state and
 * may reload an in-memory note. It then opens a dialog pre-filled from the note, and the dialog's
 * handler routes the chosen entry, query or text to one of the editor's actions. The two static
 * helpers each return a dictionary from reference strings to new relative paths under tempPath,
 * copying or generating files as they go. The last method builds a fresh document object from
 * settings flags.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using Ixlerio.______xxxx_xx__xx_x____;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _xx_xx_x_xxxx____x_x__ : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Opens the selection dialog for the current note context. It returns early when the mode
        /// check fails, when the out call reports a non-null ses, or when the validity check fails.
        /// Only in that last case does it show anything first: a localized title and message.
        /// </summary>
        internal void _xxxxxx__xx___x_x_____()
        {
            // Leaves unless the value derived from the context's current item equals the field it
            // is compared with; every later step assumes that match.
            if (___x____xxxx___x____xx__.__xx_x__x_x_x____x_xxx_x(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____) != _xxxx_xx___xx___xx__xx_)
            {
                return;
            }
            string ses;
            string sft;
            Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ prop;
            Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ thoId;
            bool isCreateableKnowledgeGraph;
            // Fills five out values about the current item; of these, only ses is read afterwards.
            _xxxx_xx__x_x___xx_x__x.___xxxx_x______x_x______(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, out sft, out ses, out prop, out thoId, out isCreateableKnowledgeGraph);
            // A non-null ses hands the item to the other handler instead of opening the dialog.
            if (ses != null)
            {
                ___xx_xxxx_x_xxx__x__xx(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x);
                return;
            }
            Ixlerio.______xxxx_xx__xx_x____._xx_x_x__xxx___x_____ mInfo = null;
            // Read once into a local, so both later checks see the same value even if the setting
            // changes while this runs.
            bool isInMemoryOnly = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_xx____x_x__xxxxx;
            // Template contexts never look up mInfo, so for them any pre-fill can only come from
            // the note text.
            if (!_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_ && isInMemoryOnly)
            {
                mInfo = _xxxx_xx__x_x___xx_x__x._xxx_xx__x___xx_x__xx_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x);
                if (mInfo != null)
                {
                    // mInfo is kept only if its id still resolves to a thought in the brain. A
                    // lookup with no thought resets mInfo to null, so the dialog can fall back to
                    // the note text below.
                    if (((_xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xxx__xxxx_xxxx_x_x_x__(mInfo._x_____xx____x_xxxx__xxx).Thought == null)
                    {
                        mInfo = null;
                    }
                    else
                    {
                        // When the thought exists, the two mInfo values are passed on with false
                        // before the note text is read.
                        _xxxx_xx__x_x___xx_x__x.__x_x_x_x_xxx_x__x_xx__(mInfo._x____xxx__xxx_x___xxx_x, mInfo._xxx__________xxx_____x_, false);
                    }
                }
            }
            string text = "";
            string tit = "";
            // Captured now so that the second dialog handler acts on the context that opened the
            // dialog, not on whatever context is current when that event fires.
            var noteContext = _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_;
            var isForTemplate = _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_;
            var id = 0;
            // Same condition as the mInfo lookup. The call with true, true runs only for
            // non-template notes in in-memory mode, and it runs before text and tit are read.
            if (!isForTemplate && isInMemoryOnly)
            {
                _xxxx_xx__x_x___xx_x__x._xx__x__xxxx__xx_x____xx(true, true);
            }
            _xxxx_xx__x_x___xx_x__x.__xxx__xx_x__x___xx_();
            text = _xxxx_xx__x_x___xx_x__x._xx_x______x_____xx__.___x__x___xxx_x_xxxx__x_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_, false);
            tit = ___x____xxxx___x____xx__._xx___xx___x_x__xxx_x_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, false);
            // If the check on the item and the context's second value fails, the user gets a
            // message built from GetText entries 0 and 1, and no dialog opens.
            if (id != 0 || !_xxxx_xx__x_x___xx_x__x.______xx_______xx___x_x(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__))
            {
                string title = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(______xxx___xxx__xxxx("VpRHG~& $8,K%\u001D\u000CàäæòÎÁÇ×Ú´®¡»\u009A\u008C\u0098½\u0091nl", "®\u009Dâè\u0015Ã"), 0, false);
                string msg = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(______xxx___xxx__xxxx("\u001E8*\0\u001F6\u001Eèüàä³íÅÄØ¬®ª\u0086¹\u008F\u008F\u0092\u008Cih`SsQfXVT", "lCð¯\u0086}0ÜN^"), 1, false);
                __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(title, msg);
                return;
            }
            // The dialog is created with three true flags and is given a value derived from the
            // current item before any pre-fill.
            var dlg = new ___xx__xx___xxx___xx_(_x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____, true, true, true);
            dlg._____xx_x__x_x__xxxxxx__(______xx___xx___x_xx_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, false));
            // isReadonly depends only on tit. A readonly note never seeds the dialog with its own
            // text, though a resolved mInfo thought still does.
            bool isReadonly = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.__xxxxx___x__x_xx_xx_x__(tit);
            // Pre-fill order: a resolved mInfo thought wins, then non-empty editable note text;
            // otherwise the dialog keeps its defaults.
            if (mInfo != null)
            {
                var th = ((_xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xxx__xxxx_xxxx_x_x_x__(mInfo._x_____xx____x_xxxx__xxx).Thought;
                dlg._x_xxxxx__x_xx__xxxxxx__.___xx__x___x___x_xxx__xx = th._x__x________x___x__x___;
                dlg._x_xxxxx__x_xx__xxxxxx__._x_x_x___xxx_____x__x_x_();
            }
            else if (text != "" && !isReadonly)
            {
                dlg._x_xxxxx__x_xx__xxxxxx__.___xx__x___x___x_xxx__xx = text;
                // Templates get the same follow-up call as the mInfo case. Other notes instead get
                // the call with the value cast from 10, false and true.
                if (isForTemplate)
                {
                    dlg._x_xxxxx__x_xx__xxxxxx__._x_x_x___xxx_____x__x_x_();
                }
                else
                {
                    dlg._x_xxxxx__x_xx__xxxxxx__.__x___x_x_____xx_xx__xx_.__xxxx__x_xxxxxxxxx_x___((Ixlerio.______x_x_x_x__x_x___x_x)10, false, true);
                }
            }
            // Handles the dialog's result in a fixed priority: one selected entry, then the first
            // property, then the second. Only the first case that applies acts.
            dlg.__x_x_________x_xx___ += (sender, args) =>
            {
                // Computed from values captured when the dialog opened, so it is true only for
                // editable non-template notes.
                var wasForProposal = !isReadonly && !isForTemplate;
                // Exactly one selected entry resolves its thought by id. With zero or several
                // entries the code moves on to the other branches.
                if (dlg.__x___xxx_xxx____xx_x_.Count == 1)
                {
                    var th = ((_xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xxx__xxxx_xxxx_x_x_x__(dlg.__x___xxx_xxx____xx_x_[0].___x__x___xx_x_xxx_xxxx_).Thought;
                    _____x__xx__x_x_x__xxxxx(th, wasForProposal);
                    return;
                }
                // With a non-null first property, the brain is queried with its value plus
                // settings. Only the first returned thought is used, and an empty result does
                // nothing.
                if (dlg._x_xxxx__xx_x__x__x_____ != null)
                {
                    var imgs = ((_xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xxx__x___x__xx_x_x_____(((_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)((_xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._______xx______x_xxxx).Id, ____x_xx_xx_x__x___xx_._x_x__xx_x__x_x_x_xxx___.___xx___x___x___x__x__x(), dlg._x_xxxx__xx_x__x__x_____, (_x__x_x__xxx_x__xx_x_xx_)1, null, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx_xx__x_______xxx_x__, false, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx_x_x__x_______x__);
                    if (imgs.Thoughts.Count > 0)
                    {
                        _____x__xx__x_x_x__xxxxx(imgs.Thoughts[0], wasForProposal);
                        return;
                    }
                }
                else if (dlg._x______xxxxxx__xx_xxxx != null)
                {
                    // Reads the context's template flag at event time rather than the captured
                    // isForTemplate. Templates get a string built around tit and the second
                    // property, and the out value is discarded. Other notes pass the second
                    // property straight on.
                    if (_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_)
                    {
                        _xxxx_xx__x_x___xx_x__x.__xx___x____x_x__xx__(______xxx___xxx__xxxx("{", "G7ÈÄÂ") + tit + ______xxx___xxx__xxxx("Â\u008E", "È{\u001E=Ã{\u0096uæ") + dlg._x______xxxxxx__xx_xxxx + ______xxx___xxx__xxxx("", "³W*ô^»Ì¯Á"), out _, false);
                        return;
                    }
                    _xxxx_xx__x_x___xx_x__x.__xxxx__x_x_xx________xx(dlg._x______xxxxxx__xx_xxxx, false);
                }
            };
            // The other dialog event passes the context captured when the dialog opened, together
            // with true.
            dlg.__x__xx_x_x_xx__x__x_xx += (_, _) =>
            {
                _xxxx_xx__x_x___xx_x__x.___x_x___xxxx___x_x__x__(noteContext, true);
                return;
            };
            // Both handlers are attached before Show, so they are in place for the first event.
            dlg.Show();
        }
        /// <summary>
        /// Maps reference strings to new relative paths for files attached to the given entries,
        /// copying each file into a subfolder of tempPath. useShortKeys picks the key form. The
        /// short key is built from constants and the item's member. The long key also holds a
        /// brain-derived path with backslashes turned into forward slashes. A later assignment to
        /// the same key overwrites an earlier one.
        /// </summary>
        internal static Dictionary<string, string> _x____xx_x__xxxxxx___x_x(_xx__x_x_x_x__x___x__xxx.__x_x___x___x__xx_xx_x brain, bool useShortKeys, _xxxxx____x_x_x___xx_xx_ document, List<____x____xxxx___x_____x_> entries, string tempPath)
        {
            var mapping = new Dictionary<string, string>();
            // sPath spans the document from 0 to one below its count, so each later IndexOf
            // searches the whole document at once.
            var sPath = document.__x___x_x_x__x_xxx__xx(0, document._xx___xx_xxx__xx_xxxx__x - 1, null);
            foreach (var dU in entries)
            {
                // Each entry is looked up by its two members; an entry whose result fails the
                // check adds nothing.
                var imgs = ((_xxxx__xx_xx___x__x_xxx)brain).__x_x__xx_x_xxx_xx_xx(dU.___x__x___xx_x_xxx_xxxx_, dU._____xxx___xx__x_x_xxx, true);
                if (imgs._x__xxx__x__xxx___xxx__x())
                {
                    var items = brain._x___x__xx_x_x____xxx(imgs.Item);
                    // Every copy for this entry goes to one subfolder of tempPath. It is created
                    // just before each write, so an entry with no copied items leaves no folder.
                    var _idPath = Path.Combine(tempPath, ____xxx___xxx_x___xx_x);
                    // Items of kind 12 are copied only if the document text contains a reference
                    // to their id; unreferenced ones are skipped.
                    foreach (var _df in items.Where(item =>
                    {
                        return item._xxx___x____xxxxxx____x_ == (__x_x_x__xxxx_xxx_x)12;
                    }).ToList())
                    {
                        var _idParTr = _df.____x_xx_xxxxxxxxx_x_xx_.ToString();
                        // The search string joins literals, a shared constant and the item's id;
                        // IndexOf returns -1 when there is no such reference.
                        if (sPath.IndexOf(______xxx___xxx__xxxx("\0", "ü{\u00815\u000CüÃ") + _xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + ______xxx___xxx__xxxx("\u009D", "ù\u0081\r*\torb\u000C\u0082£Óå#W") + _idParTr) != -1)
                        {
                            var _fi = _df._______x___xxx___x_x__xx;
                            var _ex = Path.GetExtension(_fi);
                            // Starts true so that a file without the special extension, or one
                            // whose conversion throws, is still copied as is below.
                            var needsCopy = true;
                            // The extension is compared lower-cased, so case does not matter. Such
                            // files go through the conversion call and are named by the id plus a
                            // fixed suffix instead of their own extension.
                            if (_ex.ToLowerInvariant() == ______xxx___xxx__xxxx("\u001BK&(!", "@CXY\u00812D"))
                            {
                                var _cn = _idParTr + ______xxx___xxx__xxxx("\u0087ÀÙÙ", "");
                                Directory.CreateDirectory(_idPath);
                                var _cp = Path.Combine(_idPath, _cn);
                                try
                                {
                                    // Any exception from this block is logged with code 2544 and
                                    // swallowed, leaving needsCopy true so the plain copy and its
                                    // mapping run instead.
                                    Ixlerio._xxxx_x__xx____x__x__x__._xxxx__x_x__xxxx_x__x_x(_fi, _cp);
                                    if (useShortKeys)
                                    {
                                        mapping[_xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + ______xxx___xxx__xxxx("ËÐÓú", "u$U|\u0007Á") + _xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + ______xxx___xxx__xxxx(">", "e¯\u0011êø®¶Ï\u000F") + _df.___x_xx_x_x_x_xxx_x__xxx] = ____xxx___xxx_x___xx_x + ______xxx___xxx__xxxx("9", "c1Á¿\u0014\u0007å") + _cn;
                                    }
                                    else
                                    {
                                        var _fo = ______xxx___xxx__xxxx("\u0082", "yI÷vní¯1Â") + brain._x_x_xxxx_x__xxxx_xxx(_df.______xxx__xxxxx_____xx_).Replace('\\', '/') + ______xxx___xxx__xxxx("\u0008", "jã\nÎ3½Çbg")
                                          + _xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + ______xxx___xxx__xxxx("\u00AADj*Ûi<àqz@6)", "\nxX>S?Ïý") + _xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + ______xxx___xxx__xxxx("²", "ÉâÃ-9>") + _df.___x_xx_x_x_x_xxx_x__xxx;
                                        mapping[_fo] = ____xxx___xxx_x___xx_x + ______xxx___xxx__xxxx("»", "E¬'~¹7ÜI") + _cn;
                                    }
                                    // Reached only when the conversion and the mapping both
                                    // succeeded.
                                    needsCopy = false;
                                }
                                catch (Exception ex)
                                {
                                    _x_____x_x_xxxx____x____.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(______xxx___xxx__xxxx("ðÜ\u00AD§·½À\u0093\u0081Õ\u008Bvbf|\0H[A\u001C", "") + _fi + ______xxx___xxx__xxxx("ü\u0082\u0099Ñ¨N@.|qBMT\u0018K)m", "½~#}Àýu·") + _cp + ______xxx___xxx__xxxx("ÎØÑ$njzEWZ\\S-pq", "") + ex), 2544);
                                }
                            }
                            // Plain copy: the file keeps its own extension, so id 7 with extension
                            // .ext is written as 7.ext.
                            if (needsCopy)
                            {
                                var _fn = _idParTr + _ex;
                                Directory.CreateDirectory(_idPath);
                                var _fp = Path.Combine(_idPath, _fn);
                                // File.Copy overwrites an existing target. Unlike the conversion
                                // above, a failure here is not caught and leaves this method with
                                // an exception.
                                File.Copy(_fi, _fp, true);
                                if (useShortKeys)
                                {
                                    mapping[_xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + ______xxx___xxx__xxxx("¡", "Ñ\u000FIdCON") + _xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + ______xxx___xxx__xxxx("=", "ÞÑgù\u0082¹âì") + _df.___x_xx_x_x_x_xxx_x__xxx] = ____xxx___xxx_x___xx_x + ______xxx___xxx__xxxx("\u008F", "¿©\u0086°[×4p0Å\u0016") + _fn;
                                }
                                else
                                {
                                    var _fo = ______xxx___xxx__xxxx("", "d|Ë6ùP\u0089n") + brain._x_x_xxxx_x__xxxx_xxx(_df.______xxx__xxxxx_____xx_).Replace('\\', '/') + ______xxx___xxx__xxxx("\u009F", "²Ny6U5")
                                      + _xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + ______xxx___xxx__xxxx("ó", "nzÝ\u0016WkZ`") + _xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + ______xxx___xxx__xxxx("\u0098", "\u008E9=²±\u0086¬") + _df.___x_xx_x_x_x_xxx_x__xxx;
                                    mapping[_fo] = ____xxx___xxx_x___xx_x + ______xxx___xxx__xxxx("\u0086", "Ç¦6\u0005C") + _fn;
                                }
                            }
                        }
                    }
                    // Items of kind 6 are copied for each entry that passed the check, without
                    // looking for a reference in the document.
                    foreach (var _ca in items.Where(item =>
                    {
                        return item._xxx___x____xxxxxx____x_ == (__x_x_x__xxxx_xxx_x)6;
                    }).ToList())
                    {
                        // Their target name is the id plus a fixed literal; the file's own
                        // extension plays no part in it.
                        var _idParTr = _ca.____x_xx_xxxxxxxxx_x_xx_.ToString() + ______xxx___xxx__xxxx("£äõÅ", "\u008F0º\u0013²WL");
                        var _fi = _ca._______x___xxx___x_x__xx;
                        var _ex = Path.GetExtension(_fi);
                        var _fn = _idParTr;
                        Directory.CreateDirectory(_idPath);
                        var _fp = Path.Combine(_idPath, _fn);
                        File.Copy(_fi, _fp, true);
                        // The key is a literal plus the item's member, and the value points into
                        // the shared folder under the constant-based prefix. A repeated member
                        // overwrites the earlier entry.
                        mapping[______xxx___xxx__xxxx("®", "\u0081\u0081íá,ùµvØ") + _ca.___x_xx_x_x_x_xxx_x__xxx] = _xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + ______xxx___xxx__xxxx("¤", "rT1\u0093") + _xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + ______xxx___xxx__xxxx("\u0090", "\u0095òòD\u008E") + _fn;
                    }
                }
            }
            // Empty when no entry passes its check and no item of kind 12 or 6 applies.
            return mapping;
        }
        /// <summary>
        /// Scans the document for regex matches. For each new first-group key, it turns the second
        /// group into a stream, passing color for both color arguments and 1f. It writes that
        /// stream under tempPath to a file named by a new Guid and maps the key to that file's
        /// relative path.
        /// </summary>
        internal static Dictionary<string, string> ____xxxx_xxxx__x___x__x_(SKColor color, _xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx brain, _xxxxx____x_x_x___xx_xx_ document, string tempPath)
        {
            var mapping = new Dictionary<string, string>();
            // Lines are scanned in order, so the first occurrence of a key decides its file.
            for (var _i = 0; _i < document._xx___xx_xxx__xx_xxxx__x; _i++)
            {
                var _a = document.__x_xxxxx_x_x__xx___x_x_(_i);
                foreach (Match _b in Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._x_______xxx__xxxx_x__x_.Matches(_a))
                {
                    var _c = _b.Groups[1].Value;
                    // A key already in the map is skipped, so repeated references share one
                    // generated file and no extra Guid or file is made.
                    if (!mapping.ContainsKey(_c))
                    {
                        var _nG = Guid.NewGuid();
                        string _ap;
                        using (var stream = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._x_xxx__x__x___x_xx__xx_._____xx__xx__x_xxxx__x_(_b.Groups[2].Value, color, color, 1f))
                        {
                            // Runs for every new key; Directory.CreateDirectory does nothing when
                            // the folder already exists.
                            Directory.CreateDirectory(tempPath + ______xxx___xxx__xxxx("\t", "Tçsv}*") + ____xxx___xxx_x___xx_x);
                            using (var fs = File.Create(tempPath + ______xxx___xxx__xxxx("\u0086", "h\u0095Aj<4¦å!\u008AH") + ____xxx___xxx_x___xx_x + ______xxx___xxx__xxxx("0KL@So", "ê\u00A0Ü¶1\u009Dp") + _nG + ______xxx___xxx__xxxx("Ç", "¼º¤\u0099\u007Fô}\u0091ch")))
                            {
                                // Rewinds first, because CopyTo starts at the current position and
                                // would copy nothing if the stream was left at its end.
                                stream.Seek(0, SeekOrigin.Begin);
                                stream.CopyTo(fs);
                            }
                        }
                        // Repeats the folder field and Guid used for the file path, but without
                        // tempPath. The two must stay in step, or the mapped path names a file
                        // that was never written.
                        _ap = ______xxx___xxx__xxxx("<\u007Fv\u001A", "À½w'¤AÐÀ") + ____xxx___xxx_x___xx_x + ______xxx___xxx__xxxx("\u000BFSM(j", ".äÎB0:öå") + _nG + ______xxx___xxx__xxxx("i>;;J", "%²Î\u00A0.2\u001AÉN.Ïö");
                        mapping.Add(_c, _ap);
                    }
                }
            }
            return mapping;
        }
        /// <summary>
        /// Creates a new document object and, under one key, stores a string assembled from
        /// settings flags, then a second value.
        /// </summary>
        private _xxxxx____x_x_x___xx_xx_ _x__xxx_xx_xxxx__x___xx_()
        {
            var _mO = new _xxxxx____x_x_x___xx_xx_(___x____xxxx___x____xx__._x_x_xxxxxx__x_x___xx_x, false);

            var _co = new StringBuilder();
            // Each enabled flag appends its converted field plus a one-character separator, so the
            // order of these blocks fixes the order in the result.
            if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx____xxxxxx_xxxx_xxx)
            {
                _co.Append(___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(_____x__x__xxx_x_x___x_) + ______xxx___xxx__xxxx("Æ", "´\u0092Î¶#H8LS"));
            }

            if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___xxx__xxx__xx_x__x___x)
            {
                _co.Append(___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(___x_xxxxx_x___xxx__x___) + ______xxx___xxx__xxxx("\u009E", "a+Ø/}G\u008DQ\u001B7è*Ö"));
            }

            if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___xx_xx_xx_x___xx_x___)
            {
                _co.Append(___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(_x_xx_xx______x_x__x_xxx) + ______xxx___xxx__xxxx("Þ", "Íná¶ü¸"));
            }

            // Appended regardless of settings, after whichever optional parts were enabled.
            _co.Append(___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(_xxxx_xx___xx___xx__xx_));

            // When this flag is on, four more converted fields are appended, each preceded by a
            // literal.
            if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___________xxxx__xx__x_x)
            {
                _co.Append(______xxx___xxx__xxxx("-", "´Ñy';\u0094tyÓ\u000F") + ___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(__x______xx_x__x_xx_xx__) + ______xxx___xxx__xxxx("r", "ÕÊª-*\u001D.]\u0085ew") + ___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(____xxxx_xxx_xxx_x___x_) + ______xxx___xxx__xxxx("R", "\rOÔ'.\\\u000B") + ___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(____x__xxx_x___xxxxxxxxx) + ______xxx___xxx__xxxx("ç", "Ì\r¯dKIDp9") + ___x____xxxx___x____xx__.__x___xxxxx_xx_x__xxx(_x_x____xxxx_xx_xx_x_x_x));
            }

            // Both calls use the object's own key member, so the built string and the second value
            // go to the same key.
            _mO._xxxxx_x______x___x_xx__(_mO._xx__x_xxxx_x_x_xxx__x_, _co.ToString());
            _mO._x_x__x__xx_xx_x___xx__(_mO._xx__x_xxxx_x_x_xxx__x_, ___x____xxxx___x____xx__.__xx_____x_x__xxxxxx__xx(_xxxx_xx___xx___xx__xx_));
            return _mO;
        }
    }
}
