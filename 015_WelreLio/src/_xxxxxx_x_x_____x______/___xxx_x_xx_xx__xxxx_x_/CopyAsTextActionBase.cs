/*
 * Copies thought selections to the clipboard in two ways: one exports them through
 * BrainFolderExporter and puts the result on the clipboard as text, and the other turns a
 * clipboard item into bytes under a custom data type. Both paths collect the selected Guid list
 * and fall back to a single id when nothing is selected. Both build the item through the same cast
 * call with false and show a notification that starts with the id count. Both report a failure
 * through the same error call with the exception message. ThoughtCopyAction first gives the editor
 * a chance to handle the copy. Its enabled check and its two label methods test similar editor,
 * selection and active-window conditions before deferring to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using CalsaVia;
using Xwt;
using WelreLio.Core.Logging;
using WelreLio._x__xx_xxx___x_xxxxx__xx.__x_xx_x_xx__x_xx_xxx___;
using WelreLio.__x_x_x_x____xx_xx__x.___x_xxx_x_xxxx_xx_x___;
using EditorSelection = Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___;
using Ixlerio.__x__x_xx__x_xxxxx__x__xx.__xxxx_x__xx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx__x___x___x_x_xx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x___xx_xxx_x_xxx_x_.__x_x___xxxxxx_x_x_x_;
// using Localizer = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using ClipboardItem = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___;
using Notification = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_ {
    /// <summary>
    /// Supplies a shared enabled check and the CopyAsText routine, and its constructor is
    /// protected.
    /// </summary>
    public abstract class CopyAsTextActionBase : __xx_xxx__xxx_x_xx_x_x {

        /// <summary>
        /// The result is true only when the first flag, the editor property and the selection test
        /// all hold. The selection test passes with two or more selected ids, or with any count
        /// when the second flag is set. For example, one selected id with the second flag false
        /// gives false.
        /// </summary>
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x args) {
            if (_x_xxxxxxxx_xx___x_____)
                if (_xxx__xx_xxxx_xx_xx_xxxx.__xxx_x_xx__xxx__xx__xx)
                    if (_xxxxxx_xxx___x_x_x_xxx_.__xx____xxxxx_x___x_x_.Count() > 1 || ______xxx__xxxxxx___x___)
                        return true;
            return false;
        }

        /// <summary>
        /// Delegates to the enabled check, so both overrides give the same answer for the same
        /// args.
        /// </summary>
        public override bool ___x__x_x___xxx__xxx_x__(____x__x_xx_x____xxx___x args) {
            return ___x_xxxx_xxx_xxxxxxx___(args);
        }

        /// <summary>
        /// formatted goes unchanged to the exporter's text method, so the caller chooses which text
        /// rendering reaches the clipboard.
        /// </summary>
        public void CopyAsText(bool formatted) {
            try {
                List<Guid> selectedThoughts;
                // With nothing selected the copy uses the single id from that object, so the
                // export is never empty and the notification count is 1 in that case.
                if (_xxxxxx_xxx___x_x_x_xxx_.__xx____xxxxx_x___x_x_.Count == 0) {
                    selectedThoughts = new List<Guid>();
                    selectedThoughts.Add(_x_x_x____xx_xx__x_xx_x.Id);
                } else {
                    // Copying the selection into a new list means later changes to the selection
                    // do not change the ids being exported.
                    selectedThoughts =
                        new List<Guid>(_xxxxxx_xxx___x_x_x_xxx_.__xx____xxxxx_x___x_x_);
                }
                // Builds the clipboard item from the ids with the same call and false argument
                // that the byte copy in ThoughtCopyAction uses.
                ClipboardItem item =
                    ((_x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_)._x_x_xx__x_x___xx_x___(selectedThoughts, false).Item;
                // The exporter gets the same object and the item, and its method is run before any
                // text is read from it.
                BrainFolderExporter exporter =
                    new BrainFolderExporter(____xx____xx_xx__xx_, item);
                exporter._x_xxx_x_xx__xx__x_x_x();
                _x_xxx_xxx___xx___xxxxx_.__x__x__xxxxxx__x___x___(false);
                // Only text is placed on the clipboard here; the byte form is set only by
                // ThoughtCopyAction.
                Clipboard.SetText(exporter.__x___xx__xx_xxx_xxxxxxx(formatted));
                // The message begins with the number of ids copied. For example, three selected
                // ids give 3, then the separator character, then the localized text.
                Notification notification = Notification
                    .____x___x_x_x___xxxx__x(
                        selectedThoughts.Count()
                        + "ø"
                        + Localizer.GetText(
                            "",
                            0,
                            false),
                        ((_x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_)._xxxx____x__xx____x_x_x,
                        ((_x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__,
                        Notification.__x_x__x_____x__xx_xxxx_.__xxxx,
                        WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.______xxxx_xxx_x_xx__);
                // The notification is reached only after the clipboard was set, because an
                // exception in any earlier step jumps to the catch.
                ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(notification);
            } catch (Exception e) {
                // Any failure in the export is caught and shown with its message instead of being
                // rethrown from this method.
                ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(
                    Localizer.GetText(
                        "",
                        0,
                        false),
                    e.Message);
            }
        }

        /// <summary>
        /// Because the constructor is protected, only derived types can create instances.
        /// </summary>
        protected CopyAsTextActionBase() {
        }
    }

    /// <summary>
    /// Registered under the Edit.Copy key given in the attribute.
    /// </summary>
    [__x__x________x_x__x__x("Edit.Copy")]
    public class ThoughtCopyAction : __xx_xxx__xxx_x_xx_x_x {

        /// <summary>
        /// Checks run in order and the first one that returns decides. A false result can only come
        /// from one of the returned expressions or from the empty-text test. When no branch
        /// returns, when the first flag is false, or when a check throws, the result is true.
        /// </summary>
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x args) {
            try {
                if (_x_xxxxxxxx_xx___x_____) {
                    // Applies when the editor's mode flag is false. A successful selection lookup
                    // enables the action at once; otherwise the nested flag on the editor's
                    // sub-object decides.
                    if (___xxxxx_xx___x_x____x_x._xxx__x__x__xxx__x__x__ && !_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx) {
                        EditorSelection selection;
                        if (_xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_._x__x_xxx_xxx____x__(
                            _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_.___x_x_x_xx_xxxxxx__x,
                            out selection)) {
                            return true;
                        }
                        return _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x
                            ._x_____xx____xxxx_xx_.___x______xx__xxx____xx_;
                    }
                    // The null test comes first, so the property chain is read only on an existing
                    // object.
                    if (_xxx__xx_xxxx_xx_xx_xxxx.___x___xxx_____xxxxx__ != null
                        && _xxx__xx_xxxx_xx_xx_xxxx.___x___xxx_____xxxxx__._______x__x_xx_x___x____
                            ._x_x___x_x_x__x_x_xx_xx) {
                        return _xxx__xx_xxxx_xx_xx_xxxx.___x___xxx_____xxxxx__._______x__x_xx_x___x____
                            .______xxx____xxxx_xx_x_._x_____xx____xxxx_xx_.___x______xx__xxx____xx_;
                    }
                    // Only a focused active window is consulted. Its result is true when either
                    // pair of its flags both hold, so the first pair being true and true gives
                    // true whatever the second pair is.
                    if (__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x != null
                        && __xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x.HasFocus) {
                        __xx_xx_xxxxx__x_x___x activeWindow = __xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x;
                        return (activeWindow.__xx__x_____xxxx___xxxx 
                            && activeWindow._xxx_xx_x_x__xx__xxx___x) 
                            || (activeWindow._x__xx_xxx__xxx__x_xxx 
                                && activeWindow._x_x_xxx_x_xxx_xxx_xx_xx);
                    }
                    if (_xxx__xx_xxxx_xx_xx_xxxx.___x______x__xxxx__x_xx != null
                        && _xxx__xx_xxxx_xx_xx_xxxx.___x______x__xxxx__x_xx._x_x________x_xx__x_x_)
                        return true;
                    // In the editor mode an empty text of length 0 disables the action. This is
                    // the same text that execution copies directly in that mode.
                    if (_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx
                        && _xxx__xx_xxxx_xx_xx_xxxx.__xxx_x________xxxxx_x_._xx____xxx_x____x__x_x_x
                            ._x__x_x__x__x__xx_xx___._xxx_xx_x_xxx__xxx__x_.Length < 1)
                        return false;
                }
            } catch (Exception e) {
                // The exception is logged with 39 and swallowed, and the method then goes on to
                // return true.
                Log._xxxx_x_x__xx_xx_x__x_(
                    WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                        .___xxx___x_x__xxx____x(
                            "" + $"{e}"),
                    39);
            }
            return true;
        }

        /// <summary>
        /// Chooses the label from conditions like those in the enabled check, and uses the base
        /// label when no branch returns.
        /// </summary>
        public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x args) {
            if (_x_xxxxxxxx_xx___x_____) {
                if (______xxx__xxxxxx___x___
                    && !_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx
                    && __xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x == null
                    && ___xxxxx_xx___x_x____x_x.__xxxx_xxx_xxx_xxxxx__) {
                    // Only args whose field is 0 or equals the constant get the count-based label;
                    // other values fall through to the editor checks below.
                    if (args._xxx_x____xxx___xx__xx == 0
                        || args._xxx_x____xxx___xx__xx ==
                        _xxxxxx_____xx__xxx__._____xxxxxx___xx__xxx___) {
                        int selectedCount = _xxxxxx_xxx___x_x_x_xxx_.__xx____xxxxx_x___x_x_.Count;
                        // With no selection, the label appends the name of the same object whose
                        // id the byte copy uses as its fallback.
                        if (selectedCount == 0) {
                            return Localizer.GetText(
                                    ____x_x___xxx_x__x__xx_x(0, ""),
                                    0,
                                    false) +
                                "" + _xxxxxx_xxx___x_x_x_xxx_._x__x_x___xxx___xxxx__x_.Name
                                + "";
                        }
                        // With exactly one id, the name is looked up through the cast call, and
                        // Single matches the count of 1 just checked.
                        if (selectedCount == 1) {
                            string matchingThoughtName = ((_x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).__x_x____xxx___xxx_x_xxx(
                                _xxxxxx_xxx___x_x_x_xxx_.__xx____xxxxx_x___x_x_.Single()).Thought.Name;
                            return Localizer.GetText(____x_x___xxx_x__x__xx_x(1, ""), 0, false)
                                   + "" + matchingThoughtName + "";
                        }
                        // Two or more ids use the GetText overload that takes arguments, passing
                        // the count as text; for example, 4 selected ids pass "4".
                        return Localizer.GetText(
                            ____x_x___xxx_x__x__xx_x(selectedCount, ""),
                            new[] { selectedCount.ToString() });
                    }
                }

                EditorSelection selection;
                // Reached when the count-based label did not apply. A successful editor selection
                // lookup whose nested flag is false returns one fixed label.
                if (!_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx
                    && ___xxxxx_xx___x_x____x_x._xxx__x__x__xxx__x__x__
                    && _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_._x__x_xxx_xxx____x__(
                        _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_.___x_x_x_xx_xxxxxx__x, out selection)
                    && !_xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_
                        .___x______xx__xxx____xx_) {
                    return Localizer.GetText(
                        "",
                        0,
                        false);
                }
                // Otherwise, in the same editor state, the label depends on whether that editor
                // string is null or empty.
                if (___xxxxx_xx___x_x____x_x._xxx__x__x__xxx__x__x__
                    && !_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx) {
                    if (!string.IsNullOrEmpty(
                        _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_._x_x___xxxxx____xx_x_))
                        return Localizer.GetText(
                            "",
                            0,
                            false);
                    return Localizer.GetText(
                        "",
                        0,
                        false);
                }
            }

            // The base label is used when the first flag is false or when no branch matched.
            return base._x_x__x___xxxx_x_xxx_xx_(args);
        }

        /// <summary>
        /// Follows the label method branch for branch but passes 1 instead of 0 to GetText. In the
        /// count branch it reads the count from another object's collection and has no separate
        /// cases for zero or one.
        /// </summary>
        public override string __xxxxxxxxxx_xxx_x__x___(____x__x_xx_x____xxx___x args) {
            if (_x_xxxxxxxx_xx___x_____) {
                if (______xxx__xxxxxx___x___
                    && !_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx
                    && __xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x == null
                    && ___xxxxx_xx___x_x____x_x.__xxxx_xxx_xxx_xxxxx__) {
                    if (args._xxx_x____xxx___xx__xx == 0
                        || args._xxx_x____xxx___xx__xx ==
                        _xxxxxx_____xx__xxx__._____xxxxxx___xx__xxx___) {
                        // The count only goes into the key builder here, and no name is appended.
                        return Localizer.GetText(
                            ____x_x___xxx_x__x__xx_x(
                                ((_x_x_x__xx_xxxx_xx__x_xx)_x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x)
                                    .___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.Count(),
                                ""),
                            1,
                            false);
                    }
                }

                EditorSelection selection;
                if (!_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx
                    && ___xxxxx_xx___x_x____x_x._xxx__x__x__xxx__x__x__
                    && _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_._x__x_xxx_xxx____x__(
                        _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_.___x_x_x_xx_xxxxxx__x, out selection)
                    && !_xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_
                        .___x______xx__xxx____xx_) {
                    return Localizer.GetText(
                        "",
                        1,
                        false);
                }
                if (___xxxxx_xx___x_x____x_x._xxx__x__x__xxx__x__x__
                    && !_xxx__xx_xxxx_xx_xx_xxxx.____x_x_xx_x_xx____x_xxx) {
                    if (!string.IsNullOrEmpty(
                        _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_._x_x___xxxxx____xx_x_))
                        return Localizer.GetText(
                            "",
                            1,
                            false);
                    return Localizer.GetText(
                        "",
                        1,
                        false);
                }
            }

            return base.__xxxxxxxxxx_xxx_x__x___(args);
        }

        /// <summary>
        /// Because the method is static, it reads the static member directly and needs no action
        /// instance. Each call overwrites the item's property.
        /// </summary>
        public static void ApplyBrainInfo(ClipboardItem item) {
            item.__xxxxxx_x_xx______x___ = DistribHelpers
                ._xx__xx______x_xxx__xx_x(____xx____xx_xx__xx_);
        }

        /// <summary>
        /// A single logger is shared by every instance and is used by the enabled check and the
        /// byte copy path.
        /// </summary>
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger
            Log = WelreLio.__xxx__x_x_xxx__xx_xx_xx
                .__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger("");

        /// <summary>
        /// Tries three paths in order and stops at the first one that handles the copy: the editor,
        /// then the selection copied as bytes, then the platform call.
        /// </summary>
        protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x args) {
            // First see if our editors has special support for copy and return the data so it can deal
            // with it.
            ___xxx__x__x_x__x_xxx___ editor = _xxx__xx_xxxx_xx_xx_xxxx;
            if (editor != null) {
                // When the editor reports this flag, its sub-object's method decides: true ends
                // the copy, and false lets the later paths run.
                if (editor._xxx__x___xx_x__x____xx_) {
                    if (editor.__xx__xxx__x__x_x__xxxx_.__xx__xxx_xx_x_xx____x())
                        return;
                } else if (editor.____x_x_xx_x_xx____x_xxx) {
                    // In the other editor mode, the editor's text is copied directly and nothing
                    // else runs, even when the text is empty.
                    Clipboard.SetData(
                        TransferDataType.Text,
                        editor.__xxx_x________xxxxx_x_._xx____xxx_x____x__x_x_x
                            ._x__x_x__x__x__xx_xx___._xxx_xx_x_xxx__xxx__x_,
                        true);
                    return;
                }
            }
            // All four conditions must hold and the args field must be 0 or the constant; any
            // other case goes straight to the platform call.
            if (______xxx__xxxxxx___x___
                && _x_xxxxxxxx_xx___x_____
                && ___xxxxx_xx___x_x____x_x.__xxxx_xxx_xxx_xxxxx__
                && _xxx__xx_xxxx_xx_xx_xxxx.__xxx_x_xx__xxx__xx__xx) {
                if (args._xxx_x____xxx___xx__xx == 0
                    || args._xxx_x____xxx___xx__xx ==
                    _xxxxxx_____xx__xxx__._____xxxxxx___xx__xxx___) {
                    try {
                        List<Guid> ids;
                        // As in CopyAsText, an empty selection falls back to one id, taken here
                        // from the object after a cast.
                        if (_xxxxxx_xxx___x_x_x_xxx_.__xx____xxxxx_x___x_x_.Count() > 0)
                            ids = new List<Guid>(_xxxxxx_xxx___x_x_x_xxx_.__xx____xxxxx_x___x_x_);
                        else {
                            ids = new List<Guid>();
                            ids.Add(((___x___xxx__xx___x__xx_)_xxxxxx_xxx___x_x_x_xxx_._x__x_x___xxx___xxxx__x_).Id);
                        }
                        ClipboardItem item = ((_x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_)
                            ._x_x_xx__x_x___xx_x___(ids, false).Item;
                        // Runs before the byte conversion, so the conversion sees the updated
                        // property.
                        ApplyBrainInfo(item);
                        byte[] data = item._xxx_xxxxxxx__xxx_xx___();
                        // The bytes are stored under the custom type from that static member
                        // rather than as text.
                        Clipboard.SetData(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____, data, true);
                        Notification notification = Notification
                            .____x___x_x_x___xxxx__x(
                                ids.Count() + "" + Localizer.GetText(
                                    "",
                                    0,
                                    false),
                                ((_x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_)._xxxx____x__xx____x_x_x,
                                ((_x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__,
                                Notification.__x_x__x_____x__xx_xxxx_.__xxxx,
                                WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.______xxxx_xxx_x_xx__);
                        ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(notification);
                    } catch (Exception e) {
                        // The failure is logged with 163 and then reported to the user. The return
                        // that follows still runs, so the platform call is skipped after a failure
                        // too.
                        Log
                            .____xx____x____xx_______(
                                WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x
                                    .___xxx___x_x__xxx____x(
                                        "",
                                        e),
                                163);
                        ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(
                            Localizer.GetText(
                                "",
                                0,
                                false),
                            e.Message);
                    }
                    // Returning here stops the platform call from also running after this path.
                    return;
                }
            }

            // Reached when neither the editor nor the byte copy handled the request.
            ___xxxx_x_x_xx__x_____x.Platform.__x___x_x_xx_xxx____();
        }

        /// <summary>
        /// Always false for this action.
        /// </summary>
        public override bool ____x_xxxxx_x_xx_x_xx
            => false;
    }
}
