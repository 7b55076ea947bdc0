/*
 * A slice of a partial class that handles thoughts: looking them up, creating them from paths or
 * attachments, moving or linking them, and checking files before removal. Most methods hand the
 * real work to a static data-layer helper and then adjust shared state afterwards. After creating
 * or moving thoughts, the code writes each new id into a history-like object and then writes the
 * previously current id back, so the earlier entry ends up on top again. A refresh call on the
 * shared object then follows. File and directory availability is checked by one private helper,
 * which also reports problems to the user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x__xx_______xx____xx_x
    {
        public _xxxx_xxxx_x_x__x_xxx_x __xx__x_xxx_x__x____xx_(string name)
        {
            // An empty or null name never reaches the data layer; the caller gets a failure result
            // that carries a single message instead.
            if (string.IsNullOrEmpty(name))
                return __x__x_x_x___x__xx_x_xx_<_xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[] { _xx__xxxx_x_xxx_x_x_("", "b\nG ·o") });
            return ___x_____xxx__x_x______.__x_xx__xxxxx_x__xx___(_x_xx______xx_x_x_xxxx_, name);
        }

        public _xxxx_xxxx_x_x__x_xxx_x _xxx__xx__xx__x__x____xx(Guid thoughtId)
        {
            // The lookup result is fetched first. Whether it succeeds or not, the id is then
            // stored in both shared properties.
            _xxxx_xxxx_x_x__x_xxx_x result = ___x_____xxx__x_x______._xx___xx_xx__xx_x_xx__(_x_xx______xx_x_x_xxxx_, thoughtId);
            _x_x_xx_x_xx____________.___xx_x_xxx___xx___x___x.___xx_x_x_____x_x_xxxxx_ = thoughtId;
            _x_x_xx_x_xx____________._xx____xxx____xxx___xx_x._xx__x____xx____xxxxxxx = thoughtId;
            return result;
        }

        public void _x_xxx__xx___xxxxx__x__(Guid id)
        {
            __x_x_xxx___xx___x_xxxx_.___xxxxxxxx_xx_xx_xxx_x(id);
        }

        public void _xxxxxx_x_xx____xxx_x_(bool force)
        {
            // The log entry formats one value into a decoded template and is tagged with the fixed
            // code 3071. This happens before any state is touched.
            _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("JHDZR6 1;7\u001F\u0005\u001D\u001D¡Êý÷ôÊèÝ×´¢¶¡üË\u0091Á\u0085)", ""), new object[] { ___x_x__x_x_xxxx__x__xx }), 3071);
            _x_x_xx_x_xx____________.__x_x_x_xx_xxxxx__x__xxx();
            _x__xx___xx_xxx_x__x___._x____x_x___xx_xxxx__x_(this, force);
            // The null-conditional call skips this step when the field is unset. The event below
            // is still raised.
            __x_x_xxx___xx___x_xxxx_?._x_xx_x___x______xx__x_();
            _xx_xxxx____x_x_______x_(System.EventArgs.Empty);
        }

        public _xxx_x_xx__x_x_______x ___xxx_x_x______xx_x____(Guid parentId, _xxx___x_xx_xx__x__x_x_x relation, string path, _xx____x__xxx____x______ options, Guid? typeId, bool firstOption, bool secondOption, bool selectFirst)
        {
            _xxx_x_xx__x_x_______x result = new _xxx_x_xx__x_x_______x();
            // The decoded marker is removed from the path before the existence check. Note that
            // the fallback branch at the end still receives the original, unstripped path.
            string cleanPath = path.Replace(_xx__xxxx_x_xxx_x_x_("â", "\u00AD\u001Fæ&;\u0093ú\u000C"), "");
            // Only a non-empty path that passes the static check takes the attachment route. Every
            // other path goes to the generic create call.
            if (!string.IsNullOrEmpty(cleanPath) && WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._xx_xxxxxx_xxxx_x__x(cleanPath, false))
            {
                _xxx_xx_x_x_x____xx_x__ attached = _x___x_xx_x___xx______x_(_x_xx___x___xxxx___xx_x_(__x___x_x_xxxx___x_xx__.Default, new string[] { cleanPath }), __xx_x_x_x_x_xx___x__x__._x__xx__xxxxxx_______xx, false, false, new string[] { cleanPath });
                // When attaching fails, only the errors are copied across, and result.Thoughts
                // stays at its default.
                if (attached.__xx_xx_xx__x___x_____x_())
                    result.Errors.AddRange(attached.Errors);
                else
                {
                    List<__xx_____x_xx___x___xx_> list = new List<__xx_____x_xx___x___xx_>();
                    foreach (__x__xx_x__xx__xx__xx___ attachment in attached.Data.Attachments)
                    {
                        // Each attachment is resolved to its source thought. Attachments whose
                        // thought comes back null are skipped silently, so the list can be shorter
                        // than Attachments.
                        __xx_____x_xx___x___xx_ thought = _xx_xx__x_x_x_x__x_x____(attachment.SourceId).Thought;
                        if (thought != null)
                        {
                            if (typeId.HasValue)
                            {
                                thought.TypeId = typeId;
                                // With a type given, the thought takes that TypeId and is also
                                // linked under the type as a Child.
                                _xx_x_x__xx_x_xx_x__xx(typeId.Value, thought.Id, _xxx___x_xx_xx__x__x_x_x.Child);
                            }
                            // The active id falls back to the second field when nothing is active.
                            // That fallback value is then compared with parentId.
                            Guid activeId = __x_x_xxx___xx___x_xxxx_._x_xxx__xxx____xxxx__x__?.Id ?? __x_x_xxx___xx___x_xxxx_._xx__xx__xxxxxx__x___x__;
                            if (activeId != parentId)
                                _x__xx_x__xxxxxx__x_(thought.Id, parentId);
                            // The parent link is skipped only for a Child relation whose parent is
                            // already active. Example: relation Child with activeId equal to
                            // parentId creates no link; Child with a different activeId calls the
                            // move helper above and then links; Jump links whatever the active id
                            // is.
                            if (relation != _xxx___x_xx_xx__x__x_x_x.None && (relation != _xxx___x_xx_xx__x__x_x_x.Child ||
                                                                          activeId != parentId))
                                _xx_x_x__xx_x_xx_x__xx(parentId, thought.Id, relation);
                            list.Add(thought);
                        }
                    }
                    // A fresh list replaces whatever Thoughts held, so only the thoughts resolved
                    // in this call are returned.
                    result.Thoughts = new List<__xx_____x_xx___x___xx_>();
                    result.Thoughts.AddRange(list);
                }
            }
            else
                result = ___x_____xxx__x_x______.__________x__xxx__xx_xx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, path, relation, options, parentId, typeId, firstOption, secondOption);

            if (!result.__xx_xx_xx__x___x_____x_())
            {
                // With selectFirst set, the first created thought becomes the selection and the
                // history steps below are skipped.
                if (selectFirst)
                    _xx____x__xxx_xxx__xx___(result.Thoughts.First().Id, true, null);
                else
                {
                    // The current entry is captured before the loop so it can be pushed again
                    // afterwards. Example: with previous P and new thoughts A and B, the pushes
                    // are A, B, then P.
                    Guid? previousId = _xx_xxx_x___x_xxxx__xxxx._xx_____xxxxx__xx_x__x__();
                    foreach (__xx_____x_xx___x___xx_ thought in result.Thoughts)
                    {
                        _x_x_xx_x_xx____________._x__xxxx__xxxx__x_xxx_._x__xxx_x_x_xxxx__x_x_(thought.Id);
                        _xx_xxx_x___x_xxxx__xxxx._x__xxx_x_x_xxxx__x_x_(thought.Id);
                        _x_x_xx_xxxxx_xxx__x_xx._xx______xx_x___xxxxxxxx(thought.Id);
                    }

                    // If there was no previous entry, the last created thought stays on top.
                    if (previousId.HasValue)
                    {
                        _xx_xxx_x___x_xxxx__xxxx._x__xxx_x_x_xxxx__x_x_(previousId.Value);
                        _x_x_xx_xxxxx_xxx__x_xx._xx______xx_x___xxxxxxxx(previousId.Value);
                    }

                    _x_x_xx_x_xx____________.__x_x_x_xx_xxxxx__x__xxx();
                }
            }

            return result;
        }

        public _xxx_x_xx__x_x_______x _xx___xx_x__x__x__x_xxxx(List<Guid> thoughtIds, Guid targetId, Dictionary<Guid, Guid> idMap, bool navigate)
        {
            // The lambda passes each id to the document's own resolver, so the helper can query
            // thoughts while it works.
            _xxx_x_xx__x_x_______x result = ___x_____xxx__x_x______._x__xxx_x_xxxxx_x_____(_x_xx______xx_x_x_xxxx_, thoughtIds, targetId, idMap, id => _xxx_xxxxx__x_x_x_xx_xx_(id));
            if (result._x_x___xxxxx__xxxx___x__())
            {
                __xx_____x_xx___x___xx_ thought = result.Thoughts[0];
                // A value in ForgottenDateTime forces navigation even when navigate is false.
                if (navigate || _x_x_x_xx_x__xxx__xx__x.ForgottenDateTime.HasValue)
                    _xx____x__xxx_xxx__xx___(thought.Id, true, null);
                else
                {
                    // This is the same capture-push-restore order used after creation, but only
                    // the first thought is recorded, and the third recorder call is left out.
                    Guid? previousId = _xx_xxx_x___x_xxxx__xxxx._xx_____xxxxx__xx_x__x__();
                    _x_x_xx_x_xx____________._x__xxxx__xxxx__x_xxx_._x__xxx_x_x_xxxx__x_x_(thought.Id);
                    _xx_xxx_x___x_xxxx__xxxx._x__xxx_x_x_xxxx__x_x_(thought.Id);
                    if (previousId.HasValue)
                        _xx_xxx_x___x_xxxx__xxxx._x__xxx_x_x_xxxx__x_x_(previousId.Value);
                    _x_x_xx_x_xx____________.__x_x_x_xx_xxxxx__x__xxx();
                }
                // This call runs on every result that passes the check, whichever branch was
                // taken.
                __x_x_xxx___xx___x_xxxx_._x_xx_________x_xx_x____();
            }
            return result;
        }

        public _xxxx_xxxx_x_x__x_xxx_x _____x____xx__x__xxxxxx_(List<Guid> thoughtIds)
        {
            ___x_____xxx__x_x______.__x_x_xxxxxx_x__xx___xxx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds);
            // The follow-up call runs after the data-layer call returns. The method always returns
            // a result built from a null table, whatever that call did.
            _x____xxx_xx_xxxxxxxxx__();
            return _xxxx_xxxx_x_x__x_xxx_x.___x____x__xxx_x__xx_x_((Hashtable)null);
        }

        private __xx__xxxxxxxxxxxxx_____ ________xx__xx__xxxx__x(string path, bool alternateWording, bool report = true)
        {
            // A path that is neither an existing file nor an existing directory keeps Available
            // and produces no report.
            __xx__xxxxxxxxxxxxx_____ status = __xx__xxxxxxxxxxxxx_____.Available;
            string lockedPath = "";
            if (System.IO.File.Exists(path))
                status = _x_x_xxxxxx__xx_x__x_xx.__xx__x_x__x___x__x_xx__(path);
            else if (Directory.Exists(path))
                status = _x_x_xxxxxx__xx_x__x_xx._x_x_xxx__xx___xx____x_(path, ref lockedPath);
            // The non-short-circuit & evaluates both operands, and report only controls the
            // message. The status is returned either way.
            if (status != __xx__xxxxxxxxxxxxx_____.Available & report)
            {
                path = string.IsNullOrEmpty(lockedPath) ? path : lockedPath;
                string fileName = Path.GetFileName(path);
                // Each wording set handles InUse and AccessDenied separately and has a shared
                // message for any other non-Available status. Each message pairs a title with the
                // file name formatted into the body.
                if (alternateWording)
                {
                    if (status == __xx__xxxxxxxxxxxxx_____.InUse)
                        __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(_xx__xxxx_x_xxx_x_x_("gTKL'*1u#\u001D\u0004\u0016\u001DíáöôÕ\u0086âÙË¡\u008D»µ\u0085®\u0080º\u0089pI`xII", ""), 1, false), string.Format(Translator.GetText(_xx__xxxx_x_xxx_x_x_("üÖ¹ÎÑæ×ÖÏÕñ½õä÷íôæçô×ÍÀè¶ )(Yh⇮¥¨®¥", ""), 0, false), (object) fileName));
                    else if (status == __xx__xxxxxxxxxxxxx_____.AccessDenied)
                        __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(_xx__xxxx_x_xxx_x_x_("çÔËÌ§ª±õ£\u009D\u0084\u0096\u009Dn`quV\u0007}XH \n:6\u0004!\u00019\u0008ðÉàøÉÉ", "\u0003p¨\u008Ev"), 1, false), string.Format(Translator.GetText(_xx__xxxx_x_xxx_x_x_("o\\T5-!\"\u000B\r\u000E\u0005WÒâïñÓÍÆÈþÖª¨", "÷í\u000C:í\u0080"), 0, false), (object) fileName));
                    else
                        __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(_xx__xxxx_x_xxx_x_x_("¨\u0089\u0080\u0089cnu9_QXRY)%*8)J&\u001D\u000FåÁçùùêÄþÍË\u0084¿µ²\u008C", "%«{\u0099ïÁëTFT"), 1, false), string.Format(Translator.GetText(_xx__xxxx_x_xxx_x_x_("àÅßÌÚ¨¹\u0082²\u0087\u009EÞ¢\u0090mc{lLoY[[\u001682.\u0004", ""), 0, false), (object) fileName));
                }
                else if (status == __xx__xxxxxxxxxxxxx_____.InUse)
                    __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(_xx__xxxx_x_xxx_x_x_("UmrNvnªÊÅÈ ÄÛ×ÅÈ", "^]\u0085\u0083"), 1, false), string.Format(Translator.GetText(_xx__xxxx_x_xxx_x_x_("F½éÙÿÏÇóË½Ï¬æÚ»±¼¬ÆÍÉËîíÜäÞàÈÝĤàâǬÏÍ", "lúLª¿ÑOë\u0092\u0097"), 0, false), (object) fileName));
                else if (status == __xx__xxxxxxxxxxxxx_____.AccessDenied)
                    __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(_xx__xxxx_x_xxx_x_x_("ðÕ¯¼ª¸©²\u0082\u0097\u008E/LjzxPN", "þ¥ù\u0015÷ç:"), 1, false), string.Format(Translator.GetText(_xx__xxxx_x_xxx_x_x_("aF^C[+8\u00053\u0004\u001FA$\u0018åïÝ÷ÌÞèÜÐ¦", "ù°û{^HÐ"), 0, false), (object) fileName));
                else
                    __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(_xx__xxxx_x_xxx_x_x_("\r:2\u0017\u000F\u001F\u000C)ïèãµæÌÜÒÊ\u00A0", "\u008Bá½#ì\u001BÂCß¥A"), 1, false), string.Format(Translator.GetText(_xx__xxxx_x_xxx_x_x_("áÆÞÃÛ«¸\u0085³\u0084\u009FÁ£\u0093nb|mOnFZX\u0017?3-\u0005", "4\u0099áòÝ\u000CµÙ_"), 0, false), (object) fileName));
            }

            return status;
        }

        public _xxxx_xxxx_x_x__x_xxx_x __xx_xxx___xx_xx___x___(Guid thoughtId)
        {
            // The scope object is disposed when the method returns, including on the early failure
            // returns.
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null))
            {
                // Every attachment kind is requested, and the filter below narrows them down.
                _xxx_xx_x_x_x____xx_x__ loaded = ___x_____xxx__x_x______.__xxx_xx_xx_xx_____xxx__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.All);
                if (loaded.__xx_xx_xx__x___x_____x_())
                    return __x__x_x_x___x__xx_x_xx_<_xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__((List<string>)null);

                foreach (__x__xx_x__xx__xx__xx___ attachment in loaded.Data.Attachments
                             .Where(x =>
                                 x.Type == _xxx__xx_x____x___xx_xxx.InternalFile ||
                                 x.Type == _xxx__xx_x____x___xx_xxx.ExternalFile ||
                                 x.Type == _xxx__xx_x____x___xx_xxx.InternalDirectory ||
                                 x.Type == _xxx__xx_x____x___xx_xxx.ExternalDirectory).ToList())
                {
                    // External types pass the filter but fail this test. File.Exists is false for
                    // directories, so in practice only existing internal files are checked.
                    if (attachment.Type == _xxx__xx_x____x___xx_xxx.InternalFile || attachment.Type == _xxx__xx_x____x___xx_xxx.InternalDirectory)
                    {
                        string text = _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(attachment);
                        if (System.IO.File.Exists(text))
                        {
                            FileInfo fileInfo = new FileInfo(text);
                            // The read-only flag is cleared before the availability check, and the
                            // change stays in place even if the check then fails.
                            fileInfo.IsReadOnly = false;
                            // Alternate wording with reporting on means the user sees why the file
                            // is blocked. The first unavailable file stops the loop and returns a
                            // failure.
                            if (________xx__xx__xxxx__x(text, false, true) != __xx__xxxxxxxxxxxxx_____.Available)
                                return __x__x_x_x___x__xx_x_xx_<_xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__((List<string>)null);
                        }
                    }
                }

                // The data-layer call is reached only when every checked file is available. It
                // receives the single id wrapped in a list.
                return ___x_____xxx__x_x______.___xx____xx_x_xx____x_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid> { thoughtId });
            }
        }
    }
}
