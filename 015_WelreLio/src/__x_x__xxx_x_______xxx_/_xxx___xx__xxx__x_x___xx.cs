/*
 * Filters incoming entries and passes them to a static member of `_x_x__x_xx_xx_xx__xx`, recording
 * in a flag which of two public entry points supplied them. The flag then gates later work. The
 * clipboard-clearing method and the follow-up steps of both per-entry methods run only when
 * `_xx__xx___x_____` was the last entry point called. Both per-entry methods choose a Cut or Copy
 * token from the entry's type. They run a copy operation for the entry's
 * `_x_x_x_____xxx_xxx_x_xx_`, and then act further only when that operation reports success and
 * returns attachments.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio._x_x_x_xxxx_xxxxx__xx_;
using WelreLio.__x_x__xxx_x____xx__xx_x_x_xx.__x_xxxx__xx___xx___xxx;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x;
using WelreLio.Common.Models.Messages;
using WelreLio.Common.Utilities;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;

// ReSharper disable CheckNamespace
// ReSharper disable UnusedMethodReturnValue.Local

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class _xxx___xx__xxx__x_x___xx
    {
        /// <summary>
        /// Starts false, so nothing gated by it happens before `_xx__xx___x_____` runs. A call to
        /// `_x_x__x__x_xx_x_x_x_x__x` sets it back to false.
        /// </summary>
        private bool __x___x_xxxxx___x_xx_x__;

        /// <summary>
        /// Keeps only entries whose type is Copy, Cut, Move or one of the two attachment-copy
        /// values, and passes them on as a new list. If the input is empty or nothing matches, an
        /// empty list is passed.
        /// </summary>
        private void __xxx__x_x_x_x___x_x__x(List<___xx_x___x_x_xx_xx_x_x> _x___x_____________x____)
        {
            _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.
                _x__xxx__x__xxxx_xxxxx_(
                    _x___x_____________x____.Where(
                            _x_x_x_x_____x_x__x__x_x =>
                                _x_x_x_x_____x_x__x__x_x.___xxx___xx_xxxxxx__xx_ ==
                                _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Copy ||
                                _x_x_x_x_____x_x__x__x_x.___xxx___xx_xxxxxx__xx_ ==
                                _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Cut ||
                                _x_x_x_x_____x_x__x__x_x.___xxx___xx_xxxxxx__xx_ ==
                                _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Move ||
                                _x_x_x_x_____x_x__x__x_x.___xxx___xx_xxxxxx__xx_ ==
                                _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Copy_attachments_aka_file_or_note ||
                                _x_x_x_x_____x_x__x__x_x.___xxx___xx_xxxxxx__xx_ ==
                                _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Copy_attachments_aka_file_or_note_2)
                        .ToList());
        }

        public void _x_x__x__x_xx_x_x_x_x__x(List<___xx_x___x_x_xx_xx_x_x> _xxx_xx___x_x_xxx_x__x_)
        {
            // Because this is set to false, a later call to `_x__x_x___xxxx___xxx_x` leaves the
            // clipboard untouched.
            __x___x_xxxxx___x_xx_x__ = false;
            __xxx__x_x_x_x___x_x__x(_xxx_xx___x_x_xxx_x__x_);
        }

        public void _xx__xx___x_____(List<___xx_x___x_x_xx_xx_x_x> __x_x_x_xx__x___x_x_x_x)
        {
            // Setting this to true enables the clipboard clear and the follow-up calls in both
            // per-entry methods.
            __x___x_xxxxx___x_xx_x__ = true;
            __xxx__x_x_x_x___x_x__x(__x_x_x_xx__x___x_x_x_x);
        }

        public void _x__x_x___xxxx___xxx_x()
        {
            // The Xwt clipboard is cleared only when `_xx__xx___x_____` was the most recent entry
            // point.
            if (__x___x_xxxxx___x_xx_x__)
            {
                Clipboard.Clear();
            }
        }

        public void ___xx__xxxx_x___xx_x_x__(___xx_x___x_x_xx_xx_x_x _x_xx__xxx_x_xxx_xx__xx_)
        {
            var _x_x_x___x_xxx___x_x_x_ = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx;
            _x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__ file_operation_token;
            // The Cut type and both attachment-copy types produce the Cut token, and every other
            // type produces Copy. For example, an entry of type Move yields Copy.
            file_operation_token = _x_xx__xxx_x_xxx_xx__xx_.___xxx___xx_xxxxxx__xx_ ==
                                   _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Copy_attachments_aka_file_or_note ||
                                   _x_xx__xxx_x_xxx_xx__xx_.___xxx___xx_xxxxxx__xx_ ==
                                   _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Copy_attachments_aka_file_or_note_2 ||
                                   _x_xx__xxx_x_xxx_xx__xx_.___xxx___xx_xxxxxx__xx_ ==
                                   _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Cut
                ? _x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__.Cut
                : _x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__.Copy;
            // True when the entry's `__x___x____xxx_x__x_x_` has the same BrainId as the static
            // `_xx_x_xx_x_xxx_x_x__xxx_`. The cast throws if that member is not a
            // `__xx_x_____x_xx___x__x_`.
            var _x_xxx_xxx__xx_x_x__ =
                ((_x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_)_x_xx__xxx_x_xxx_xx__xx_.__x___x____xxx_x__x_x_).BrainId ==
                ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx._xx_x_xx_x_xxx_x_x__xxx_;
            // A one-element array holding the entry's `_x_x_x_____xxx_xxx_x_xx_` is built both for
            // the token value and for the last argument.
            var _x_xxx_xx_x_x_x____xx_x__ = _x_x_x___x_xxx___x_x_x_._x___x_xx_x___xx______x_(
                ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._x_xx___x___xxxx___xx_x_(file_operation_token,
                    new string[] { _x_xx__xxx_x_xxx_xx__xx_._x_x_x_____xxx_xxx_x_xx_ }),
                _x_x_x_xxxx_xxxxx__xx_xx.__xx_x_x_x_x_xx___x__x__.CopySourceAttachments,
                false,
                _x_xxx_xxx__xx_x_x__,
                new string[] { _x_xx__xxx_x_xxx_xx__xx_._x_x_x_____xxx_xxx_x_xx_ });
            // The && order matters: Data.Attachments is read only if the result's check passes.
            // Follow-up runs only when there is at least one attachment and the flag is true.
            if (((__x__x_x_x___x__xx_x_xx_<_xxx_xx_x_x_x____xx_x__>)_x_xxx_xx_x_x_x____xx_x__)._x_x___xxxxx__xxxx___x__() &&
                _x_xxx_xx_x_x_x____xx_x__.Data.Attachments.Count > 0 &&
                __x___x_xxxxx___x_xx_x__)
            {
                // Two static members receive the entry's `_x_x_x_____xxx_xxx_x_xx_`, and then the
                // entry's `_xxxx_____x__x__x__x___` is passed with true.
                ___x_____x____xxxxx_xxx.__xxxx_xxx_____xx_xxx_(_x_xx__xxx_x_xxx_xx__xx_._x_x_x_____xxx_xxx_x_xx_);
                _x__xx__xxx_xxxxxx___x.__x_xxxxx__x_____xx_x_xx(_x_xx__xxx_x_xxx_xx__xx_._x_x_x_____xxx_xxx_x_xx_);
                _x_x_x___x_xxx___x_x_x_._xxxxxxxx_x__x__xxxxxxx(_x_xx__xxx_x_xxx_xx__xx_._xxxx_____x__x__x__x___,
                    true);
            }
        }

        /// <summary>
        /// Works like `___xx__xxxx_x___xx_x_x__`, but takes the caller's source, calls
        /// `_x_x__xx_xx____xxx_x__x` with the file-creation option, and returns the result.
        /// </summary>
        public _xxx_xx_x_x_x____xx_x__ ____xx_x____xx_xxxxx_xxx(
            _x_x_____x_xx_xx___x_x_.IAttachmentSource _xxxx_x_x__x__xx__x__,
            ___xx_x___x_x_xx_xx_x_x _xxxxxxx_xxx___xxxx_x)
        {
            var _x_x_x___x_xxx___x_x_x_ = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx;
            _x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__ file_operation_token;
            file_operation_token = _xxxxxxx_xxx___xxxx_x.___xxx___xx_xxxxxx__xx_ ==
                                   _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Copy_attachments_aka_file_or_note ||
                                   _xxxxxxx_xxx___xxxx_x.___xxx___xx_xxxxxx__xx_ ==
                                   _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Copy_attachments_aka_file_or_note_2 ||
                                   _xxxxxxx_xxx___xxxx_x.___xxx___xx_xxxxxx__xx_ ==
                                   _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Cut
                ? _x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__.Cut
                : _x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__.Copy;
            // The entry's BrainId is compared with the supplied source's BrainId rather than with
            // a fixed static value.
            var _x_xxx_xxx__xx_x_x__ =
                ((_x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_)_xxxxxxx_xxx___xxxx_x.__x___x____xxx_x__x_x_).BrainId ==
                _xxxx_x_x__x__xx__x__.BrainId;
            var _x_xxx_xx_x_x_x____xx_x__ = _x_x_x___x_xxx___x_x_x_._x_x__xx_xx____xxx_x__x(_xxxx_x_x__x__xx__x__,
                ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._x_xx___x___xxxx___xx_x_(file_operation_token,
                    new string[] { _xxxxxxx_xxx___xxxx_x._x_x_x_____xxx_xxx_x_xx_ }),
                _x_x_x_xxxx_xxxxx__xx_xx.__xx_x_x_x_x_xx___x__x__.AllowFileCreationAndCreateNewAttachmentIfFileIdenticalButNotAttachment,
                _x_xxx_xxx__xx_x_x__,
                new string[] { _xxxxxxx_xxx___xxxx_x._x_x_x_____xxx_xxx_x_xx_ });
            // Uses the same success, attachment and flag gate as the other method, but only
            // `_xxxxxxxx_x__x__xxxxxxx` follows. The two static calls are not made here.
            if (((__x__x_x_x___x__xx_x_xx_<_xxx_xx_x_x_x____xx_x__>)_x_xxx_xx_x_x_x____xx_x__)._x_x___xxxxx__xxxx___x__() &&
                _x_xxx_xx_x_x_x____xx_x__.Data.Attachments.Count > 0 &&
                __x___x_xxxxx___x_xx_x__)
            {
                _x_x_x___x_xxx___x_x_x_._xxxxxxxx_x__x__xxxxxxx(_xxxxxxx_xxx___xxxx_x._xxxx_____x__x__x__x___,
                    true);
            }

            // Returned whether or not the gate passed, so callers must check success themselves.
            return _x_xxx_xx_x_x_x____xx_x__;
        }

    }
}
