/*
 * Builds nested offset ranges (scopes) from format marks, then copies each scope's style onto
 * items that fall inside it. The constructor first opens and closes scopes from two mark kinds,
 * then attaches style text from a third kind to the innermost scope covering that mark. Apply
 * later goes through the scopes in creation order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using SkiaSharp;

namespace Ixlerio.Styling {
  public class StyleScopes {
    List<Scope> scopes = new List<Scope>();

    public StyleScopes(List<FormatMark> tokens, int startOffset, int length) {
      int depth = 0;
      // A root scope at depth 0 covers the whole range, so a mark outside any group still has a
      // scope to attach its style to.
      var scope = new Scope(0, length, 0);
      scopes.Add(scope);
      // state
      var openScopes = new Stack<Scope>();
      // Gather group ends
      foreach (var token in tokens) {
        if (token.Kind == FormatMarkKind.__x__xx_x_x__x__xx_____ && !token.IsOn) {
          depth++;
          // End stays -1 until the matching close mark arrives; an unclosed scope therefore
          // matches no non-negative position.
          scope = new Scope(token.Offset - startOffset, -1, depth);
          scopes.Add(scope);
          openScopes.Push(scope);
        } else if (token.Kind == FormatMarkKind.___xx____xx_xx___xxx____ && token.IsOn) {
          depth--;
          // A close mark with no open scope makes Pop throw InvalidOperationException.
          scope = openScopes.Pop();
          scope.End = token.Offset - startOffset;
        }
      }
      foreach (var token in tokens) {
        // Preprocessing
        if (token.Kind == FormatMarkKind.___xx_x_x_x_x___x_xxx_x_ && token.IsOn) {
          // Searching from the end finds the innermost scope containing the offset, because nested
          // scopes are added after their parents.
          for (int i = scopes.Count - 1; i >= 0; i--) {
            scope = scopes[i];
            // Start is inclusive and End is exclusive.
            if (scope.Start <= token.Offset - startOffset && scope.End > token.Offset - startOffset) {
              __x__x__xxxx__x_xxxx__._xxxxxx_xxxxx_xxxxx_x__(scope.Style, token.SecondText);
              break;
            }
          }
        }
      }
    }

    internal void Apply(Ixlerio._x____x_x_xx_xxxx__xxxx.__xx____x_x_xxxxxxxx item, int offset) {
      if (item.__xxxxxxxxxx_xx_____xxx_ || item._____x___x_____x__x__xx != null && item._____x___x_____x__x__xx.__xxxxxxxxxx_xx_____xxx_ && item._x_xxx__x_x_xx_x_____xx == Decode("\u009B", "¡¥Ê©\u0091")) {
        return;
      }
      // Every containing scope is applied, outer before inner, so an inner scope's values
      // overwrite its parent's.
      foreach (var scope in scopes) {
        if (scope.Start <= item.___xx_x____x__x__x_x_xx._x_x__x__xx__xxxxx__xx__ - offset && scope.End > item.___xx_x____x__x__x_x_xx._x_x__x__xx__xxxxx__xx__ - offset) {
          var style = scope.Style;
          // SKColor.Empty marks an unset color, so only colors a scope actually set are written.
          if (style.TextColor != SKColor.Empty) {
            item._____x____x___x__x_xxx__ = style.TextColor;
            // When this flag is set, the scope's RGB is taken but the item's existing alpha is
            // kept.
            if (item._____x_xxxxx__xx_x__x_x) {
              item.__xx__x_xxxxxx_xxxx_x__x = style.TextColor.WithAlpha(item.__xx__x_xxxxxx_xxxx_x__x.Alpha);
            } else {
              item.__xx__x_xxxxxx_xxxx_x__x = style.TextColor;
            }
          }
          if (style.AccentColor != SKColor.Empty) {
            item._x_x__xx___x_xx_x__x__xx = style.AccentColor;
            item._x_xxxx__x_xx_x_____x_ = style.AccentColor;
          }
          if (item._xxx_xxxxxxxxxx___x_xxx_) {
            // Parse throws if the stored text lacks the expected prefix.
            MathExpressionData mathData = MathExpressionData.Parse(item.__x_x__xx_xx_x______xxx.__xx_xxxx___xxx_x_____x);
            // The item's data is rebuilt only when the color changes, so the embedded expression
            // carries the color the scope just applied.
            if (mathData.Color != item.__xx__x_xxxxxx_xxxx_x__x) {
              mathData.Color = item.__xx__x_xxxxxx_xxxx_x__x;
              item.__x_x__xx_xx_x______xxx = ____xxx_x__xx__x_x__x_xx.__xx_xxx__xxxx___x_xxx.__xx____xxx___xxx_xx_x__(mathData.SerializedText, null);
            }
          }
          if (!item._____x_xxxxx__xx_x__x_x) {
            if (style.FontName != null) {
              // A leading marker char is stripped from the font name and sets an extra flag on the
              // item.
              if (style.FontName.StartsWith(Decode("Æ", ""))) {
                item.__xx__xx__x_xxx_xx_x__x = style.FontName.Substring(1);
                item.__xxxxx_xxx__x____x____x = style.FontName.Substring(1);
                item.__xxxxxx_xxx__xx___xxx_x = true;
              } else {
                item.__xx__xx__x_xxx_xx_x__x = style.FontName;
                item.__xxxxx_xxx__x____x____x = style.FontName;
              }
            }
            if (style.FontSize != null) {
              item.____x__x_x___xx_xx____xx = style.FontSize;
              float factor;
              // A number before a two-char suffix is a multiplier; invariant culture means "1.5"
              // parses the same in any locale.
              if (style.FontSize.EndsWith(Decode("af", "")) && float.TryParse(style.FontSize.Substring(0, style.FontSize.Length - 2), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out factor)) {
                item._x__x_xx_x_____x_xx_x *= factor;
                item._x_x__x_x_x_xx = factor;
              }
              float percent;
              // A number before a one-char suffix is a percentage, so 150 scales the size by 1.5;
              // a value matching neither suffix is only stored as text.
              if (style.FontSize.EndsWith(Decode("¥", "Â4\u0005\u0084¾çH")) && float.TryParse(style.FontSize.Substring(0, style.FontSize.Length - 1), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out percent)) {
                item._x__x_xx_x_____x_xx_x *= percent / 100f;
                item._x_x__x_x_x_xx = percent / 100f;
              }
            }
          }
        }
      }
    }

    private static string Decode(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    /// <summary>
    /// A half-open [Start, End) range relative to startOffset, carrying its own style.
    /// </summary>
    private class Scope {
      public int Start;
      public int End;
      public int Depth;
      public ScopeStyle Style;

      public Scope(int start, int end, int depth) {
        Start = start;
        End = end;
        Depth = depth;
        Style = new ScopeStyle();
      }
    }
  }
}
