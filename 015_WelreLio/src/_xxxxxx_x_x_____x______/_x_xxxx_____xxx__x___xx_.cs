/*
 * Shows a small window holding one text entry whose trimmed text is looked up in the store as a
 * type, then assigned to the target entity and linked to it by id. Enter accepts and Escape closes
 * without changes. Accepting applies the type, disposes the window and then raises the public
 * event, in that order, even when the lookup or link failed. Failures are written to the logger
 * with the first reported error appended.
 */
using System;
using System.Collections.Generic;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
   public class _x_xxxx_____xxx__x___xx_ : _xx_x_x_____xx_xx_x___x_
   {
      public EventHandler __xx_xx___xx_x__x______;
      private _x_x_x__xx_xxxx_xx__x_xx store;
      private _x______x__x_x_xx_x_xxx_ entity;
      private TextEntry typeEntry;
      public override bool ___x__x__xxx__x___xxx__ => true;
      private readonly List<Widget> widgets = new List<Widget>();
      /// <summary>
      /// BuildLayout must run before AttachKeyHandler, because the entry that gets the key handler
      /// is only created in BuildLayout.
      /// </summary>
      public _x_xxxx_____xxx__x___xx_(Widget owner, _x_x_x__xx_xxxx_xx__x_xx dataStore,
         _x______x__x_x_xx_x_xxx_ target) : base(owner)
      {
         store = dataStore;
         entity = target;
         BuildLayout();
         AttachKeyHandler();
      }

      private static readonly ILogger logger = __x__x____x_x__x__x_xx_x.GetLogger(DecodeString(
         "»\u009E\u0098G~rsO\u0006kSN/?=)N$\u001C\u0010\u001D÷ïÝññÍùÍË§\u008D¹¶²\u008A\u008B",
         "\u0095Ë>PÀ\u0005Qèõ¨"));

      private void AttachKeyHandler() => typeEntry.KeyPressed += (sender, e) =>
      {
         // Both the main Enter key and the keypad Enter accept the typed text.
         if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
         {
            Accept();
            return;
         }

         if (e.Key == Key.Escape)
         {
            Cancel();
         }
      };

      /// <summary>
      /// Subscribers to the event are notified only after the window has been disposed.
      /// </summary>
      private void Accept()
      {
         ApplyType();
         Dispose();
         RaiseTypeChanged();
      }

      private void RaiseTypeChanged() => __xx_xx___xx_x__x______?.Invoke(this, EventArgs.Empty);

      /// <summary>
      /// Each char is XORed with (seed + i*7) % 255, and the seed is the sum of the key's first
      /// four chars. For example, seed 100 at i = 2 gives 114. The key needs at least four chars.
      /// </summary>
      private static string DecodeString(string encoded, string key)
      {
         char seed = (char)(key[0] + key[1] +
                            key[2] + key[3]);
         char[] chars = encoded.ToCharArray();
         for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
         return new string(chars);
      }

      private void Cancel() => Dispose();

      private void ApplyType()
      {
         // Empty text skips the store call entirely. Whitespace-only text gets past this check and
         // is trimmed to an empty string before the lookup.
         if (string.IsNullOrEmpty(typeEntry.Text)) return;
         _x_xx_x_xx_x_x___xx_xxx_ typeResult =
            store.__x_____xxxx_x____x_x__x(typeEntry.Text.Trim());
         if (typeResult.___xxx___xxx__xx______x())
         {
            // TypeId is set before the link call, so it stays changed even if linking then fails.
            entity.TypeId = typeResult.Link.Id;
            _x_xx_x_xx_x_x___xx_xxx_ linkResult =
               store._xxxxx_xxxx_x__xxx_x____(entity.Id, typeResult.Link.Id);
            if (!linkResult.___xxx___xxx__xx______x())
            {
               logger.____xx____x____xx_______(
                  _xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString(
                     "qI0&\"w-\0\u0018S\u0016èæä¶éÝÛ×\u0083à", "\u000EM\tÏ±\u000E«z{") + linkResult.Errors[0],
                     Array.Empty<object>()), 82);
               return;
            }
         }
         else
         {
            // A failed type lookup only logs the error and leaves the entity untouched.
            logger.____xx____x____xx_______(
               _xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString(
                  "9ñøþê¿åßÑÚ¶\u00A0¾°þ\u0089\u0085\u009D\u0091\"}ig{\u001F\u000C",
                  "ö®!µ[\u000C") + typeResult.Errors[0], Array.Empty<object>()), 85);
         }
      }

      private void BuildLayout()
      {
         Width = 320d;
         Height = 38d;
         HBox row = new HBox();
         widgets.Add(row);
         Content = row;
         // On Mac the row spacing is 6, and on other platforms it is 3.
         if (__xxx_xxx___x_x_____xxx_.IsMac) row.Spacing = 6d;
         else row.Spacing = 3d;
         typeEntry = new ____x_x_____xxx_xx_xx___();
         typeEntry.PlaceholderText =
            _xxxx_x_x__xx_x___x____.GetText(DecodeString(
               "^HICYZj\u0008 <\u0001\u0013\u000B9\u0015íá¿ÔöÈÆàÂ²¬\u009E¶³\u0080",
               "cJ¸³\u001Føi}»"), 0, false);
         typeEntry.MarginLeft = 8d;
         // At width 320 this gives 304, which leaves room for the 8-unit left margin.
         typeEntry.WidthRequest = Width - 16d;
         VBox column = new VBox();
         widgets.Add(column);
         column.VerticalPlacement = WidgetPlacement.Center;
         row.PackStart(column);
         column.PackStart(typeEntry);
         // The row and column collected in widgets are handed to the platform call once the window
         // is shown.
         Shown += OnShown;
      }

      private void OnShown(object sender, EventArgs e)
      {
         foreach (Widget widget in widgets)
            ___xxxx_x_x_xx__x_____x.Platform.___xx___x_x_____xx__x__x(widget, true);
      }

      /// <summary>
      /// Moves keyboard focus to the entry so typing can start at once.
      /// </summary>
      protected override void __x_xx___x_xxx_xx____xx() => typeEntry.SetFocus();
   }
}
