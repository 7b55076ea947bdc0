/*
 * Keeps a fixed list of preset page sizes and looks one up by name. A lookup that finds no exact
 * match falls back to the first entry. A landscape request returns a new object with width and
 * height swapped, so the shared presets are never modified.
 */
using System.Collections.Generic;
using System.Linq;
using Ixlerio;

namespace Ixlerio.Styling {
  public static class PageSizes {
    /// <summary>
    /// Public mutable field; index 0 is the fallback Find uses, so reordering the list changes the
    /// default size.
    /// </summary>
    public static List<PageSize> All = new List<PageSize>() {
      new PageSize(Decode("ÐÆÞÅÝÍ", ""), 8.5, 11.0, 0.75),
      new PageSize(Decode("ÈîõøÌ", ""), 8.5, 14.0, 0.75),
      new PageSize(Decode("æÒ·¿±¸\u0092\u0083", "KðÏª\u0081"), 4.0, 6.0, 0.5),
      new PageSize(Decode("EU\u0006²®", ""), 5.0, 7.0, 0.5),
      new PageSize(Decode("«tfzpqFDE", ""), 5.5, 8.5, 0.5),
      new PageSize(Decode("öÂ¤«º¢´\u0092\u008E", "(ß\u0080+¾|AHè\u000E"), 7.25, 10.5, 0.75),
      new PageSize(Decode("\u0008\u0015Ft|q", ""), 8.0, 10.0, 0.75),
      new PageSize(Decode("Ee}qp", ""), 8.5, 13.0, 0.75),
      new PageSize(Decode("¹4", "mH\u00103Ü¦"), 8.27, 11.7, 0.79),
      new PageSize(Decode("µÎ", ""), 5.83, 8.27, 0.59),
      new PageSize(Decode("À¾", ""), 4.13, 5.83, 0.59),
      new PageSize(Decode("çýèâ\u008Bå", "êÇ6ÄäW\u0097\u0098B"), 7.17, 10.12, 0.79),
      new PageSize(Decode("Vjy\u0011z\t", "J¨ò6©"), 5.04, 7.17, 0.59),
    };

    public static PageSize Find(string name, bool landscape) {
      // The name match is exact and case-sensitive.
      var pageSize = All.FirstOrDefault(size => size.Name == name);
      if (pageSize == null) {
        pageSize = All[0];
      }
      if (landscape) {
        // For example, an 8.5 by 11 preset becomes width 11 and height 8.5, with its name and
        // margin kept.
        pageSize = new PageSize(pageSize.Name, pageSize.Height, pageSize.Width, pageSize.Margin);
      }
      return pageSize;
    }

    private static string Decode(string text, string key) {
      // Keys shorter than four chars leave the text as written instead of indexing past the key's
      // end.
      if (key.Length < 4) return text;
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

  }
}
