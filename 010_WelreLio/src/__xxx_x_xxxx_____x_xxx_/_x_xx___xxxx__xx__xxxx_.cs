/*
 * Saves and restores a state object as JSON in a file whose path comes from
 * _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, and looks up thoughts and links by id.
 * __xxxxx_xxxx__x__x__xx_ reads and deserializes the file, then passes the result to
 * _xx__x__xxxxxxx__xxxxx, which picks the thought to activate and restores focus. If that fails
 * with a loaded state, it retries with null. __x___xxx_x___x___xxxxxx copies the current focus,
 * active thought and past ids from the shared _xxxxxx_x__x_x__xxxxx___ field into its state object
 * and writes that object back. The remaining methods pass queries to _x_xxxxx____x_x_x_xxxx_x with
 * the same id, or build display text for thoughts and links.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using _xxx_xx_x_____x_xx_x_x_ = WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._xx_xx__x__xxxx_x____xx;
using _x___x_x_xx______x___x_x_ = WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_x__xxxxxx___x_x___x;
using _x_xxxx_____xx_xxx__x_x = WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_xxxx_____xx_xxx__x_x;
using _xxx_xx______x_x__x_xx_ = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x;
using IAttachmentSource = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.IAttachmentSource;
using _xx_xxx__xxx_xx___xxxx_ = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_;
using _xx_x_x__xxxx_x_x___x__x = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_x_x__xxxx_x_x___x__x;
using __x__x_x____x_x____xxx = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x__x_x____x_x____xxx;
using _xx_xx__x_xxxx_x_x_x_ = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._xx_xx__x_xxxx_x_x_x_;
using ___x__x_xx_x_xx_xx___x_ = WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_;
using _xxx_xxxx_x____xx_x____ = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____;
using ____x__x___xxxx__xxxxx = WelreLio._x_x_x_xx____xx__x_xx___.____x__x___xxxx__xxxxx;
using static WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_;

public abstract partial class _x_xx___xxxx__xx__xxxx_
{
    /// <summary>
    /// Load step: read and parse the file, then restore. A bad file is reported and does not stop
    /// the restore. A restore that fails with parsed state is retried once with no state. Only a
    /// failure with no state escapes to the caller.
    /// </summary>
    public void __xxxxx_xxxx__x__x__xx_()
    {
        // __x___xxx_x___x___xxxxxx derives the path with the same call and id, so load and save
        // use one file.
        string _xxxxx_x_______xx =
            _xx_xxxxx_x____xx___x_x_.__x_x_x_xxxxxxx_x____xx_(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx);
        _xxx_xx_x_____x_xx_x_x_? _x_xx____xx =
            null;
        string? _x_xx______xx = null;
        // When the file is missing, the state and the text both stay null, so the restore falls
        // back to the stored past-id list.
        if (File.Exists(_xxxxx_x_______xx))
            try
            {
                // The raw text is kept apart from the parsed object so the failure report at the
                // restore step can include it, even when it did not deserialize.
                _x_xx______xx = File.ReadAllText(_xxxxx_x_______xx);
                _x_xx____xx =
                    JsonConvert.DeserializeObject<_xxx_xx_x_____x_xx_x_x_>(
                        _x_xx______xx);
            }
            catch (Exception _xxxx__x)
            {
                // A read or parse failure is reported with the path and the exception, and the
                // method carries on. If ReadAllText succeeded but deserialization threw, the text
                // is set and the state is null.
                _xx____x_x_xx___x___x__._xxxx_xx_x_x__x_x(
                    _x__x__x____x_xx_xx__x__(
                        _xxx__xx_x_xxx_xxx__x(
                            "%\u001F\r\u0010\u000C÷ãþö¿ÅÌÁÜª½ð\u00A0¶\u008C\u0080\u0096ÚflcrlLM_S;!!1}4\u0007\u0017\u0001ÐâüæõÐÞÔÖË\u0093¾±©±\u009D\u0091\u0083\u009B&",
                            "KFxV_~×3@fÑ\u000E") +
                        _xxxxx_x_______xx +
                        _xxx__xx_x_xxx_xxx__x("$", "¢·äÄÛ\u0094q\u0090") +
                        $"{_xxxx__x}"));
            }

        try
        {
            // Every exit path from loading goes through this call at least once.
            _xx__x__xxxxxxx__xxxxx(_x_xx____xx);
        }
        catch (Exception _xxxx__x)
        {
            _xx____x_x_xx___x___x__.__xx_xxx_x_xxxxx__xxxx(
                _x__x__x____x_xx_xx__x__(
                    _xxx__xx_x_xxx_xxx__x(
                        "Oi{zVY]T,i36+\u0002\u0004\u0007Zèæ¯×íÔÇËé¬¢¶\u0086¨\u0082\u009E\u0094Â ",
                        "ÞVçì\u009D^\u0011'") +
                    $"{_xxxx__x}" +
                    _xxx__xx_x_xxx_xxx__x("", "]qj)Ã\u0087") +
                    _x_xx______xx));
            // A retry is worth trying only when parsed state was given. A second failure inside
            // the retry is not caught here and reaches the caller.
            if (_x_xx____xx != null)
            {
                _xx____x_x_xx___x___x__.__x__x__xx_xx_xx___xx__(
                    _x__x__x____x_xx_xx__x__(
                        _xxx__xx_x_xxx_xxx__x(
                            "î¦¾£¡¶\u0088\u008AÔ\u008Cj~y8oJHLh6($2~\u0004\u001FS\u0014ôäã",
                            ";wR·éS\u0082íÏ")));
                _xx__x__xxxxxxx__xxxxx(null);
            }
            else
            {
                _xx____x_x_xx___x___x__.__x__x__xx_xx_xx___xx__(
                    _x__x__x____x_xx_xx__x__(
                        _xxx__xx_x_xxx_xxx__x(
                            "\u008A¢©\u008C\u009E¾\u0099\u0099|XfxTB\u000EAT1/&x:\u001E\u000E\u0011\u000Böàÿù¾ÒÅÇÒá¸£³¥·\u009F\u0093\u008Dd(acqH\u0007\u0012M(5!\"5\r\r",
                            "6¾kkúâ'\u0097")));
                // With no state there is nothing simpler to fall back to, so the original
                // exception is rethrown with its stack trace kept.
                throw;
            }
        }
    }

    /// <summary>
    /// Save step. It writes the whole state object, refreshed from the shared field, over the file.
    /// </summary>
    public void __x___xxx_x___x___xxxxxx()
    {
        // It returns silently unless both the shared field and its focused item exist, so the file
        // is not touched before anything is focused.
        if (_xxxxxx_x__x_x__xxxxx___ == null ||
            _xxxxxx_x__x_x__xxxxx___._xxx_x_x_x__xx___x__xxx_ == null) return;
        string _xxxxx_x_______xx =
            _xx_xxxxx_x____xx___x_x_.__x_x_x_xxxxxxx_x____xx_(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx);
        // The object held by the shared field is changed in place, so the updated ids also remain
        // visible on that object after saving.
        _xxx_xx_x_____x_xx_x_x_
            _x_xx____xx =
                _xxxxxx_x__x_x__xxxxx___.___x_x___xx_xx_xxx_xxxxx;
        _x_xx____xx.FocusedItemId =
            _xxxxxx_x__x_x__xxxxx___._xxx_x_x_x__xx___x__xxx_.Id;
        _x_xx____xx.FocusedItemType =
            _xxxxxx_x__x_x__xxxxx___._xxx_x_x_x__xx___x__xxx_._xxxxx_xxxxx_____xxxxxx;
        _x_xx____xx.ActiveThoughtId =
            _xxxxxx_x__x_x__xxxxx___._x_xx_xx_xx______x_xxx_x;
        _x_xx____xx.PastThoughtIds =
            _x_x_x___xxx_xxxxxx_x_x_._xx_x__x__x____xx_xxx_();
        try
        {
            string _x_xx______xx =
                JsonConvert.SerializeObject(_x_xx____xx);
            // WriteAllText replaces the file. A failure is only reported and not rethrown, so
            // callers cannot tell whether the save succeeded.
            File.WriteAllText(_xxxxx_x_______xx, _x_xx______xx);
        }
        catch (Exception _xxxx__x)
        {
            _xx____x_x_xx___x___x__._xxxx_xx_x_x__x_x(
                _x__x__x____x_xx_xx__x__(
                    _xxx__xx_x_xxx_xxx__x(
                        ")\u000B\u0019äøûÿòÊ\u008BÑØµ\u00A0¦¡ü\u0094\u0082\u0098\u0094e'}pnJK]QE/#3{2\u0005\u0015\u000F.àþàóÒÜÊØÉ\u0091¸·«³\u0093\u008F\u0081\u0099$",
                        "«Yrô \u001Dõ") +
                    _xxxxx_x_______xx +
                    _xxx__xx_x_xxx_xxx__x("\u0081", "á¬×;}ä^ëã|êë") +
                    $"{_xxxx__x}"));
        }
    }

    /// <summary>
    /// Picks the thought to activate and restores focus from the given state, or from the stored
    /// list when the state is null. The default id _xx__x_xx______x_x_x_.___x__xx____x_x__xx_x_x is
    /// used when nothing better resolves.
    /// </summary>
    public void _xx__x__xxxxxxx__xxxxx(_xxx_xx_x_____x_xx_x_x_? __x_x_____xx_x_x____x_xx)
    {
        // The past ids come from the state when it is given. Otherwise they are loaded through
        // _____x___x__x__xx_xx__ with two ids from _xx__x_xx______x_x_x_.
        List<Guid>? _xxx_x__x__xx__xxx__x_x;
        var thoughtId = _xx__x_xx______x_x_x_.___x__xx____x_x__xx_x_x;
        if (__x_x_____xx_x_x____x_xx != null)
            _xxx_x__x__xx__xxx__x_x = __x_x_____xx_x_x____x_xx.PastThoughtIds;
        else
            _xxx_x__x__xx__xxx__x_x =
                _____x___x__x__xx_xx__.__x_xx_x___xx_x___x_x_(
                    _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx,
                    _xx__x_xx______x_x_x_._x____xx__xx_x__x_x___);
        // A null or empty list skips the replay. thoughtId then stays at the default unless an
        // active id overrides it below.
        if (_xxx_x__x__xx__xxx__x_x != null && _xxx_x__x__xx__xxx__x_x.Count > 0)
        {
            var _xxx_xx_x_____x_xx_x_xx =
                _x_xx__x_xx_xx_x__xx____(_xxx_x__x__xx__xxx__x_x, true);
            // The loop walks the list from the end. For [A, B, C] where B and C exist, C is passed
            // to the call first, then B, and thoughtId ends as B. That is the lowest-index entry
            // that exists.
            for (var __xx__xxxx__x____x____xx =
                    _xxx_x__x__xx__xxx__x_x.Count - 1;
                 __xx__xxxx__x____x____xx >= 0;
                 __xx__xxxx__x____x____xx--)
            {
                // Ids missing from the Thoughts of the fetched result are skipped without any
                // error. The cast is needed to read Id.
                var pastThought =
                    _xxx_xx_x_____x_xx_x_xx.Thoughts.FirstOrDefault(
                        __xxxxx_xx_xx_____x__xxx =>
                            ((_xx_xxx__xxx_xx___xxxx_)__xxxxx_xx_xx_____x__xxx).Id ==
                            _xxx_x__x__xx__xxx__x_x[__xx__xxxx__x____x____xx]);
                if (pastThought is not null)
                {
                    thoughtId = ((_xx_xxx__xxx_xx___xxxx_)pastThought).Id;
                    _x_x_x___xxx_xxxxxx_x_x_._xxx_x_x_x_____x_xx____(
                        ((_xx_xxx__xxx_xx___xxxx_)pastThought).Id);
                }
            }
        }

        Guid? activeThoughtId = null;
        IAttachmentSource? focusedItem = null;
        if (__x_x_____xx_x_x____x_xx != null)
        {
            // The whole state is handed to the shared field before any of its ids are checked.
            _xxxxxx_x__x_x__xxxxx___._______xx___x_x_x_xx(__x_x_____xx_x_x____x_xx);
            // Guid.Empty counts as no active thought.
            if (__x_x_____xx_x_x____x_xx.ActiveThoughtId.HasValue &&
                __x_x_____xx_x_x____x_xx.ActiveThoughtId.Value != Guid.Empty)
            {
                // The id is kept only if both the lookup result and its Thought are non-null.
                // Otherwise the choice from the past list stands.
                activeThoughtId = _x_x_xxx_xxxx__xxxxxx__(__x_x_____xx_x_x____x_xx.ActiveThoughtId.Value) is null
                    ? null
                    : __x_x_____xx_x_x____x_xx.ActiveThoughtId;
                if (activeThoughtId.HasValue && _x_x_xxx_xxxx__xxxxxx__(activeThoughtId.Value).Thought is null)
                    activeThoughtId = null;
            }

            // For the Thought and Link types, FocusedItemId must have a value, or .Value throws.
            // Any other type leaves focusedItem null, which later falls back to focusing the
            // chosen thought.
            if (__x_x_____xx_x_x____x_xx.FocusedItemType == _xxx_xx______x_x__x_xx_.Thought)
                focusedItem = _x_x_xxx_xxxx__xxxxxx__(__x_x_____xx_x_x____x_xx.FocusedItemId.Value).Thought;
            else if (__x_x_____xx_x_x____x_xx.FocusedItemType == _xxx_xx______x_x__x_xx_.Link)
                focusedItem = _xx___x__xxxx____xxxx_(__x_x_____xx_x_x____x_xx.FocusedItemId.Value, true).Link;
        }

        // A valid active id wins over the past-list choice.
        thoughtId = activeThoughtId ?? thoughtId;
        var _x_xx_xx___x_ = _x_x_xxx_xxxx__xxxxxx__(thoughtId).Thought;
        if (_x_xx_xx___x_ is null)
        {
            // Fallback order: the default id first, then the past ids in list order. The first one
            // whose lookup yields a Thought is used.
            List<Guid> candidateIds = new();
            candidateIds.Add(_xx__x_xx______x_x_x_.___x__xx____x_x__xx_x_x);
            if (_xxx_x__x__xx__xxx__x_x != null && _xxx_x__x__xx__xxx__x_x.Count > 0)
                candidateIds.AddRange(_xxx_x__x__xx__xxx__x_x);
            foreach (var candidateId in candidateIds)
            {
                _x_xx_xx___x_ = _x_x_xxx_xxxx__xxxxxx__(candidateId).Thought;
                if (_x_xx_xx___x_ is not null)
                {
                    thoughtId = candidateId;
                    break;
                }
            }
        }

        // Reached only when no candidate resolves. The exception message ends with the id the
        // lookups used.
        if (_x_xx_xx___x_ is null)
            throw new Exception(
                _xxx__xx_x_xxx_xxx__x(
                    "9àæáùé\u0084ÍÛ×¤ç¯»ü\u008A\u0084\u0098\u008Cifb5hKED_W2m24\u0010I2\u0005\u001Fìâ³",
                    "\x1d$Ú\u0081µóÞ") + _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx);
        // A chosen thought with ForgottenDateTime set triggers this call with true before
        // activation.
        if (_x_xx_xx___x_.ForgottenDateTime.HasValue)
            _xx_xxxxxx_xx______x_x(true);
        _xxx__xx_xx____x___xxxx(thoughtId, true, null);
        // With no focused item, focus goes to the activated thought. A thought item goes through
        // one focus method, and any other item (a link) goes through the second one. All three use
        // the same constant.
        if (focusedItem is null)
            _xxxxxx_x__x_x__xxxxx___.__x__x__xx_____xxxxxx__(new _x___x_x_xx______x___x_x_(thoughtId, _xxx_xx______x_x__x_xx_.Thought, _x_xxxx_____xx_xxx__x_x._x_x_xx__xx__x_xxxxxxxx_));
        else if (focusedItem._xxxxx_xxxxx_____xxxxxx == _xxx_xx______x_x__x_xx_.Thought)
            _xxxxxx_x__x_x__xxxxx___.__x__x__xx_____xxxxxx__(new _x___x_x_xx______x___x_x_(focusedItem.Id, focusedItem._xxxxx_xxxxx_____xxxxxx, _x_xxxx_____xx_xxx__x_x._x_x_xx__xx__x_xxxxxxxx_));
        else
            _xxxxxx_x__x_x__xxxxx___._xx___x____x____xxxxxx__(new _x___x_x_xx______x___x_x_(focusedItem.Id, focusedItem._xxxxx_xxxxx_____xxxxxx, _x_xxxx_____xx_xxx__x_x._x_x_xx__xx__x_xxxxxxxx_));
        _xxxxxx_x__x_x__xxxxx___._x_x___x__x__x_____x_();
    }

    /// <summary>
    /// Forwards to the store with the fixed id and returns its result unchanged.
    /// </summary>
    public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<List<__x__x_x____x_x____xxx>> _x_xxx_xxx_____x_x_x_xx(Guid ____x__xx_____x_x_xxx_, int _x___xxxxxxxxx, bool _xx_x_xx___xx_xx_x_x__x)
    {
        return _x_xxxxx____x_x_x_xxxx_x._x___x_xxxx__xx__x_xx__(
            _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, ____x__xx_____x_x_xxx_,
            _x___xxxxxxxxx, _xx_x_xx___xx_xx_x_x__x);
    }

    /// <summary>
    /// Date-range overload of the method above, forwarding both bounds and the count.
    /// </summary>
    public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<List<__x__x_x____x_x____xxx>> _x_xxx_xxx_____x_x_x_xx(DateTime __xxxx_x___x____x__x_x_, DateTime _x___xxx_x_xxxxxx__x_xx_,
        int _x___xxxxxxxxx)
    {
        return _x_xxxxx____x_x_x_xxxx_x._x___x_xxxx__xx__x_xx__(
            _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __xxxx_x___x____x__x_x_,
            _x___xxx_x_xxxxxx__x_xx_, _x___xxxxxxxxx);
    }

    /// <summary>
    /// Reports any exception and turns it into a failure result built from a null string list. With
    /// a debugger attached it rethrows instead, so the fault surfaces there.
    /// </summary>
    public ___x__x_xx_x_xx_xx___x_.______x_x_x_xx_xxx__x_x __x_x_x_xx_xxx__xx__xx(Guid _____xx_xxxxxxxx_x_x)
    {
        try
        {
            return _x___x_____xx__x____x_xx(_____xx_xxxxxxxx_x_x, false, false);
        }
        catch (Exception _xxxx__x)
        {
            _xx____x_x_xx___x___x__.__xx_xxx_x_xxxxx__xxxx(
                _x__x__x____x_xx_xx__x__(
                    _xxx__xx_x_xxx_xxx__x("&T\u0016", "{\\b³"),
                    _xxxx__x));
            if (Debugger.IsAttached) throw;
            return ___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<___x__x_xx_x_xx_xx___x_.______x_x_x_xx_xxx__x_x>
                .__x_xx__xx_x_xxx__xxxx_x((List<string>?)null);
        }
    }

    /// <summary>
    /// Returns a new _xx_xx__x_xxxx_x_x_x_(true) when _x__x_x__xx_____xxx_x is null or its call
    /// returns null. The last argument is true only when the second flag is false and
    /// _xxxx_xx____x_xxxxx__x_ is true.
    /// </summary>
    public _xx_xx__x_xxxx_x_x_x_ _x_x__xxxxx_x_x__xx_xxxx(Guid __xx_x____x_xx__x___x_xx,
        bool ______x_xx___x_xxx_x_xx = true, bool _xx_x_x__x__x_xx_x_____ = false)
    {
        return _x__x_x__xx_____xxx_x?.____xxx_x__x_xxx___x_x_x(__xx_x____x_xx__x___x_xx, false,
                       __xxx_x__x_xx_x__x_____x, ______x_xx___x_xxx_x_xx,
                       false, !_xx_x_x__x__x_xx_x_____ && _xxxx_xx____x_xxxxx__x_) ??
               new _xx_xx__x_xxxx_x_x_x_(true);
    }

    public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<string> ___x_x__x_x__x__xx____x_(Guid _x__xx_xx_x_x__x___xx_x_, DateTime _x___x_x_x__xx__x_x_xxx)
    {
        return _x_xxxxx____x_x_x_xxxx_x.__x__x_x__x_xx_x__x_(
            _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _x__xx_xx_x_x__x___xx_x_,
            _x___x_x_x__xx__x_x_xxx);
    }

    public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<DateTime?> ____x__x__x_xx___x_xxx(Guid _x_x_x____x__x______xxx)
    {
        return _x_xxxxx____x_x_x_xxxx_x._x__xxx__x___xx____x_xx(
            _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _x_x_x____x__x______xxx);
    }

    public ___x__x_xx_x_xx_xx___x_.__x_xx_xxxxx__xxx_____ _x_x_xxx_xxxx__xxxxxx__(Guid _x_xxxxxx__x__xx__xx_x_)
    {
        return _x_xxxxx____x_x_x_xxxx_x.___xxxx___x_xxxx_xx__xx_(
            _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _x_xxxxxx__x__xx__xx_x_);
    }

    /// <summary>
    /// Dispatches on the descriptor's type. The result is null when the lookup finds no Thought or
    /// Link.
    /// </summary>
    public IAttachmentSource? __xxxxxxx___xx____x_x___(_x___x_x_xx______x___x_x_ _x___x__x__x___xx__x)
    {
        if (_x___x__x__x___xx__x.___xx____x____xxxxx__xx == _xxx_xx______x_x__x_xx_.Thought)
            return _x_xxxxx____x_x_x_xxxx_x.___xxxx___x_xxxx_xx__xx_(
                _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _x___x__x__x___xx__x.____xxxx___x_x_x_x__x_).Thought;
        if (_x___x__x__x___xx__x.___xx____x____xxxxx__xx == _xxx_xx______x_x__x_xx_.Link)
            return _x_xxxxx____x_x_x_xxxx_x._xxx__x_x_x_xx___x_x__x_(
                _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _x___x__x__x___xx__x.____xxxx___x_x_x_x__x_).Link;
        // Types other than Thought and Link throw, with the type appended to the message.
        throw new Exception(
            _xxx__xx_x_xxx_xxx__x(
                "Asb|CSKQ\u001C7\">-8\u000E\u0019T\u0014ð©üþðÎ\u008CÑÏµè¨¹©Ä",
                "ÐLuq+\u0004k\u0080×") + $"{_x___x__x__x___xx__x.___xx____x____xxxxx__xx}");
    }

    /// <summary>
    /// The id is tried as a thought first, then as a link. If both could match, the thought is
    /// returned, and the result is null if neither matches.
    /// </summary>
    public IAttachmentSource? __xxxxxxx___xx____x_x___(Guid __x_xxxx_____x__xx_xx_)
    {
        IAttachmentSource? _xxx_xx__xmmmm______x__x_ = _x_xxxxx____x_x_x_xxxx_x.___xxxx___x_xxxx_xx__xx_(
            _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x_xxxx_____x__xx_xx_).Thought;
        if (_xxx_xx__xmmmm______x__x_ != null)
            return _xxx_xx__xmmmm______x__x_;
        _xxx_xx__xmmmm______x__x_ =
            _x_xxxxx____x_x_x_xxxx_x._xxx__x_x_x_xx___x_x__x_(
                _xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x_xxxx_____x__xx_xx_)
                .Link;
        return _xxx_xx__xmmmm______x__x_;
    }

    /// <summary>
    /// Returns the text property of a thought or a link. Any other type gives an empty string.
    /// </summary>
    public string __x_xxxx__xxxx_x_x___x_x(Guid ___xx__x_____x__x___x_x_,
        _xxx_xx______x_x__x_xx_ ______xx___x_xxx_x_xx___)
    {
        string _xxx_xx__xx______x_xx__x_xx_ = "";
        if (______xx___x_xxx_x_xx___ == _xxx_xx______x_x__x_xx_.Thought)
            _xxx_xx__xx______x_xx__x_xx_ =
                _x_x_xxx_xxxx__xxxxxx__(___xx__x_____x__x___x_x_).Thought!.
                __xxx_xxxx_x_xxx___x__x_; // should always have a value
        else if (______xx___x_xxx_x_xx___ == _xxx_xx______x_x__x_xx_.Link)
        {
            _xx_x_x__xxxx_x_x___x__x _xxx_xx____x_xx = _xx___x__xxxx____xxxx_(___xx__x_____x__x___x_x_, true).
                Link;
            // A link without its own text gets one built from both end thoughts. An end whose
            // lookup returns null shows its Guid string instead of a name.
            if (string.IsNullOrEmpty(_xxx_xx____x_xx.__xxx_xxxx_x_xxx___x__x_))
            {
                string _xxx_xx_x_____x_ =
                    _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdA) is null
                        ? _xxx_xx____x_xx.ThoughtIdA.ToString()
                        : _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdA).Thought.__xxx_xxxx_x_xxx___x__x_;
                string _xx_x_x_xxx_x =
                    _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdB) is null
                        ? _xxx_xx____x_xx.ThoughtIdB.ToString()
                        : _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdB).Thought.__xxx_xxxx_x_xxx___x__x_;
                // The two end names are formatted into the localized template through GetText, A
                // first and then B.
                _xxx_xx__xx______x_xx__x_xx_ = _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("k¼Òn\\ \u008c¿ÂÄÂ½òø¸ø¼ÈÃÝ£Ãª¯\u00a0\u00acÆÆ®±\u0099Z\u0087~ddorprUg`Dd<{@@E9§Ñ°Ñüëã\u00aeÌÜò×ÙÚú<e·¾çòèðòýû", "àù\u009aÇ³\u00a0\u0003"), new[] { _xxx_xx_x_____x_, _xx_x_x_xxx_x });
            }
            else
            {
                _xxx_xx__xx______x_xx__x_xx_ = _xxx_xx____x_xx.__xxx_xxxx_x_xxx___x__x_;
            }
        }

        return _xxx_xx__xx______x_xx__x_xx_;
    }

    /// <summary>
    /// Same as __x_xxxx__xxxx_x_x___x_x except that a thought gives its Label. The link branch
    /// still uses the text property and endpoint names.
    /// </summary>
    public string _x_xxxxx__x__xxx__xx_xx_(Guid _______xxx____xxx_____x_,
        _xxx_xx______x_x__x_xx_ ___x_xx__xxx_xxx_xx____)
    {
        string _xxx_xx__xx______x_xx__x_xx_ = "";
        if (___x_xx__xxx_xxx_xx____ == _xxx_xx______x_x__x_xx_.Thought)
            _xxx_xx__xx______x_xx__x_xx_ =
                _x_x_xxx_xxxx__xxxxxx__(_______xxx____xxx_____x_).Thought!.Label; // should always have a value
        else if (___x_xx__xxx_xxx_xx____ == _xxx_xx______x_x__x_xx_.Link)
        {
            _xx_x_x__xxxx_x_x___x__x _xxx_xx____x_xx = _xx___x__xxxx____xxxx_(_______xxx____xxx_____x_, true).
                Link;
            if (string.IsNullOrEmpty(_xxx_xx____x_xx.__xxx_xxxx_x_xxx___x__x_))
            {
                string _xxx_xx_x_____x =
                    _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdA) is null
                        ? _xxx_xx____x_xx.ThoughtIdA.ToString()
                        : _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdA).Thought.__xxx_xxxx_x_xxx___x__x_;
                string _xx_x_x_xxx_xX =
                    _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdB) is null
                        ? _xxx_xx____x_xx.ThoughtIdB.ToString()
                        : _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdB).Thought.__xxx_xxxx_x_xxx___x__x_;
                _xxx_xx__xx______x_xx__x_xx_ = _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("h]W4\" !\n\n\u000F\u0006V3ïãÿÕÍÝÕóÛ£\u00AD¦¶\u0095¼\u0086\u0082\u0091`", "øÇô\u00adîÏí"), new[] { _xxx_xx_x_____x, _xx_x_x_xxx_xX });
            }
            else
            {
                _xxx_xx__xx______x_xx__x_xx_ = _xxx_xx____x_xx.__xxx_xxxx_x_xxx___x__x_;
            }
        }

        return _xxx_xx__xx______x_xx__x_xx_;
    }

    /// <summary>
    /// Always builds text from the link's end thoughts and ignores any text the link has. An end
    /// that cannot be found is shown as its Guid string.
    /// </summary>
    public string __xx_xxxx__x__x___xxx_x(Guid _x___xx_x_xx_xx___x___xx)
    {
        _xx_x_x__xxxx_x_x___x__x _xxx_xx____x_xx = _xx___x__xxxx____xxxx_(_x___xx_x_xx_xx___x___xx, true)
            .Link;
        string _xxx_xx_x_____x =
            _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdA) is null
                ? _xxx_xx____x_xx.ThoughtIdA.ToString()
                : _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdA).Thought.__xxx_xxxx_x_xxx___x__x_;
        string _xx_x_x_xxx_xxx =
            _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdB) is null
                ? _xxx_xx____x_xx.ThoughtIdB.ToString()
                : _x_x_xxx_xxxx__xxxxxx__(_xxx_xx____x_xx.ThoughtIdB).Thought.__xxx_xxxx_x_xxx___x__x_;
        return _xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("Èý÷ÔÂÀÁêª¯¦ö\u0093\u008F\u0083\u009Fµl~t\\z@LAW6\u001D9#2\0", "¡Ñª¼\u009c"), new[] { _xxx_xx_x_____x, _xx_x_x_xxx_xxx });
    }

    /// <summary>
    /// Static helper that passes the field _x__xx_xx______xxx_x_x, the argument and two fixed
    /// strings to ____x__x___xxxx__xxxxx and returns its result.
    /// </summary>
    static string ____x____x_xxx__x_x_xxxx(string __xx__x_x_______xx___xxx)
    {
        return ____x__x___xxxx__xxxxx.__xx_x_xx_x__x_x_xx_x__x(_x__xx_xx______xxx_x_x,
            __xx__x_x_______xx___xxx, _xxx__xx_x_xxx_xxx__x("b%0*\u0010\\", ""),
            _xxx__xx_x_xxx_xxx__x("\u001A", ""));
    }
}
