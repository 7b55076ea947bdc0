/*
 * Handles pointer presses and releases on a text sheet. A press is first tested against a region,
 * then mapped to a document position. Depending on button, modifiers, any adornment under the
 * point and the read-only state, it is forwarded to a handler, starts tracking, or places or
 * extends the selection. When button equals 1 the press may first move the selection to the point
 * and then show a context menu, deferred briefly if the selection changed. OnPointerReleased and
 * CompletePendingDrop finish what a press started, relying on the flags it set.
 */
using System;
using SkiaSharp;

namespace Ixlerio._x_xxx__xxx___x_x {
  public partial class _xxx__x_x___x___x__xxx__ : IIxlerioSheet, IDisposable {
      /// <summary>
      /// Decodes an encoded literal through the shared string table; each string constant in the
      /// code below passes through it.
      /// </summary>
      private static string __xxxxxxxx__xxxx__x_x__(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// The region test must come before hit-testing, and the per-press reset must come before any
    /// button or adornment branch, so state left by an earlier press never reaches the new one.
    /// </summary>
    public void OnPointerPressed(float x, float y, int clickCount, int button, bool shift, bool ctrl, bool alt, bool command, bool readOnly, SKPoint screenPoint, out bool handled) {
      // A press inside this region is passed on with the region's details and the ctrl/command
      // state, and handled stays false so the caller still processes it; no selection or tracking
      // state changes.
      if (_x___xxx_x_xx_xx__x_x__.Contains(x, y)) {
        __x___xx_____x_x___xxx_x(__x____xx_x__x_xx__xx_xx, out var regionKey, out var regionText, out var regionStart, out var regionEnd, out var regionFlag);
        bool modifierActive = _x____x_x__xxxxxxx_xxxxx(ctrl, command);
        _xxxxxxx__xx____x__x__._xx_xx___x__x__xxxx_x__x(regionText, x, y, __x____xx_x__x_xx__xx_xx, modifierActive);
        handled = false;
        return;
      }

      // hitInfo and onToken describe what lies under the point and are reused by the link and
      // token checks below.
      var position = __x____xxxx__xxx__x_xx_.____x_x_x__xxx_x_xxx_x_x(x, y, false, out var hitInfo, out var beyondEnd, out var onToken);
      __xxxxx_x__x_xxxxxxx_x__ = new SKPoint(x, y);
      ___xxx_xx___x_x_xxxx_x_ = 0f;
      // True only for an unshifted press in an editable sheet.
      _xx_xx__x___x_x__xxx_xx_ = !shift && !readOnly;
      _xx_xxxxxx__x____xxx_xx = ctrl;
      _x_x_xx_x__xx__x_xxx_x_ = null;
      __x___x_x__x__xxx__xxx_ = command;
      handled = false;
      _x_____x_xxxx_xx_xxxx__x = null;
      // Built from the current selection object and passed on by OnPointerReleased at the end of
      // the gesture.
      __xx__xx_x_xx__xx__xxxx_ = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___x_x____x_xxxxx_x(_xx_xx_x_x_x_x_xxx_x_x_);
      // Null means plain text; the branches below dispatch on the adornment's runtime type.
      var adornment = _xx__xx_xx_xx___xx_xxxx_._____x___x_x_x_xx_xx__(x, y);

      // Every path in this block returns, so no later branch ever applies to button 1.
      if (button == 1) {
        bool selectionChanged = false;
        // Runs when the selection flag is false or the position lies outside the range bounded by
        // the two selection ends; a press inside an existing selection leaves it as it is.
        if (!_xx_xx_x_x_x_x_xxx_x_x_.____x_xxx_xxxx_xxx___xxx || !(_xx_xx_x_x_x_x_xxx_x_x_.____xx_xxxx_xx__xxx__ <= position) || !(_xx_xx_x_x_x_x_xxx_x_x_.___xx___x_xxxxxxx_xx_x_ >= position)) {
          // This adornment type consumes the press before any selection change and is forwarded
          // with screen coordinates.
          if (adornment is __x_x_____xxx_xxxxxxxxx statement) {
            _______xxxx_x_x____x___.__x___x_xxx__xx____xxx__?.Invoke(screenPoint.X, screenPoint.Y, statement);
            handled = true;
            return;
          }
          if (_xxx____xxx______x__x_x._x_____x____xx____xxxxx) {
            _xxx_____x_xx_________xx();
            // A range found at the position becomes the selection: the first end takes one bound,
            // and both other ends take the other.
            if (___x__x_x_x__xx_xxx_x__x._xxx_xx___x_x___x_xx_x(position, out var range, out var rangeText, _xx_xxx_____xx_x_xxxx__.__xx__x____x__x__, false)) {
              _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x = range.__xx___x__x_xx_x_x__xxxx;
              _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx = _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx = range._x__x____x_xxx___xx__x__;
              // Whether the selection actually changed decides between showing the menu now and
              // deferring it.
              selectionChanged = __x__xxx__x_x___x_xx_x_x(false, false);
            } else if (!___x__x_x_x__xx_xxx_x__x.__x__x_xxx_xx____x__xx__(position._xxx_x__x_xx_xx_x_x_x_, true)) {
              // Otherwise all three ends collapse to one adjusted position, an empty selection at
              // the press point, unless the position's line fails the check.
              _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x = _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx = _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx = _______xxxx_x_x____x___.__x____x_x__x_x__xxxxxx(position, _xx_xxx_____xx_x_xxxx__.__xx__x____x__x__, __xxx____x_xx_x_xx____xx, false, false, false);
              selectionChanged = __x__xxx__x_x___x_xx_x_x(false, true);
            }
          }
        }

        // Computed before the selection test so the immediate and the deferred menu use the same
        // context.
        var menuContext = __xx_xxxxx__xx_xx______(position);
        if (!selectionChanged) {
          string linkText = null;
          // Link text is taken only when the point is on a token and one of the two hitInfo flags
          // is set.
          if (hitInfo != null && onToken) {
            if (hitInfo._xxx_x___xxxxx__x_xx__x || hitInfo._xxx__xx_x_xx_xxx_x__xx_) {
              linkText = hitInfo._xxxxxx_xxx__xx_xx__x_xx;
            }
          }
          // With the option set and nothing to offer (no link, no context, selection flag false)
          // no menu opens and the press falls through to the return with handled false.
          if (!_xxx____xxx______x__x_x.____x__x_____xx_x______x || linkText != null || menuContext != null || _xx_xx_x_x_x_x_xxx_x_x_.____x_xxx_xxxx_xxx___xxx) {
            _xxxxxxx__xx____x__x__.__xxxx__x_xx_xxxxx(screenPoint.X, screenPoint.Y, position, menuContext, linkText);
            handled = true;
            return;
          }
        } else {
          // Defer the context menu until the changed selection has been drawn
          int delayMs = 20;
          if (_xxx____xxx______x__x_x.__x___x___x_x___x__xx___) {
            delayMs += __x____xxx__x_x_____x_xx.__x_x__xxx_xxx_x___x_x;
          }
          // The deadline, screen point, position, context and link text are stored so the menu can
          // be shown later; the link text follows the same rule as the immediate path.
          ___xxx_x__xxxxxx__xx_ = DateTime.UtcNow + TimeSpan.FromMilliseconds(delayMs);
          ___x___xxx__x_xx__x__xx = screenPoint;
          _xxx___xxxx_xxxx__xxxx__ = position;
          _x_xxxxx__x_x_x__xx_xx__ = menuContext;
          _x__xx__x__xx_xx__xxxx__ = null;
          if (hitInfo != null && onToken) {
            if (hitInfo._xxx_x___xxxxx__x_xx__x || hitInfo._xxx__xx_x_xx_xxx_x__xx_) {
              _x__xx__x__xx_xx__xxxx__ = hitInfo._xxxxxx_xxx__xx_xx__x_xx;
            }
          }
        }
        return;
      }

      // Adornments are dispatched only for unshifted presses; a shifted press goes straight to
      // text handling.
      if (!shift && adornment != null) {
        // In a read-only sheet only adornments whose flag allows it react; the rest leave the
        // press unhandled.
        if (readOnly && !adornment._x___xx_x_x_x___xxxx_xxx) {
          handled = false;
          return;
        }
        // An operation already active on the handle object is redrawn before the new handle starts
        // from the press point, and its area is redrawn again once started.
        if (adornment is ___x____x_xx__xx_ resizeHandle) {
          if (_xx___x___x__xx__x_xx._xx__xx_x_xxxx_x__x___xx) {
            __xx_xxx__x_x_xxx__xxx_x(_xx___x___x__xx__x_xx._______x___x_x___x___x);
          }
          _xx___x___x__xx__x_xx._xx__xxxx_x__x______x = resizeHandle;
          _xx___x___x__xx__x_xx.__x_x_xxx_x__x_x(x, y);
          __xx_xxx__x_x_xxx__xxx_x(_xx___x___x__xx__x_xx._______x___x_x___x___x);
          _x_x___x__xxx_x_x__xxx_ = true;
          handled = true;
          return;
        }
        // Kept until OnPointerReleased clears it.
        if (adornment is ___xxxx___x_x_x_xxxx___ pressedButton) {
          ____x__x_xxx___x__x___x = pressedButton;
          _x_x___x__xxx_x_x__xxx_ = true;
          handled = true;
          return;
        }
        if (adornment is _x____xxxxx_x___xx__xx_x linkHit) {
          _______xxxx_x_x____x___.__xxx__x_____xx___x_x___(linkHit._x_x____xx______xx_x__x_, true);
          handled = true;
          return;
        }
        // Both types are treated alike: passed on as the shared type with the point, their
        // reported area redrawn, and tracking started.
        if (adornment is __xxxx_xxx_xxx_xx_xx__ || adornment is __x___xx__xxxx_x_x_x_) {
          __xx_x_xxxx__x__x_xxxxx_._xx_xx_xx_xx_xxxxxxxx___(adornment as __x_x_____xxx_xxxxxxxxx, x, y);
          __xx_xxx__x_x_xxx__xxx_x(__xx_x_xxxx__x__x_xxxxx_.__x___xxx__xxxx__x_xxxx_());
          _x_x___x__xxx_x_x__xxx_ = true;
          handled = true;
          return;
        }
        // One of two operations is applied at the stored position, chosen by the adornment's flag.
        if (adornment is ___xxxxx__xxx____xxx_x__ foldToggle) {
          var foldPosition = foldToggle.__x__x_x________xxxx___;
          if (foldToggle._x_x______xxx_xxx___xxx_) {
            _x_xxx_xx_xx___xx_xx_xx_(foldPosition, _x________x_x_x_x____._xxx_xx____xxxxx__x___x_, null);
          } else {
            _x_xxx_xx_xx___xx_xx_xx_(foldPosition, _x________x_x_x_x____.___xx_x_x___x_xxx_x__x_x, null);
          }
          handled = true;
          return;
        }
        if (adornment is _x___xx_xx_xxx____xxx_xx activeStatement) {
          // Unlike the button-1 case, this callback receives sheet coordinates rather than screen
          // ones.
          _______xxxx_x_x____x___._xxxx___xxx______xxx_xx_?.Invoke(x, y, activeStatement);
          handled = true;
          return;
        }
      }

      // Every path past here can change the selection or start tracking, so a read-only press
      // stops with handled false.
      if (readOnly) {
        return;
      }

      // Applies only to a single unshifted click.
      if (!shift && clickCount == 1 && _xx_xx_x_x_x_x_xxx_x_x_.____x_xxx_xxxx_xxx___xxx && _xx_xx_x_x_x_x_xxx_x_x_.____xx_xxxx_xx__xxx__ <= position && _xx_xx_x_x_x_x_xxx_x_x_.___xx___x_xxxxxxx_xx_x_ >= position) {
        // Pressed inside the current selection: it may become a drag of the selected text
        _x_x___x__xxx_x_x__xxx_ = true;
        __x__x___xx_xxx__x_x___ = true;
        return;
      }

      // An operation still active on the handle object is redrawn and ended before a text press
      // starts.
      if (_xx___x___x__xx__x_xx._xx__xx_x_xxxx_x__x___xx) {
        __xx_xxx__x_x_xxx__xxx_x(_xx___x___x__xx__x_xx._______x___x_x___x___x);
        _xx___x___x__xx__x_xx._xxxx_x_xx_x__x__xx_();
      }

      _x_x___x__xxx_x_x__xxx_ = true;
      __x_xx_xxx_x_x_x___x_xx = shift;
      // Fills the value that the reset set to null.
      ___x__x_x_x__xx_xxx_x__x.__x__x___x_x__x_____xxxx(position, out _x_____x_xxxx_xx_xxxx__x);
      __x_xx_xxxx_xx_____xx_x = y;

      // A token whose flag is set and whose text equals one of two decoded literals only has its
      // position stored; the press is consumed without touching the selection.
      if (hitInfo != null && onToken && hitInfo._x____x__x_____x_xx____x) {
        if (hitInfo._x_x___xx_x_x_x__x_x == __xxxxxxxx__xxxx__x_x__("¿", "±P`0") || hitInfo._x_x___xx_x_x_x__x_x == __xxxxxxxx__xxxx__x_x__("\"", "¨ßw\t\u0094ÃÜ")) {
          _x_x_xx_x__xx__x_xxx_x_ = hitInfo.__x__x____x__________x_x;
          handled = true;
          return;
        }
      }

      // Text handling runs only when the position's line passes the check; otherwise handled stays
      // false.
      if (!___x__x_x_x__xx_xxx_x__x.__x__x_xxx_xx____x__xx__(position._xxx_x__x_xx_xx_x_x_x_, true)) {
        HandleTextPress(x, y, clickCount, button, shift, ctrl, alt, command, out handled);
      }
    }

    /// <summary>
    /// Hit-tests again, then either selects the token under the point or, for plain text, picks a
    /// unit from clickCount (2 and 3 have their own, any other count the default) and sets the
    /// selection extent. It always ends with a selection update and a flag set on a shared object.
    /// </summary>
    private void HandleTextPress(float x, float y, int clickCount, int button, bool shift, bool ctrl, bool alt, bool command, out bool handled) {
      handled = false;
      var position = __x____xxxx__xxx__x_xx_.____x_x_x__xxx_x_xxx_x_x(x, y, false, out var hitInfo, out var beyondEnd, out var onToken);
      _x_x_x_x___x_x_xxx______.____xx_x_x_______xx_xxx(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
          __xxxxxxxx__xxxx__x_x__("HpOC@^0\r? 0E\r\u0007Z", "") + position
          + __xxxxxxxx__xxxx__x_x__("D'\u0017\u000Fåë®", "") + ___x__x_x_x__xx_xxx_x__x.__x_____xx_xx_xx__x_x_(position._xxx_x__x_xx_xx_x_x_x_)
          + __xxxxxxxx__xxxx__x_x__("!Kjzq\u0004", "W{ºs¡í") + __x____xxxx__xxx__x_xx_.____x_x__xx__xx_x___x_x(position), Array.Empty<object>()), 3052);
      // Runs before the ends are rewritten, the same order as in the button-1 and drop paths.
      _xxx_____x_xx_________xx();

      if (hitInfo != null && hitInfo.___x_xxx_x_xx_xxxx_____x && onToken) {
        _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x = hitInfo.__x__x____x__________x_x;
        // The second end lies the token's text length past its position; for a token of length 4
        // at p, it is p plus 4.
        _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx = Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___.__xx__xx_x__x__x_____xx(hitInfo.__x__x____x__________x_x, hitInfo._x_x___xx_x_x_x__x_x.Length);
        if (!shift) {
          _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx = _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x;
        }
        // A true result switches tracking off, so OnPointerReleased returns early.
        if (_______xxxx_x_x____x___._xxx___xx_xx___x__xxx_x(hitInfo._x_x__x___xxxx_xx_xxxx, x, y, position, clickCount)) {
          _x_x___x__xxx_x_x__xxx_ = false;
        }
        handled = true;
      } else {
        switch (clickCount) {
        case 2:
          _x_xx___xx__xxxxx___x_xx = ____xx__x__x___xx._____x_x_x________xxxxxx;
          break;
        case 3:
          _x_xx___xx__xxxxx___x_xx = ____xx__x__x___xx.__xxx__xxxx___xxx_x___;
          break;
        default:
          _x_xx___xx__xxxxx___x_xx = ____xx__x__x___xx.__xxx_x__xx_x__x__x__;
          break;
        }

        if (clickCount > 1 && !shift) {
          if (clickCount == 2) {
            // A double click without shift hands over to this helper instead of setting the ends
            // here.
            _x_xx_x_xx___xxxx__xx_(true, true);
          } else {
            // Triple or higher clicks search back (-1) and forward (1) from the position, and each
            // result is adjusted with its own mode before becoming an end.
            var lineStart = _x__x______xx__x__xx__x_(position, -1);
            var lineEnd = _x__x______xx__x__xx__x_(position, 1);
            lineStart = _______xxxx_x_x____x___.__x____x_x__x_x__xxxxxx(lineStart, _xx_xxx_____xx_x_xxxx__._xx___xx__xx__x_xx____xx, __xxx____x_xx_x_xx____xx, false, false, false);
            lineEnd = _______xxxx_x_x____x___.__x____x_x__x_x__xxxxxx(lineEnd, _xx_xxx_____xx_x_xxxx__._x_x__xxx_x_xxxxx_xxx, __xxx____x_xx_x_xx____xx, false, false, false);
            _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x = lineStart;
            _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx = lineEnd;
            _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx = lineStart;
          }
        } else {
          // A single click, or any shifted click, collapses to one adjusted position; with shift
          // the third end is kept, so the selection extends from it to the click.
          _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x = _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx = _______xxxx_x_x____x___.__x____x_x__x_x__xxxxxx(position, _xx_xxx_____xx_x_xxxx__.__xx__x____x__x__, __xxx____x_xx_x_xx____xx, false, false, true);
          if (!shift) {
            _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx = _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x;
          }
        }
      }

      __x__xxx__x_x___x_xx_x_x(false, true);
      __x___x_xx_xx_xx_x_xxx.___xx_x____xx__x__xx_xx_ = true;
    }

