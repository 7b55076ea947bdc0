/*
 * Moves or copies the file behind a single stored record, found by its Guid, onto a target path,
 * and repeats that for a batch of Guids. The single-item method runs a file step chosen by the
 * Copy/Move mode, then swaps the record's Location and Type as a pair, saves it, logs location and
 * name changes, and records paired forward and Restore entries. The batch method resolves each
 * item's target path from two dictionaries, calls the single-item method, merges every item's
 * errors into one result and reports progress through a callback. Both methods return the same
 * static result early when the context flag is false.
 */
using System;
using System.Collections.Generic;
using System.IO;

using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_._x_x_x_xx__xxxx_xxxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;

namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    public partial class __xxxx_x_x__xxxx__x_____
    {
        /// <summary>
        /// The first string is the prior location: it is the old value of the ChangedLocation entry
        /// and the argument of the Move entries. The second string is the target path, and its file
        /// name becomes the new name. Failures come back as an error result rather than an
        /// exception, except when a debugger is attached.
        /// </summary>
        public __xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx ____xxxxxx____xx_xxx__xx(__x_xxx_x_x___xx_xxxx___ _x__x_xxxx_xx___x_xxx_x_, Guid ________xx_xx__xxxx__x__, string _xxxxxxx__x__x__x__x___x, string __xxx_x_xxx_x_x_x_xxx__, __xxxx_x______x_x__xx_xx.____xxxxx__xxx___x__x_x_ _xxxxx_x_xxx__xx___xxxx)
        {
            // When the flag on the first parameter's member is false, nothing is read or changed.
            if (_x__x_xxxx_xx___x_xxx_x_._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__ == false)
            {
                return __xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>.____x_xxxx____x_xx_xx__();
            }
            try
            {
                // The null-forgiving operator only silences the compiler. If the lookup yields
                // null, the first member access on s throws, and the outer catch turns that into
                // an error result.
                var s = _x__x_xxxx_xx___x_xxx_x_._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(________xx_xx__xxxx__x__)!;
                // Only the last path segment is kept, so a path ending in "notes.txt" gives
                // "notes.txt". It becomes the new Location for two of the type cases below and is
                // compared against s.Name.
                string __xxxx_xxxxx__xxx__x = System.IO.Path.GetFileName(__xxx_x_xxx_x_x_x_xxx__);  // Store filename for safe keeping

                // Copy of a record whose Type is one of these two ends the method after the file
                // step. The record is not saved, nothing is recorded, and the result holds s
                // unchanged. Copy for any other Type falls through to the default branch of the
                // switch below.
                if (_xxxxx_x_xxx__xx___xxxx == __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.____xxxxx__xxx___x__x_x_.Copy)
                {
                    if (s.Type == __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._____x_____x_xxx_xx__x_ ||
                        s.Type == __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx)
                    {
                        try
                        {
                            ___x___xxxxxx__xx_x__xxx._xxxxx_xxx___x_x__x_xxx_(_x__x_xxxx_xx___x_xxx_x_._x___x__x_x_xx___xxx, s, __xxx_x_xxx_x_x_x_xxx__);
                        }
                        catch (IOException __xxxxxx_xxxx____x___x_x_x_)
                        {
                            // An IOException from the file step is logged and reported as a
                            // one-error result. It returns here, so the outer catch never sees it.
                            __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("", "NúµCgs\u0007¶é\u001Cb") +
                                                                      $"{__xxxxxx_xxxx____x___x_x_x_}"), 3755);
                            return __xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new[] 
                            { 
                                _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_x_x_xxxxx____xx__xx("ØÖÙÝËî\u0084¡¥¥¥\u008B\u0098\u0094ecH|pFgPA]#\u0001;8\t\u000C\u0014", "£\u00993-Ñ\u0082"), 0)
                            });

                        }
                        return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx.___x_x_x_x_x_xxx__xx_xxx(new List<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____> { s });
                    }
                }

                // Only Move uses the second static file method. Every other mode, including Copy
                // that passed the check above, takes the default branch, which repeats the file
                // call used for Copy.
                switch (_xxxxx_x_xxx__xx___xxxx)
                {
                    case __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.____xxxxx__xxx___x__x_x_.Move:
                        try
                        {
                            // This call on the first parameter runs before the file step, so it
                            // still happens if the file step then fails.
                            _x__x_xxxx_xx___x_xxx_x_.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("æÔ¥§á\u009B²\u0092\u008E³\u008Duil~pAEFp.3!\u001A)\u0017\u0005\u0017:\rçäú", ""));
                            ___x___xxxxxx__xx_x__xxx._xxxxx__x_xx_x___xxx__xx(_x__x_xxxx_xx___x_xxx_x_._x___x__x_x_xx___xxx, s, __xxx_x_xxx_x_x_x_xxx__);

                        }
                        catch (IOException ____x_xx_xxxxx_xx_xx___xx_)
                        {
                            __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("ú¢£½½»Æ\u0099\u009BÛneg}?@DX^b,(4;\u0015\u0018\u001A\u0015ï²¯", "") +
                                                                      $"{____x_xx_xxxxx_xx_xx___xx_}"), 3766);
                            return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new[] 
                            { 
                                _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_x_x_xxxxx____xx__xx(")\u0001\u0008îú¡ÛòÒÎôØ©««±\u009A\u008A\u0086\u0094µa~lpPLIZ][", "L\u0001\t\u0016´¯"), 0)
                            });
                        }
                        break;

                    default:

                        // Proceed with the update and then cleanup
                        try
                        {
                            _x__x_xxxx_xx___x_xxx_x_.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("¤\u0096dh VsSSpLK'.<6\u0007\u0007\u0004>\u0010ñãÜïÕÇÉôÏ¥¢¼", "\u008F\"Nñ\u0018Aøªï"));
                            ___x___xxxxxx__xx_x__xxx._xxxxx_xxx___x_x__x_xxx_(_x__x_xxxx_xx___x_xxx_x_._x___x__x_x_xx___xxx, s, __xxx_x_xxx_x_x_x_xxx__);
                        }
                        catch (IOException __xxxxx___xxxxxx_x__xxxx_)
                        {
                            __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("ÃíúöÄÌ\u008FÂÒä¨½©\u0099Ç\u0088\u009C\u0090a+waCB^AU,$kx", "") +
                                                                      $"{__xxxxx___xxxxxx_x__xxxx_}"), 3775);
                            return __xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new[] 
                            { _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_x_x_xxxxx____xx__xx("\0>!5\u0013F,\u0019\rýÍóðÌÂÊóÕ¯¯\u009C¹¦\u0084\u0088¸\u0094`at|", ":EñÓ\u001D"), 0)});
                        }
                        break;
                }

                // These two calls run only after the file step succeeded. The second receives a
                // new object built from the Guid argument.
                _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._____x___x____x__xx_x___();
                _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx.__xxxxxx___xx_x_x_____(new _x_x_x_xx__xxxx_xxxx_._x____xxx_x__x___x_x_xx(________xx_xx__xxxx__x__));

                // This Update entry is made before s is changed below. The Update entry near the
                // end is made after all changes, so the two bracket the edit.
                _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(s, __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Update);

                // Handle LOCATION
                if (s.Type == __xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._xxxx_x__x__xx__x__xx__)   // If text update Location 
                {
                    // The branches swap Type within two pairs and set Location to match. A record
                    // leaving the first type of a pair gets the bare file name, and one leaving
                    // the second type gets the full target path. Being an else-if chain, a record
                    // changes Type at most once per call, and Types outside the four keep their
                    // Type and Location.
                    s.Location = __xxxx_xxxxx__xxx__x;
                    s.Type = __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._____x_____x_xxx_xx__x_;
                }
                else if (s.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._____x_____x_xxx_xx__x_)     // If parse to Text need to add exension
                {
                    s.Location = __xxx_x_xxx_x_x_x_xxx__;
                    s.Type = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._xxxx_x__x__xx__x__xx__;
                }
                else if (s.Type == __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._xxx__x__x____x_____x___)   // If rtf update location
                {
                    s.Location = __xxxx_xxxxx__xxx__x;
                    s.Type = __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx;
                }
                else if (s.Type == __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx)     // If parse to text add exension
                {
                    s.Location = __xxx_x_xxx_x_x_x_xxx__;
                    s.Type = __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._xxx__x__x____x_____x___;
                }

                // Update Attachment
                _x__x_xxxx_xx___x_xxx_x_._x_x_______x_x___xx_xx_._xxx_xxx_xxx__x___xx_xxx(s, true, false);
                // The ChangedLocation entry pairs the first string, as the old value, with the
                // current Location. It is recorded even when the Type matched no branch and
                // Location was left as it was.
                _x_xx___xx_x___xx_xx_xx_(_x__x_xxxx_xx___x_xxx_x_, s, __xxxx_x______x_x__xx_xx._xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.ChangedLocation, _xxxxxxx__x__x__x__x___x, s.Location!);

                // If name was changed update needs to be marked as RichText
                if (__xxxx_xxxxx__xxx__x != s.Name)
                {
                    // The old name is captured before it is overwritten, so the ChangedName entry
                    // can carry both values. The record is then saved a second time so the stored
                    // name matches.
                    string __x_xxxxx_xxxxx_____x_ = s.Name!;
                    s.Name = __xxxx_xxxxx__xxx__x;
                    _x__x_xxxx_xx___x_xxx_x_._x_x_______x_x___xx_xx_._xxx_xxx_xxx__x___xx_xxx(s, true, false);
                    _x_xx___xx_x___xx_xx_xx_(_x__x_xxxx_xx___x_xxx_x_, s, __xxxx_x______x_x__xx_xx._xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.ChangedName, __x_xxxxx_xxxxx_____x_, s.Name!);
                }

                // Attachment Api
                switch (_xxxxx_x_xxx__xx___xxxx)
                {
                    // Both Move entries carry the same first string, so the Restore entry refers
                    // back to the prior location.
                    case __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.____xxxxx__xxx___x__x_x_.Move:
                        _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(s, __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.MoveAttachmentToPath, _xxxxxxx__x__x__x__x___x);
                        // Record removal of a file move, backout should restore from original path
                        _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(s, __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.RestoreAttachmentFromPath, _xxxxxxx__x__x__x__x___x);
                        break;
                    default:
                        // Always move to trash when replacing attachment
                        Guid __xxxx_xxxxxx_x__xxx = Guid.NewGuid();
                        _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(s, __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.MoveAttachmentToTrash, __xxxx_xxxxxx_x__xxx);
                        _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(s, __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.RestoreAttachmentFromTrash, __xxxx_xxxxxx_x__xxx);
                        break;
                }

                _x__x_xxxx_xx___x_xxx_x_._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(s, __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Update);

                // These follow-up calls run only on the success path and take the record's
                // SourceId or Id rather than the Guid argument.
                _x___xxx__xx__x_xxxx__x_(_x__x_xxxx_xx___x_xxx_x_, s.SourceId, true);

                // Reset last change. Will be set if update remains within the filesystem
                _x__x_xxxx_xx___x_xxx_x_._x_xx__xxx___xx__x___x.__x_xx_____x__xx__xxx_x(s.SourceId);

                _x__x_xxxx_xx___x_xxx_x_._x_xx__xxx___xx__x___x._xx_xxxx__xxx_x_x_x__(s.Id);

                return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx.___x_x_x_x_x_xxx__xx_xxx(new List<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____> { s });
            }
            catch (Exception ________xxx__x_x_x__xx__x)
            {
                // Any other exception, including one from the lookup or the recording calls, is
                // logged. With a debugger attached it is rethrown; otherwise its message becomes
                // the single error of the result.
                __xxxx_x_x___x____x___x_.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("øºì", ""), ________xxx__x_x_x__xx__x), 3824);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new[] { ________xxx__x_x_x__xx__x.Message });
            }
        }

        /// <summary>
        /// Both dictionaries are keyed by the Guids in the list. The first gives the target path or
        /// file name, and the second gives the prior location passed as the single-item method's
        /// first string. A Guid missing from either dictionary throws KeyNotFoundException, which
        /// is caught for that item and added as an error, and the loop goes on to the next Guid.
        /// </summary>
        public __xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx __xxx_xx__x_x_x__x___x__(__x_xxx_x_x___xx_xxxx___ __x_x_xx_x_xxxx__xxx__x, List<Guid> _x___xxxxx_xxxxxxxxxx_x, Dictionary<Guid, string> _x_xx_x_x______x_xx___, Dictionary<Guid, string> _xx_xxx_xx___x____x_x_, __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.____xxxxx__xxx___x__x_x_ _xx_x___xxx_xx__xx_xx_x, bool _xx_x_xx__xxxxx_x__xx__x, Action<int> _xx___x_____x_____x__xxx)
        {
            // This alias is used only for the flag test; the loop reads the same member again from
            // the parameter.
            _xxx__xxxx_xx_x_xxx____x context = __x_x_xx_x_xxxx__xxx__x._x___x__x_x_xx___xxx;

            if (context._____xx_x___x_x_x_x_x__ == false)
            {
                return __xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>.____x_xxxx____x_xx_xx__();
            }

            // The batch-level call is skipped only for Copy with the bool set; Move picks its own
            // string. The single-item method also makes such a call for each item in its Move and
            // default branches.
            if (
                _xx_x___xxx_xx__xx_xx_x != __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.____xxxxx__xxx___x__x_x_.Copy || _xx_x_xx__xxxxx_x__xx__x == false)
            {
                if (_xx_x___xxx_xx__xx_xx_x == __xx__xxx_x__xx___x_.__xxxx_x______x_x__xx_xx.____xxxxx__xxx___x__x_x_.Move)
                {
                    __x_x_xx_x_xxxx__xxx__x.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("", "æ\u0017UfVâ.lÒ\u0004"));
                }
                else
                {
                    __x_x_xx_x_xxxx__xxx__x.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("ÊÈÉÛ\u0095\u0081¦\u00A0®\u009F\u0091\u0098\u0092\u0099jduyjVe]N.\n=74\n", "û¶F¦d4\u0007"));
                }
            }

            __xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx __xx_xx_x = new __xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx();

            // Counts iterations after which the merged result's check below holds; it is not an
            // index into the list.
            int ___xxx_xx_xxx_xx_xxx = 0;
            // Process each source
            foreach (Guid _xxx_x_xxx___xxx___xx___ in _x___xxxxx_xxxxxxxxxx_x)
            {
                try
                {
                    var _xx_x___x_xx__xx__xx__x = __x_x_xx_x_xxxx__xxx__x._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(_xxx_x_xxx___xxx___xx___)!;
                    string? __x_xxx_x_xxxx_xxxxxx = null;

                    // When the bool is true, the dictionary value is used as the path as it
                    // stands. Otherwise it is a file name placed inside a directory derived from
                    // the record's SourceId, so value "a.txt" and directory D give D combined with
                    // "a.txt".
                    if (_xx_x_xx__xxxxx_x__xx__x)
                    {
                        __x_xxx_x_xxxx_xxxxxx = _x_xx_x_x______x_xx___[_xxx_x_xxx___xxx___xx___];
                    }
                    else
                    {
                        string __x_xx_xxx_xxx__xx___xx = __xxx_____x_x_x_x_xx_.___xxxx__xxx_xxx_x_x(__x_x_xx_x_xxxx__xxx__x._x___x__x_x_xx___xxx)._x_xxxxx__x___xx__x_____(_xx_x___x_xx__xx__xx__x.SourceId);
                        // CreateDirectory does nothing if the directory already exists, so several
                        // items sharing a SourceId do not fail here.
                        Directory.CreateDirectory(__x_xx_xxx_xxx__xx___xx);
                        __x_xxx_x_xxxx_xxxxxx = Path.Combine(__x_xx_xxx_xxx__xx___xx, _x_xx_x_x______x_xx___[_xxx_x_xxx___xxx___xx___]);
                    }

                    // The single-item method returns its own failures as results unless a debugger
                    // is attached. The catch below therefore mostly sees errors from the lookup,
                    // the directory work or a missing dictionary key.
                    __xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx __xxx_xx_xx__x_x___x = ____xxxxxx____xx_xxx__xx(__x_x_xx_x_xxxx__xxx__x, _xxx_x_xxx___xxx___xx___, _xx_xxx_xx___x____x_x_[_xxx_x_xxx___xxx___xx___], __x_xxx_x_xxxx_xxxxxx, _xx_x___xxx_xx__xx_xx_x);

                    // Only errors are copied. The records in a successful item's result are not
                    // added to the batch result.
                    if (__xxx_xx_xx__x_x___x._x__x____x___x___x__xx_())
                    {
                        __xx_xx_x.Errors.AddRange(__xxx_xx_xx__x_x___x.Errors);
                    }
                }
                catch (Exception ______xxxx_x_xx___x_x_x)
                {
                    // A failing item is logged and rethrown under a debugger. Otherwise it is
                    // turned into an error result whose errors are merged, so one bad Guid does
                    // not stop the rest.
                    __xxxx_x_x___x____x___x_.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("%U\u0011", ""), ______xxxx_x_xx___x_x_x), 3869);

                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }

                    // Handle exceptions
                    __xx_xx_x.Errors.AddRange(__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new[] { ______xxxx_x_xx___x_x_x.Message }).Errors);
                }

                // The callback gets the running count only when this check on the merged result
                // holds after the item. A null callback is skipped by the null-conditional call.
                if (__xx_xx_x.__xx_x__x____xx__x_x__xx())
                {
                    ___xxx_xx_xxx_xx_xxx++;
                    _xx___x_____x_____x__xxx?.Invoke(___xxx_xx_xxx_xx_xxx);
                }
            }

            // The merged result holds only errors gathered from the items. An empty list of Guids
            // returns it just as it was constructed.
            return __xx_xx_x;
        }
    }
}
