/*
 * Base for actions that copy the selected thoughts, or the current one when none are selected, to
 * the clipboard as text carrying embedded data. Execute exports the thoughts from the active
 * ThoughtBackPanel and encodes them with EmbeddedDataEncoding. It then writes the text, with or
 * without styles, and shows a toast with the count. IsAvailable returns the same answer as
 * CanExecute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Views;
using Xwt;

namespace WelreLio.Desktop.Actions;

public abstract class CopyAsEmbeddedTextAction : ActionBase
{
    /// <summary>
    /// Needs a brain and an active canvas, plus either more than one selected id or an active
    /// thought, so a single selected id with no active thought is rejected.
    /// </summary>
    public override bool CanExecute(ActionContext context)
    {
        if (HasBrain && WidgetContext.IsPlexActive)
        {
            if (Selection.SelectedIds.Count() > 1
                || HasActiveThought)
            {
                return true;
            }
        }
        return false;
    }

    public override bool IsAvailable(ActionContext context)
        => CanExecute(context);

    public void Execute(bool withStyles)
    {
        try
        {
            // An empty selection exports only CurrentThought; otherwise every selected id is
            // copied into a new list.
            List<Guid> items = Selection.SelectedIds.Count == 0
                ? new List<Guid> { CurrentThought.Id }
                : new List<Guid>(Selection.SelectedIds);


            var export = ((ThoughtBackPanel)ActivePanel).ExportThoughts(items, false).Item;
            // The encoder is built from the panel and the export package, and Encode runs before
            // ToText reads the text out.
            var tkndocvis = new EmbeddedDataEncoding(ActivePanel, export);
            tkndocvis.Encode();
            // The busy state is cleared before the clipboard write and the toast.
            AppShell.SetBusy(false);
            Clipboard.SetText(tkndocvis.ToText(withStyles));

            // The toast shows the number of exported ids followed by a localized label.
            var toast = ToastNotifier.Create(items.Count() + Unscramble("Õ", "8\u0003fTtÛ·\u001B\u009EJ")
                + Strings.Get(Unscramble("gTKL'*1u'\r\u0019\u0003PÆãããõÀÀÃÚ¬¿", "2Øî00\u0098î\u0094&3"), 0, false),
                ((ThoughtBackPanel)ActivePanel).ParentWindow,
                ((ThoughtBackPanel)ActivePanel).Canvas.ScreenBounds,
                ToastNotifier.Position.BottomCenter, ToastStyle.Info);
            App.Instance.ShowToast(toast);
        }
        catch (Exception exception)
        {
            // Any failure in export, encoding or the clipboard write is shown as an error dialog
            // with the exception message; nothing is logged here.
            App.Instance.ShowError(Strings.Get(Unscramble("þß²»®±¸Ê®\u0096\u0090u&Lym]\u007FZV5 &!\u0019\u0011\u0018\u001E\n", "¾£Ñ\u007Fk"), 0, false), exception.Message);
        }
    }

    /// <summary>
    /// Same transform as in CopyAction: each character is XORed with (sum of the first four seed
    /// characters + 7·i) mod 255.
    /// </summary>
    private static string Unscramble(string text, string seed)
    {
        var key = (char)((int)seed[0] + (int)seed[1] + (int)seed[2] + (int)seed[3]);

        var chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