    /// <summary>
    /// Clears stored state with nulls, then only if a press started tracking, ends each kind of
    /// tracking still active and finally passes on the object made at press time.
    /// </summary>
    public void OnPointerReleased() {
      _xx___x_xx_x__xx__xx_x_(null, null);
      if (!_x_x___x__xxx_x_x__xxx_) {
        return;
      }

      _x_x___x__xxx_x_x__xxx_ = false;
      ____x__x_xxx___x__x___x = null;

      // A press inside the selection that never became a drag only needs that range redrawn.
      if (__x__x___xx_xxx__x_x___) {
        __xx_xxx__x_x_xxx__xxx_x(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_);
        __x__x___xx_xxx__x_x___ = false;
      }

      if (_xx___x___x__xx__x_xx._xx__xx_x_xxxx_x__x___xx) {
        __xx_xxx__x_x_xxx__xxx_x(_xx___x___x__xx__x_xx._______x___x_x___x___x);
        _xx___x___x__xx__x_xx._xxxx_x_xx_x__x__xx_();
      }

      // An operation started by an adornment press and still active has its area redrawn and is
      // then ended.
      if (__xx_x_xxxx__x__x_xxxxx_.____x__xx_x__x__x_x_xxx_) {
        __xx_xxx__x_x_xxx__xxx_x(__xx_x_xxxx__x__x_xxxxx_._x__x___xx_xxx___x_x____.__xx_xx___x_xx_____x__xx);
        __xx_x_xxxx__x__x_xxxxx_.__x_xx_x_x_xx_x_xxxxxx__();
      }

      _xxxx_x____xxx_____x___(__xx__xx_x_xx__xx__xxxx_, true);
    }

