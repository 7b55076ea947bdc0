/*
 * Routes the Edit.Paste command to one of three targets: the plex, the notes editor, or the
 * clipboard service's default paste. Thoughts copied from WelreLio reach the clipboard as a
 * serialized PasteInfo under App.ThoughtsDataType, and each method that needs them fetches and
 * deserializes them again instead of caching them. Execute, GetMenuText and GetTooltip check the
 * same things in the same order: thoughts come before images, and plex comes before notes. Focus,
 * the active brain and the active thought all come from the shared BrainCommand state. Pasting
 * thoughts ends in the active brain's PasteAttachment, which can open a dialog when the user has
 * to choose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio;
using WelreLio.Client;
using WelreLio.Client.Servers;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.ClipboardData;
using WelreLio.Sys.Logging;
using Clipboard = Xwt.Clipboard;

namespace WelreLio.Commands.Edit;

/// <summary>
/// Paste command.
/// </summary>
[CommandId("Edit.Paste")]
public class PasteCommand : BrainCommand
{
    /// <summary>
    /// The logger name comes from Decode at type initialization, and every static method in this
    /// class logs through it.
    /// </summary>
    private static readonly ILogger Log = LogManager.GetLogger(Decode("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V<éàùúÌÍÃ\u0099î¤¿§¿¢\u0087\u0082\u009B\u009Ckh", "XñjSõ\u0085º\u000Eó\\bÒ"));

    /// <summary>
    /// True only when a focused panel exists and its plex has focus; Execute tries the plex branch
    /// before anything else.
    /// </summary>
    private bool CanPasteIntoPlex
    {
        get
        {
            return BrainCommand.FocusedPanel != null && BrainCommand.FocusedPanel.IsPlexFocused;
        }
    }
    /// <summary>
    /// Checked in Execute only after the plex branch has not handled the paste; a missing panel
    /// counts as not focused.
    /// </summary>
    private bool CanPasteIntoNotes
    {
        get
        {
            return BrainCommand.FocusedPanel != null && BrainCommand.FocusedPanel.IsNotesFocused;
        }
    }

    /// <inheritdoc />
    public override bool CanExecute(CommandContext context)
    {
        // When a detached window or the search input has focus, a focused text field is the only
        // thing that decides; the notes and read-only checks below are skipped.
        if (WindowTracker.ActiveDetachedWindow?.HasFocus == true
            || (BrainCommand.FocusedPanel?.SearchView?.InputField.IsFocused == true))
        {
            return BrainCommand.TextFieldHasFocus;
        }

        // Disabled when notes have focus but no text field does, or when the current window is
        // read only; a null panel or window counts as neither.
        return (BrainCommand.FocusedPanel?.IsNotesFocused != true || BrainCommand.TextFieldHasFocus)
               && (BrainCommand.CurrentWindow?.IsReadOnly != true);
    }

    /// <summary>
    /// Returns if we should enable clipboard based pasting, meaning some WelreLio stuff we can copy from the clipboard.
    /// </summary>
    protected bool CanPasteThoughts()
    {
        // This cheap format check comes first so that the data is not fetched and deserialized
        // when no thoughts are on the clipboard.
        if (!Clipboard.ContainsData(App.ThoughtsDataType))
        {
            return false;
        }

        // Null clipboard data means no thoughts, so the method reports false without trying to
        // deserialize.
        var bytes = (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
        if (bytes == null)
        {
            return false;
        }
        // When Deserialize returns null, the lifted comparison null > 0 is false, so the method
        // reports true only when at least one thought is present.
        return PasteInfo.Deserialize(bytes)?.Thoughts.Count() > 0;
    }

    /// <summary>
    /// XORs each character with a mask that depends on its position. The key is the sum of the
    /// first four characters of keyText, so any later characters are ignored. The mask is (key + 7
    /// * x) % 255, which keeps it between 0 and 254. For example, with a key of 400 the character
    /// at index 2 uses (400 + 14) % 255 = 159. Because XOR undoes itself, applying the same key
    /// twice gives back the input.
    /// </summary>
    private static string Decode(string text, string keyText)
    {
        char key = (char)(keyText[0] + keyText[1] +
                          keyText[2] + keyText[3]);

        char[] chars = text.ToCharArray();
        for (int x = 0; x < chars.Length; x++)
        {
            chars[x] = (char)(chars[x] ^ ((key + (x * 7)) % 255));
        }
        return new string(chars);
    }

    /// <summary>
    /// Returns if we should enable Image (from the clipboard) pasting.
    /// </summary>
    protected bool CanPasteImages()
    {
        return App.ClipboardService.HasImages;
    }

    /// <inheritdoc />
    public override string GetMenuText(CommandContext context)
    {
        // The menu text changes only in plex context, and thoughts win over images in the same
        // order that Execute uses; every other case gets the base text.
        if (BrainCommand.IsPlexContext)
        {
            if (CanPasteThoughts())
            {
                return GetPasteThoughtsText();
            }
            else if (CanPasteImages())
            {
                return GetPasteImagesText();
            }
        }

        return base.GetMenuText(context);
    }

    /// <inheritdoc />
    public override string GetTooltip(CommandContext context)
    {
        // In plex context, one thought gives a singular text followed by that thought's name, and
        // several thoughts give a plural text filled in with the count.
        if (BrainCommand.IsPlexContext)
        {
            if (CanPasteThoughts())
            {
                var pasteInfo =
                    PasteInfo.Deserialize(
                        (byte[])ClipboardHelper.GetData(App.ThoughtsDataType));
                var count = pasteInfo.Thoughts.Count();
                if (count == 1)
                {
                    return
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Plural(1, Decode("7\u0014ïäñùú\u008Bé×Óµæ\u009F·®\u0090\u008E¦\u0091n}h~i", "")), 1,
                            false) + Decode("Z", "ËÑðë\n\u0098~") +
                        pasteInfo.Thoughts.First().Name;
                }
                if (count > 1)
                {
                    return
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Plural(count, Decode("çÄßÔ¡©ªû\u0099\u0087\u0083\u0085ÖPf}aywB^MX.9", "7á\u0091ù¥")), 1, count.ToString());
                }

                // Reached only when the clipboard holds a thought payload with zero thoughts;
                // after logging, control falls through to the base tooltip.
                Log.Warning(WelreLio.Sys.Logging.LogFormat.Format(Decode("òÅÛÎ¥¡¤\u0094²\u008C\u009C\u0091\u0095c{tUkKH__a+ 8)\u0005\u0002\u001C\n\u00A0·®áôÌßÖÐËµã","\u009Dìµf\u0097j¥·%ë")));
            }
            else if (CanPasteImages())
            {
                // Images get one of two fixed localized texts, depending on whether the clipboard
                // holds exactly one item.
                if (App.ClipboardService.GetContents().Items.Count == 1)
                {
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "vãè."), 1, false);
                }
                else
                {
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "s\u0080íþ$6³`=\u008C\u009CX«|AC"), 1, false);
                }
            }
        }

        return base.GetTooltip(context);
    }

    /// <summary>
    /// Returns true when it has put something into the notes editor, and false when Execute should
    /// fall back to the default paste. Thought payloads become text, link text becomes Markdown
    /// links, and any other text goes to the notes panel's own PasteFromClipboard.
    /// </summary>
    private bool PasteIntoNotes()
    {
        var panel = BrainCommand.FocusedPanel;
        if (CanPasteThoughts())
        {
            var pasteInfo =
                PasteInfo.Deserialize(
                    (byte[])ClipboardHelper.GetData(App.ThoughtsDataType));
            // A Markdown document gets each thought formatted by FormatBelleRen, while any other
            // document gets only the thought names; both add a separator after each entry.
            if (panel.Notes.Editor.Document.IsMarkdown)
            {
                var sb = new StringBuilder();
                // Walking ThoughtIds keeps the order recorded there, and an id with no matching
                // thought in Thoughts is skipped.
                foreach (var thtId in pasteInfo.ThoughtIds)
                {
                    var tht =
                        pasteInfo.Thoughts.FirstOrDefault(thought => thought.Id == thtId);
                    if (tht != null)
                    {
                        sb.Append(panel.Notes.FormatBelleRen(tht) + Decode("ë", ""));
                    }
                }

                panel.Notes.Editor.InsertText(sb.ToString(), out _, false);
                // Returns true even when no id matched and the inserted string is empty.
                return true;
            }
            else
            {
                var sb = new StringBuilder();
                foreach (var thtId in pasteInfo.ThoughtIds)
                {
                    var tht =
                        pasteInfo.Thoughts.FirstOrDefault(thought => thought.Id == thtId);
                    if (tht != null)
                    {
                        sb.Append(tht.Name + Decode("c", "<è\u0004@Z\u007Fðwaäêñ"));
                    }
                }

                panel.Notes.Editor.InsertText(sb.ToString(), out _, false);
                return true;
            }
        }
        else
        {
            // A failure while reading the clipboard is logged and leaves text null, which sends
            // control to the PasteFromClipboard branch below.
            string text = null;
            try
            {
                text = Clipboard.GetText();
            }
            catch (Exception ex)
            {
                Log.Error(WelreLio.Sys.Logging.LogFormat.Format(Decode(string.Empty, string.Empty) + $"{ex}"));
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                // Text that starts with the BelleRen prefix is treated as a link: the escaped
                // thought name and the original text are joined into Markdown link form.
                if (text.StartsWith(BelleRen.Prefix))
                {
                    var status = BelleRen.Parse(text,
                                                   out var brainId, out var thtId);
                    if (status == LinkType.HttpThought)
                    {
                        // A link into the active brain is resolved directly against that brain; if
                        // the lookup fails, the last-segment fallback below is used.
                        if (BrainCommand.ActiveBrain?.BrainId == brainId)
                        {
                            var bt = BrainCommand.ActiveBrain.GetThought(thtId);
                            if (bt.IsSuccess())
                            {
                                var thtName = bt.Thought.Name;
                                panel.Notes.Editor.InsertText(Decode(
                                       "\u001C",
                                       "åþýd~ô")
                                   + TextUtils.Markdown.Escape(thtName, true)
                                   + Decode(
                                       ")S",
                                       "\u0004id¢À99")
                                   + text + Decode("\n ", "FuÌ\u009A\u008C)"), out _, false);
                                return true;
                            }
                        }
                        else
                        {
                            // The local server is searched first, then each connected remote
                            // server; the first brain with the linked id whose repository returns
                            // the thought supplies the label.
                            var brainIds = new List<Guid>
                                           {
                                               App.LocalServerId
                                           };
                            brainIds.AddRange(
                                App.ServerManager.Servers
                                                    .Where(server => server.Id != App.LocalServerId && server.IsConnected)
                                                    .Select(server => server.Id));
                            foreach (var bid in brainIds)
                            {
                                var entry = App.ServerManager.GetBrains(bid, true, true, false)
                                                             .SingleOrDefault(brain => brain.BrainId == brainId);
                                if (entry != null)
                                {
                                    var info = entry.Repository.GetThought(brainId, thtId);
                                    if (info.IsSuccess())
                                    {
                                        var thtName = info.Thought.Name;
                                        panel.Notes.Editor.InsertText(Decode(
                                                   "Í",
                                                   "k\u0006t°\u0097\t%") + TextUtils.Markdown.Escape(thtName, true)
                                               + Decode(
                                                   "~\u0002",
                                                   "") + text
                                               + Decode(
                                                   "ª\u0080",
                                                   "7,ÙFKï¥\u0011±Z>_\u000B"), out _, false);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    else if (status == LinkType.WebThought)
                    {
                        // A web-thought link is looked up only in the active brain, by thought id.
                        var info = BrainCommand.ActiveBrain.GetThought(thtId);
                        if (info.IsSuccess())
                        {
                            var thtName = info.Thought.Name;
                            panel.Notes.Editor.InsertText(
                                Decode("Æ", "l\u008F²îGÉX") +
                                TextUtils.Markdown.Escape(thtName, true) +
                                Decode("=O", "\\ùÌ=÷Èé\u008Et\u0005") + text +
                                Decode("qU", "ð\u0098r\\\u0019mC"), out _, false);
                            return true;
                        }
                    }

                    // The fallback for failed lookups and other link types uses the last path
                    // segment as the label; for example, "x/y/z" gives "z", and a trailing slash
                    // gives an empty label. Split always returns at least one element, so this
                    // branch always inserts text and returns true.
                    var parts = text.Split('/');
                    if (parts.Length > 0)
                    {
                        var match = parts[parts.Length - 1];
                        var quoted = Decode("Ó", "") + TextUtils.Markdown.Escape(match, true) +
                                     Decode("\u0091û", "O-((\u0084x\r;û\u0080:") + text + Decode("\u001C6", "p\u001FÉÛ(¶C\u0018");
                        panel.Notes.Editor.InsertText(quoted, out _, false);
                        return true;
                    }
                }
                else if(panel.Notes.PasteFromClipboard())
                {
                    return true;
                }
            }
            else if (panel.Notes.PasteFromClipboard())
            {
                return true;
            }
        }

        return false;
    }


    /// <inheritdoc />
    protected override void Execute(CommandContext context)
    {
        // The order is plex thoughts, then plex images, then notes, then the default paste; every
        // branch returns, so only one of them runs per call.
        if (CanPasteIntoPlex)
        {
            if (CanPasteThoughts())
            {
                PasteThoughts(BrainCommand.ActiveThought);
                return;
            }
            else if (CanPasteImages())
            {
                // Each clipboard item is added to the active thought, and Complete is called once,
                // after all of them.
                foreach (var content in App.ClipboardService.GetContents().Items)
                {
                    App.ImagePaster.AddImage(BrainCommand.ActiveThought, content);
                }
                App.ImagePaster.Complete();
                return;
            }
        }

        // Because of short-circuiting, PasteIntoNotes runs only while notes have focus; if it
        // returns false, the default paste runs.
        if (CanPasteIntoNotes && PasteIntoNotes())
        {
            return;
        }

        App.ClipboardService.PasteDefault();
    }

    /// <summary>
    /// Implements paste with format for Xwt clipboard.
    /// </summary>
    public static string GetPasteThoughtsText()
    {
        // Returns an empty string, with a logged warning, when the data is missing, when
        // deserialization fails, or when there are zero thoughts.
        var bytes = (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
        if (bytes == null)
        {
            Log.Warning(WelreLio.Sys.Logging.LogFormat.Format(Decode(
                                          "ÛþòÑÌÚÍ\u0083«§¥¾\u008C\u008B\u0083\u009CBr`qpF\nRWQ2,=5\u0011I@W\níãæýÉÜÜ\u0098",
                                          "")));
            return "";
        }

        var pasteInfo = PasteInfo.Deserialize(bytes);
        if (pasteInfo == null)
        {
            Log.Warning(WelreLio.Sys.Logging.LogFormat.Format(Decode(
                                          "o*&%06\u0011/\u001F\u0013ñêà÷ïÀéÇ×¤««õ¿\u008C\u0084\u0085\u0099ii}5,\u0003^YWJ!% (L",
                                          "<§Ù}\u0017:äË\tàÚ")));
            return "";
        }

        var count = pasteInfo.Thoughts.Count();
        if (count == 1)
        {
            // A single thought gets the localized text followed by its name.
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("",
                                                               "ßX¤ïæÙríP"), 0, false)
                   + Decode("Ç", "") + pasteInfo.Thoughts.First().Name;
        }
        else if (count > 1)
        {
            // Two or more thoughts get the localized text filled in with the count.
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÉþõòÇÃÐ\u0095\u0087\u00AD¹£ðµ\u008D\u0080\u008Eg]xxkBDGe\u0011$:$<\u0008","ÀvVüç\u0012\u0098P}"), count.ToString());
        }

        Log.Warning(WelreLio.Sys.Logging.LogFormat.Format(Decode(string.Empty,
                                      string.Empty)));
        return "";
    }

    /// <summary>
    /// Implements paste for Xwt clipboard.
    /// </summary>
    public static string GetPasteImagesText()
    {
        // Exactly one item gets the singular text; every other count, including zero, gets the
        // text formatted with that count.
        var count = App.ClipboardService.GetContents().Items.Count;
        if (count == 1)
        {
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(string.Empty,
                                                               string.Empty), 0, false);
        }

        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ó\u00A0¢¦ô±\u0089\u009C\u0082\u0098Hy\u007FnHXCS|0?3:\u0008\n\u000B\u001B\u0008ð", string.Empty), count.ToString());
    }

    /// <summary>
    /// Returns the first thought on the clipboard and where it was copied from.
    /// </summary>
    /// <param name="pastedFrom">Where the thoughts on the clipboard were copied from.</param>
    /// <returns></returns>
    public static ThoughtData? GetFirstPastedThought(out string? pastedFrom)
    {
        // pastedFrom is set before any early return, so every failure path leaves it null.
        pastedFrom = null;
        var bytes = (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
        if (bytes == null)
        {
            Log.Warning(WelreLio.Sys.Logging.LogFormat.Format(Decode("", "*\u0001m8xíìv")));
            return null;
        }

        var pasteInfo = PasteInfo.Deserialize(bytes);
        if (pasteInfo == null)
        {
            Log.Warning(WelreLio.Sys.Logging.LogFormat.Format(Decode("ÏÊÆÅÐÖ±\u008F¿³\u0091\u008A\u0080\u0097\u008FaNftEDJ\u0016^+%&8\t\t\u001DUL£þù÷êÁÅÀÈì", "")));
            return null;
        }

        // PastedFrom is copied only here, together with the first thought, when at least one
        // thought exists.
        if (pasteInfo.Thoughts.Count() >= 1)
        {
            pastedFrom = pasteInfo.PastedFrom;

            return pasteInfo.Thoughts.First();
        }
        else
        {
            Log.Warning(WelreLio.Sys.Logging.LogFormat.Format(Decode("ªnba|J]s[W5.<;\u0013\u000C-\u0003\u0013àç÷¹ÃÈÀÁÝª¤¢øïÆ\u0099\u009C\u0094vmyll\u0008", "gäNd")));
            return null;
        }
    }

    /// <summary>
    /// Implements paste with format for Xwt clipboard on <paramref name="source" />.
    /// </summary>
    public static void PasteThoughts(IAttachmentSource source)
    {
        // When the clipboard holds no thought data, this overload returns silently without showing
        // a dialog.
        var bytes = (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
        if (bytes == null)
        {
            return;
        }

        PasteThoughts(source, bytes);
    }

    /// <summary>
    /// Implements paste with format for Xwt clipboard on <paramref name="source" />.
    /// </summary>
    public static void PasteThoughts(IAttachmentSource source,
                                     byte[] data, bool brainContext = false)
    {
        // When attachments are not available, the user sees an error dialog and nothing is pasted.
        if (!App.CanUseAttachments)
        {
            App.Dialogs.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("",
                                                                              "ô:*r¼ÑËe\u001DÜ"),
                                                                       0, false),
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("¸thq^F@D^Q+b\u00105\u0011\u0011.\u0018\u0019ÔêáíÅóÆÚÉ¤¢¥«\u0096\u0088½\u0086\u0094", "\u0019VV9X#\u001C6"),
                                                     0, false));
            return;
        }

        // A payload that cannot be deserialized ends the paste silently.
        var pasteInfo = PasteInfo.Deserialize(data);
        if (pasteInfo == null)
        {
            return;
        }

        // Thoughts must come from the local server or from a server that is currently connected;
        // otherwise the paste ends without any message.
        if (pasteInfo.Origin.ServerId != ServerInfo.LocalId &&
            !App.ServerManager.Servers.Any(
                                          server
                                              => server.Id ==
                                                 pasteInfo.Origin.ServerId && server.IsConnected))
        {
            return;
        }

        // The active brain is cast to Brain, so any other implementation fails here with an
        // InvalidCastException. The attachment goes onto source.Id.
        var res = ((Brain)BrainCommand.ActiveBrain).PasteAttachment(source.Id, pasteInfo, false, brainContext);

        if (res.IsFailure())
        {
            // Only the first error of the failed result is shown to the user.
            App.Dialogs.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                          Decode("GtklGJQ\u0015\u0007-9#p5\r\0\u000EäÜçùèÃÃÆ", "ÝÊÀ\u00A00×"), 0, false), res.Errors[0]);
            return;
        }

        // The modal dialog blocks until it closes. If the user leaves SelectedItem null, nothing
        // is attached; otherwise the chosen item is attached under the payload's BrainId.
        if (res.Item.RequiresChoice)
        {
            var frm = new AttachmentPasteDialog(res.Item);
            frm.ShowModal(BrainCommand.MainWindow);

            if (frm.SelectedItem != null)
            {
                var attachRes = ((Brain)BrainCommand.ActiveBrain).AttachItem(
                                 pasteInfo.BrainId, frm.SelectedItem, false);

                if (attachRes.IsFailure())
                {
                    // As with the first failure, only the first error is shown to the user.
                    App.Dialogs.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                  Decode("\u000F,#$?\u0002\t]?åáû¸ÍÅØÆÜ\u0094¯¡\u00A0»\u008B\u009E","Ó\u009D¿\u0011xµîù"),0,false), attachRes.Errors[0]);
                    return;
                }
            }
        }
    }

    /// <inheritdoc />
    public override bool IsToggle => false;
}
