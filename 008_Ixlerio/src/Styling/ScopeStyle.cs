/*
 * Per-scope overrides, where an empty color or a null font field means unset.
 */
using SkiaSharp;

namespace Ixlerio.Styling {
  public class ScopeStyle {
    public SKColor TextColor;
    public SKColor AccentColor;
    public string FontName;
    public string FontSize;
  }
}
