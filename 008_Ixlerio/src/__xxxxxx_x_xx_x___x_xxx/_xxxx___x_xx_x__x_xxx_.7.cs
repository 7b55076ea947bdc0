using System;
using System.Collections.Generic;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx {
    public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable {

      public _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ ______x_x__xxxx____xx__( string input,
                                                          out bool modified,
                                                          out bool formulaModified,
                                                          bool restricted = false ) {
        modified = false;
        formulaModified = false;

        if ( _xx_xx_x_x_x_xxxx_xx_x_.____xx___x_____x_x__x_xx ) {
          if ( _____xxx_xxx___xx__x_( __x__xxxxx_xxxxxx_xxx___ ) ) {
            return __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____;
          }

          // When input matches either of these two strings, the three checks below are skipped, so
          // that input can still get through this guard.
          bool isToggle = input == _xxx__x___x__xxx____x___( "¬", "X\u009Dø².D\u008B," ) || input == _xxx__x___x__xxx____x___( "ü", "" );

          if ( _xxx_xx__x_xx_x_xx_xx_ && !isToggle ) {
            bool firstCheck = _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._x_____xxxxx_xxx____x_(
                                _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_( __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____.__xx__xxx___x__x_x_____ ) );
            bool secondCheck = _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._x_xx_xx___x_____x_xxxxx(
                                _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_( __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____.__xx__xxx___x__x_x_____ ) );
            bool thirdCheck = _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(
                                _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_( __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____.__xx__xxx___x__x_x_____ ) );

            // The non-short-circuit | runs all three checks on the same argument; if any of them
            // is true, the current position is returned without editing.
            if ( firstCheck | secondCheck | thirdCheck ) {
              return __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____;
            }
          }
        }

        _x___x___xxxx_x_xx_x____();

        _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx original = __x__xxxxx_xxxxxx_xxx___;
        _xx_xx__xxxxxx_xxxx_xx();

        _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ originalContext = __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x;
        int originalTxtLength = originalContext.__xx__xxx___x__x_x_____;

        if ( input == _xxx__x___x__xxx____x___( "%", "" ) || input == _xxx__x___x__xxx____x___( "ª", "" ) ) {
          if ( _xx_xx_x_x_x_xxxx_xx_x_.______xxxxxx_x_xx__x__xx( originalContext ) ) {
            // Only the first composite that matches originalContext is acted on. The method then
            // returns the object's current position, not compositeBegining.
            foreach ( _xxx__x_x__x_xxxx_xxxx._xx_____xxxx_xx__x_x__ composite in _xx_xx_x_x_x_xxxx_xx_x_.___xxxx_xxxxx_______x_xx( originalContext.__xx__xxx___x__x_x_____ ) ) {
              if ( composite.____x___x_x_xx_xxx__x_( originalContext ) ) {
                _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ compositeBegining = composite._xxxx_x_xxx____xx__x_xx_;
                _x_x___x___xx_xxx__x__xx( compositeBegining );

                __xxxx_xxx______xx__x( CaretDirection.________x_x_xx______, false, true );

                return __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____;
              }
            }
          }
        }

        if ( !__xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_ &&
             input != _xxx__x___x__xxx____x___( "\u00A0", ";~R¡Ô\u0087\u008AÌ*ídºV4" ) &&
             input != _xxx__x___x__xxx____x___( "u", "\u0083<\u008A5}C" ) &&
             _xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x( originalTxtLength ) ) {
          string lineText = _x_xxx_xxxxxxxx_x_xx_x.___x_x_x_x_x_xxx__xxx_xx.____x_xx_x____xxx__xxxx_( __x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ );
          int lineEnd = lineText.Length;

          _xxx__x_x__x_xxxx_xxxx._x_x_____xx__xx_xx____x trailing =
            _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xxxx____xx__xxxxx_x_x__( lineText, out _, out _ );

          if ( trailing != null ) {
            // lineEnd excludes trailing text: for a 10-character line whose trailing part is 3
            // characters long, lineEnd is 7, so a caret at column 7 counts as the end.
            lineEnd = lineText.Length - trailing.ToString().Length;
          }

          // At column 0, the input is inserted unless it starts with the first prefix and not the
          // second. After the insert, originalContext is advanced by 1 so later steps use the
          // shifted position.
          if ( originalContext._xx___x__x___x__x_x_____ == 0 ) {
            if ( !input.StartsWith( _xxx__x___x__xxx____x___( "(", "aÛHÎð\u001F÷G\u0017" ), StringComparison.OrdinalIgnoreCase ) ||
                 input.StartsWith( _xxx__x___x__xxx____x___( "¸\u0097", "" ), StringComparison.OrdinalIgnoreCase ) ) {
              // it is an inserting
              __x__xxxx_x____x_x_x__x_( originalContext, _x_xx_xxx_xxx________xx._x_xx___xx_x_x__xxxx_, null );
              originalContext = _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx( originalContext, 1 );
              modified = true;
            }
          } else if ( originalContext._xx___x__x___x__x_x_____ == lineEnd ) {
            if ( !input.EndsWith( _xxx__x___x__xxx____x___( "\0", "" ), StringComparison.OrdinalIgnoreCase ) ||
                 input.EndsWith( _xxx__x___x__xxx____x___( "\u0085\u009C", "" ), StringComparison.OrdinalIgnoreCase ) ) {
              // it is an appending
              __x__xxxx_x____x_x_x__x_( originalContext, _x_xx_xxx_xxx________xx._x_xx___xx_x_x__xxxx_, null );
              modified = true;
            }
          }

        }

        // If this check over the two positions succeeds, the method returns the current position
        // and skips all later steps.
        if ( _xx_xx_x_x_x_xxxx_xx_x_.___xx_x_____xxx__xx__xx( __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x,
                                                              __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____, true, false ) ) {
          return __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____;
        }

        _x__x_xx_x___xx___x__xxx( _xxx__x___x__xxx____x___( "êÄÂÝÍ²\u0099±£\u0096»\u0095\u0087\u0092gn}uEzU[[&8:5\u000F", "ÆG'n\u0008Sq\u0006ì²" ), false );

        _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ selectionBegin, selectionEnd;

        // Selection endpoints come from one of two flag-dependent pairs, or are null. With null
        // endpoints, both the commit step and the range step below are skipped.
        if ( __xxx__xxxxxx_xx__xxxx_.__x_xxx____xxxx____x__x ) {
          selectionBegin = __xxx__xxxxxx_xx__xxxx_._x___xx_x_xxxx_x_xx___x;
          selectionEnd = __xxx__xxxxxx_xx__xxxx_._xxx__x_____x_x_x____;
        } else if ( __xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_ ) {
          selectionBegin = __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x;
          selectionEnd = __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____;
        } else {
          selectionBegin = null;
          selectionEnd = null;
        }

        _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ result = null;

        bool formulaChanged = false;

        if ( !restricted &&
             !__xxx__xxxxxx_xx__xxxx_.__x_xxx____xxxx____x__x &&
             _x_xxx_xxxxxxxx_x_xx_x.____xxx__xx___x_x__xxx &&
             _xx_xx_x_x_x_xxxx_xx_x_._x_x__x_x_x__xxxx__xxx_( _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_ ) &&
             !_xx_xx_x_x_x_xxxx_xx_x_._xx_xxxx__x_x_____x__(
                                        _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_,
                                        _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x,
                                        out _ ) ) {
          // With a selection, the committed text is written back first, so the insertion below
          // works on the committed state.
          if ( selectionBegin != null ) {
            string committedText = _x_xxx_xxxxxxxx_x_xx_x._x_xx__x_xx__xx_x_xx_xx_._xx_xx_____x_x_x_____x__( _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x, out _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx committedState, false, false, false );

            _x_xxx_xxxxxxxx_x_xx_x._x_xx__x_xx__xx_x_xx_xx_.__xxx_x______xx_x__xx__x( _x_xxx_xxxxxxxx_x_xx_x,
                                                                                      committedText,
                                                                                      committedState,
                                                                                      null, null, false );
          }

          if ( input == _xxx__x___x__xxx____x___( "'", "T)Mb\u0011>bº\u0016" ) ||
               input == _xxx__x___x__xxx____x___( "|", "" ) ||
               input == _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._x__xxx__xxxx_x_x____xxx ||
               input == _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx ) {
            // For these four inputs, the general insertion is used only when both checks pass.
            // Otherwise a replacement text is computed and applied, and result comes from
            // replacedState.
            if ( _xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x( _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ ) &&
                 !_xx_xx_x_x_x_xxxx_xx_x_._x__xx_x_x_xx__xx_xx__x( _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_,
                                                                   _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x ) ) {
              result = _xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_( originalContext, input, __x__xxxxx_xxxxxx_xxx___, out _, out formulaChanged, false );
            } else {
              string replacedText = _x_xxx_xxxxxxxx_x_xx_x._x_xx__x_xx__xx_x_xx_xx_.__x_________xxx____x_( input, _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x, out _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx replacedState );

              _x_xxx_xxxxxxxx_x_xx_x._x_xx__x_xx__xx_x_xx_xx_.__xxx_x______xx_x__xx__x( _x_xxx_xxxxxxxx_x_xx_x, replacedText, ( _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx )null, null, null, false );

              result = replacedState._x__xxxx__xxx_xx____x_;
            }
          } else {
            result = _xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_( originalContext, input, __x__xxxxx_xxxxxx_xxx___, out _, out formulaChanged, false );
          }
        } else {
          // Here the caret is moved to selectionBegin, and the range is handled with the state
          // saved in current before that move. originalContext is then recomputed against the
          // range, so the insertion targets the adjusted position.
          if ( selectionBegin != null ) {
            _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx current = __x__xxxxx_xxxxxx_xxx___;

            _x_x___x___xx_xxx__x__xx( selectionBegin );

            _xx_xx_x_x_x_xxxx_xx_x_._xx__xxx__xx_xx_xxx__x_x( selectionBegin, selectionEnd, current, out _, false );

            originalContext = originalContext._xx_xxx_xx_x_xx_x___xxx_( selectionBegin, selectionEnd );
          }

          // Both insertion methods take the same arguments; restricted only picks which one runs.
          if ( !restricted ) {
            result = _xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_( originalContext, input, __x__xxxxx_xxxxxx_xxx___, out _, out formulaChanged, false );
          } else {
            result = _xx_xx_x_x_x_xxxx_xx_x_.____x_x_xxxx__xx______xx( originalContext, input, __x__xxxxx_xxxxxx_xxx___, out _, out formulaChanged, false );
          }
        }

        modified = modified || formulaChanged;

        result = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____( result, SnapMode.__x___xxxx_x_xxxxxxxx_, _xxx_xx__x_xx_x_xx_xx_, false, false, false );

        _x_x___x___xx_xxx__x__xx( result );

        __xxx__xxxxxx_xx__xxxx_.___xxx_______x_x__x__x__ = true;

        ____xx_xx_______xx__xxx_( _xxx__x___x__xxx____x___( "", "x¤¹z÷\u0004¢}Dé(VNY" ) );

        __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;

        ___xx_xxxxxxxxx__xx___x_();

        if ( _x_xxx_xxxxxxxx_x_xx_x._xxx_x_x___xx____xxx_xxx ) {
          // On the first item whose count exceeds 1, the edit is undone in effect: original is
          // passed back, and the input is retried with its last character dropped.
          foreach ( _x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> item in _xx_____x__x___x_xx____( 0, false, -1 ) ) {
            if ( item._x_xxxxxxx__x___x_x_x_x > 1 ) {
              modified = true;

              _xx_xx_x_x_x_xxxx_xx_x_._xxx__x__xxxxxx_x___x_x( __x__xxxxx_xxxxxx_xxx___,
                                                               _x___x__________xx___xx );

              __xxx__xxxxxx_xx__xxxx_._x__x__x_x____xx__x_x_x( original );

              _xx_xx_x_x_x_xxxx_xx_x_._x__xx_x_xx_x___xx_();

              // Each retry shortens the input by one character, so "abc" tries "ab" and then "a".
              // Recursion therefore stops within input.Length calls. The retry's out flags are
              // discarded, and it always runs with restricted false.
              if ( input.Length > 1 ) {
                return ______x_x__xxxx____xx__( input.Substring( 0, input.Length - 1 ), out _, out _, false );
              }

              return originalContext;
            }
          }
        }

        if ( _xx_x_xxx__xxx_xx__x_x_._x____x_xxxxxx___xxx__x ) {
          _x___x__xx_xx_x__xxx__xx( __x__xxxxx_xxxxxx_xxx___, false, true );
        }

        if ( !restricted ) {
          string unionText = _x__xxxxxx__xxxxxxx___x_( input, __x__xxxxx_xxxxxx_xxx___, out _, out formulaModified );

          if ( unionText != null ) {
            modified = true;
            formulaModified = true;

            Stack<string> pending = new Stack<string>();

            while ( _xx_xx_x_x_x_xxxx_xx_x_.____xx__xxx__xxxx___xx ) {
              string next = _xx_xx_x_x_x_xxxx_xx_x_._xxx__x_xxxx__x_x_xx;

              ____xx_xx_______xx__xxx_( next );
              pending.Push( next );
            }

            // For this specific unionText, the rewrite starts suffix.Length columns before the
            // caret on the same line. The composite span is then marked two characters in from
            // each end of the written text.
            if ( unionText == _xxx__x___x__xxx____x___( "9\0", "" ) + _xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx.__x______xx___x_x__xx_ + _xxx__x___x__xxx____x___( "\u001Dd", "Î!\u0090¸" ) ) {
              string suffix = _xxx__x___x__xxx____x___( "_.M<", "7U\u0082ó'Å°Óêr\u00A0½" );

              _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ begin = new _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(
                __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x.__xx__xxx___x__x_x_____,
                __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x._xx___x__x___x__x_x_____ - suffix.Length );

              _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ compositeBegining = new _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(
                __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x.__xx__xxx___x__x_x_____,
                begin._xx___x__x___x__x_x_____ + 2 );

              _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ compositeEnd = new _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(
                __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x.__xx__xxx___x__x_x_____,
                begin._xx___x__x___x__x_x_____ + unionText.Length - 2 );

              __x___x__x_xx___xx__xx__( unionText, begin, __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x, out _, false );
              _x_xxx_xxxxxxxx_x_xx_x._x_xxx__xxx__xx__xxxx_x( compositeBegining, compositeEnd, true );
            } else {
              // For any other unionText, the text from column 0 of the current line up to the
              // current position is rewritten.
              __x___x__x_xx___xx__xx__( unionText, new _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(
                                                     __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x.__xx__xxx___x__x_x_____,
                                                     0 ), __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x, out _, false );
            }

            while ( pending.Count > 0 ) {
              _x__x_xx_x___xx___x__xxx( pending.Pop(), false );
            }
          }
        }

        // This runs on every path that reaches the end, after the union rewrite, and before result
        // is returned.
        __xxxxx__x_xxx____x___x( false, true );

        return result;
      }
    }
}
