/*
 * Public setters and clear methods change the back color, font color, value, note or direction of
 * the current selection. Each one calls PrepareEdit, then branches on IsReady2. When it is set,
 * the work goes through RunWithOrganizer, which rewrites the text of every non-empty cell in the
 * selection's bounds through a parsed organizer. Otherwise the change goes straight to Geometry
 * through Organizer.Writer.ApplyFormat. The argument slot that holds the new value decides which
 * attribute changes, and the clear methods pass SKColor.Empty or "" in the same slot the setter
 * uses.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using Ixlerio.Caching;

namespace Ixlerio.Sheets {
  public partial class SheetRenderer : IIxlerioSheet, IDisposable {
    public void SetBackColor(
      SKColor color) {
      // Every setter and clear method passes false here; only ApplyDirection passes true, and only
      // for Up or Down.
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    // The lambda gets each cell's organizer from RunWithOrganizer and applies the color to that
    // organizer's own selection, not to Geometry.
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, null, null, color);
  });
      } else {
        // This direct path applies the change once to the whole Geometry range, with no per-cell
        // text rewrite.
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, null, null, color);
      }
    }
    public void SetFontColor(
      SKColor color) {
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, null, null, null, color);
  });
      } else {
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, null, null, null, color);
      }
    }
    public void SetValue(
      string value) {
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, value, null, null, null);
  });
      } else {
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, value, null, null, null);
      }
    }
    public void SetNote(
      string note) {
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    // The note sits one slot after the value slot used by SetValue, and this call passes one more
    // argument than SetValue does.
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, null, note, null, null, null);
  });
      } else {
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, null, note, null, null, null);
      }
    }
    public void ClearBackColor() {
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    // Clearing uses the same slot as SetBackColor, with SKColor.Empty in place of a caller color.
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, null, null, SKColor.Empty);
  });
      } else {
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, null, null, SKColor.Empty);
      }
    }
    public void ClearFontColor() {
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, null, null, null, SKColor.Empty);
  });
      } else {
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, null, null, null, SKColor.Empty);
      }
    }
    public void ClearValue() {
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    // Clearing the value passes "" in the value slot instead of null, because null in a slot means
    // that attribute is left unchanged.
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, "", null, null, null);
  });
      } else {
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, "", null, null, null);
      }
    }
    public void ClearNote() {
      PrepareEdit(false);

      if (IsReady2) {
        RunWithOrganizer(
  null,
  delegate (IIxlerioOrganizer org, bool? state) {
    org.Writer.ApplyFormat(org.Selection, null, null, null, null, null, null, "", null, null, null);
  });
      } else {
        Organizer.Writer.ApplyFormat(
  Geometry, null, null, null, null, null, null, "", null, null, null);
      }
    }
    private void ApplyDirection(Direction direction) {
      // Up and Down are the only directions that make PrepareEdit receive true.
      PrepareEdit(direction == Direction.Up || direction == Direction.Down);

      if (IsReady2) {
        RunWithOrganizer(
  direction,
  delegate (IIxlerioOrganizer org, bool? state) {
    // The trailing state is the shared flag RunWithOrganizer computes before rewriting, so every
    // cell gets the same toggle result.
    org.Writer.ApplyFormat(org.Selection, direction, null, null, null, null, null, null, null, null, state);
  });
      } else {
        // Only the direct path wraps the change in BeginUndo/EndUndo and marks renderStyle dirty
        // afterwards.
        BeginUndo(DecodeText("QgnIUuU3%.\")\r\u0005\u0015", "a¼$Í!rÅCr\u001BØG\u0019×"), false);
  Organizer.Writer.ApplyFormat(
  Geometry, direction, null, null, null, null, null, null, null, null, null);

  EndUndo(DecodeText("", "»{r Æìf\tò"));

  renderStyle.IsDirty = true;
      }
    }

    private void RunWithOrganizer(
      Direction? direction,
      Action<IIxlerioOrganizer, bool?> action) {
      // GetBounds returns its values in the order minCol, minRow, maxCol, maxRow, which differs
      // from the declaration order here.
      int minCol, minRow, maxRow, maxCol;
      Organizer.GetBounds(
        Geometry.Start,
        Geometry.End,
        out minCol, out minRow, out maxCol, out maxRow);
      int sheet = Geometry.Start.Sheet;
      SelectionOps.Open(
          Organizer,
          Metrics,
          sheet,
          delegate (SelectionOps ops) {
            // The flag stays null if no direction is given or no cell is scanned, and the action
            // then receives null.
            bool? flagState = null;
            if (direction != null) {
              // The first pass strips the Prefix and Suffix markers, parses each cell and reads
              // its flag for the direction, counting a missing key as false. It stops at the first
              // false. For flags true, false, true, the scan ends on the second cell with false;
              // if every cell is true, the flag stays true.
              for (int col = minCol - 1; col < maxCol; col++) {
                for (int row = minRow; row <= maxRow; row++) {
                  string text = FormulaText.Normalize(ops.GetText(col, row), null);
                  // A cell whose whole text is exactly Prefix or Suffix is skipped in both passes.
                  if (!string.IsNullOrEmpty(text) && (text != CacheContainer.Prefix && text != CacheContainer.Suffix)) {
                    text = text.Replace(CacheContainer.Prefix, "");
                    text = text.Replace(CacheContainer.Suffix, "");
                    TextNormalizer.Parse(text, false, delegate (IIxlerioOrganizer org) {
                      List<SheetCell> cells = org.Writer.FilterCells(org.Writer.CollectCells(org.Selection, false, false, false), !org.Selection.IsMerged);
                      Dictionary<Direction, bool> states = org.Writer.GetFlagStates(cells, org.Selection, null);
                      flagState = states.ContainsKey((direction.Value)) ? states[(direction.Value)] : false;
                    });
                    if (flagState != null && flagState == false) {
                      break;
                    }
                  }
                }
                // The inner break only leaves the row loop, so this repeat check is what also ends
                // the column loop.
                if (flagState != null && flagState == false) {
                  break;
                }
              }
            }
            for (int col = minCol - 1; col < maxCol; col++) {
              for (int row = minRow; row <= maxRow; row++) {
                string text = ops.GetText(col, row);
                if (!string.IsNullOrEmpty(text) && (text != CacheContainer.Prefix && text != CacheContainer.Suffix)) {
                  // Replace removes every Prefix and Insert puts back a single one at the start,
                  // so a marker in the middle of the text moves to the front. Suffix is handled
                  // the same way, at the end.
                  bool hasPrefix = text.Contains(CacheContainer.Prefix);
                  if (hasPrefix) {
                    text = text.Replace(CacheContainer.Prefix, "");
                    text = text.Insert(0, CacheContainer.Prefix);
                  }
                  bool hasSuffix = text.Contains(CacheContainer.Suffix);
                  if (hasSuffix) {
                    text = text.Replace(CacheContainer.Suffix, "");
                    text = text.Insert(text.Length, CacheContainer.Suffix);
                  }
                  text = FormulaText.Normalize(text, null);
                  // The second argument tells the parser whether markers were present.
                  TextNormalizer.Parse(text, hasPrefix || hasSuffix, delegate (IIxlerioOrganizer org) {
                    action(org, flagState);

                    // After the action runs, the root is formatted back to text, a decoded token
                    // is swapped for FormulaText.Placeholder, and the removed markers are
                    // reattached before the text is stored.
                    string ss = org.Formatter.Format(org.Formatter.Root).Replace(DecodeText("*", "\u0080TñY¥Î("), FormulaText.Placeholder);
                    if (hasPrefix) {
                      ss = ss.Insert(0, CacheContainer.Prefix);
                    }
                    if (hasSuffix) {
                      ss = ss.Insert(ss.Length, CacheContainer.Suffix);
                    }
                    ops.SetText(col, row, ss);
                  });
                }
              }
            }
          });
    }
    
    public void SetDirection(Direction direction) {
      ApplyDirection(direction);
    }
  }
}