    /// <summary>
    /// Completes a pending drop of the selected text at the drop position.
    /// </summary>
    /// <returns>True if a drop was pending, otherwise false.</returns>
    public bool CompletePendingDrop() {
      // With no drop pending it only clears state and returns false; with one pending but a null
      // target it still clears state and returns true.
      if (__xx__x_x_____xx_xxx___x) {
        if (_____x________xx_x_xxx != null) {
          _x_x___x__xxx_x_x__xxx_ = false;
          __x__x___xx_xxx__x_x___ = false;

          // The bounds are inclusive, so a target on either end of the range changes no text.
          if (__x___xx__xxx___xx_xxx__ >= ___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__ && __x___xx__xxx___xx_xxx__ <= ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_) {
            // Dropped inside the selection itself: only redraw it
            __xx_xxx__x_x_xxx__xxx_x(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_);
          } else if (___x__x_x_x__xx_xxx_x__x.__x__x_xxx_xx____x__xx__(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, true)) {
            // When the check on the range start's line holds, the move is handed to a handler with
            // the target and range instead of being done here.
            _______xxxx_x_x____x___.__x_xxxxx_____xxxxx__xx_(_____x________xx_x_xxx, new Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_xxxxxxxxx__x_xx_(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__, ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_));
          } else {
            // A call with the range and a decoded literal opens the sequence, and the matching
            // call at the end closes it.
            ___x__x_x_x__xx_xxx_x__x.___x________x_x__xx_x_x(___x_x_xx___xxxxxxx_x_, __xxxxxxxx__xxxx__x_x__("ÀåüèóÃÙÑò¬½µ¥°\u0084\u0080·\u0088cn_g{WMGS.&", "\u0082ÜYÊ®,kèó"), false);
            string movedText = ___x__x_x_x__xx_xxx_x__x.__x_x_x__xxxx_x___xx_x_(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__, ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_, false);
            // The moved text is inserted at the target before the selection is rewritten to cover
            // it.
            ___x__x_x_x__xx_xxx_x__x._x_xxxx____x____x_x___(_____x________xx_x_xxx, movedText, ___x_x_xx___xxxxxxx_x_, out bool inserted, out bool relayout, false);
            // The old ends are saved before the selection is rewritten because the later step on
            // the old range needs them.
            var oldStart = _xx_xx_x_x_x_x_xxx_x_x_.____xx_xxxx_xx__xxx__;
            var oldEnd = _xx_xx_x_x_x_x_xxx_x_x_.___xx___x_xxxxxxx_xx_x_;
            _xxx_____x_xx_________xx();
            _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x = _____x________xx_x_xxx;
            _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx = _____x________xx_x_xxx;
            // The third end is the target advanced by the moved text's length, so the new
            // selection spans exactly the inserted text.
            _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx = ___x__x_x_x__xx_xxx_x__x.__x_xx__x__xxx_xx_x_x_xx(_____x________xx_x_xxx, movedText.Length, true);
            __x__xxx__x_x___x_xx_x_x(false, true);
            // That step runs when the option is set or when the same lookup gives equal results
            // for the target and the old start.
            if (_xxx____xxx______x__x_x._x_xxx__x__x_xxxx__x_x || ___x__x_x_x__xx_xxx_x__x._x_x__xx__x__x__xxxxx__x(_____x________xx_x_xxx) == ___x__x_x_x__xx_xxx_x__x._x_x__xx__x__x__xxxxx__x(oldStart)) {
              ___x__x_x_x__xx_xxx_x__x.__x_x_xxx__x___xxx__xxxx(oldStart, oldEnd, ___x_x_xx___xxxxxxx_x_, out relayout, false);
            }
            ___x__x_x_x__xx_xxx_x__x._xx____x__x_x__x_xxxx(___x_x_xx___xxxxxxx_x_, __xxxxxxxx__xxxx__x_x__("", ""));
          }
        }
        // State is cleared on every pending path, whether or not the target was null.
        _xx___x_xx_x__xx__xx_x_(null, null);
        return true;
      }

      _xx___x_xx_x__xx__xx_x_(null, null);
      return false;
    }
  }
}
