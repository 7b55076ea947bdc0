/*
 * Supplies shared display defaults: item and icon sizes, a length, a thickness, primary and
 * secondary layout kinds and a default style, plus enums for stage and visibility. The static
 * readonly fields are set once during type initialization and cannot be reassigned afterwards,
 * though the style object they hold can still be changed.
 */
using System;

using WelreLio.Model;
using WelreLio.Preferences;
using WelreLio.Services;

using CoreFx.Base;
using CoreFx.System;
using CoreFx.System.Drawing;

namespace WelreLio.Client.Display
{
  public partial class ClientDefaults
  {
      /// <summary>
      /// Forwards both arguments unchanged to EncodedStringTable.Decode and returns its result.
      /// </summary>
      private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Static, so one field is shared across the whole class; it starts as null.
    /// </summary>
    static ServiceContext sharedContext = null;


    public static readonly SizeF                                                      DefaultItemSize             = new SizeF(100f, 100f);
    public static readonly SizeF                                                      DefaultIconSize             = new SizeF(32f, 32f);
    public static readonly                   float                                    DefaultLength               = 32f;
    public static readonly LayoutKind                                                 DefaultPrimaryLayout        = LayoutKind.Primary;
    public static readonly LayoutKind                                                 DefaultSecondaryLayout      = LayoutKind.Secondary;
    public static readonly                    float                                   DefaultThickness            = 3f;

    private static readonly   string                                                  internalKey                 = DecodeString("\u0019\u001C", "");

    /// <summary>
    /// Static initializers run in declaration order, so DefaultIconSize must stay above this field
    /// or Size would be read before it is set.
    /// </summary>
    public static readonly ThoughtStyle.Settings                                      DefaultStyle                = new ThoughtStyle.Settings
                                                                                                      {
                                                                                                        Kind       =  StyleKinds.Standard,
                                                                                                        Size       =  DefaultIconSize,
                                                                                                        Id         =  Guid.Empty,
                                                                                                        Placement  =  ThoughtStyle.Placement.Inside
                                                                                                      };

    /// <summary>
    /// The explicit values rise with the member order, from Initial at 0 to Finished at 2.
    /// </summary>
    public enum Stage : int
    {
      Initial = 0,
      Running = 1,
      Finished = 2,
    }

    /// <summary>
    /// The explicit values rise with the member order, from Hidden at 0 to Full at 2.
    /// </summary>
    public enum Visibility : int
    {
      Hidden = 0,
      Partial = 1,
      Full = 2,
    }
  }
}
