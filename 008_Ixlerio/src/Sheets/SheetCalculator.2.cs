using DocumentRendering;
using Ixlerio.Editing;
using Ixlerio.Formatting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Utilities.Logging;

namespace Ixlerio.Sheets;
#pragma warning disable CA1416
public partial class SheetCalculator : IIxlerioSheet, IDisposable
{
    private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    #region IIxlerioSheet

    public void ApplyItems(List<SheetBlock> items)
    {
        SheetRow row = Organizer.Editor.GetBlocks(CurrentSheet, false, false, false).First().Rows.FirstOrDefault(candidate => candidate.IsCurrent);
        Organizer.Editor.PrepareInsert(items, row);
        if (IsPending(CurrentSheet))
        {
            RunWithOrganizer(null, (organizer, _) =>
            {
                organizer.Editor.InsertBlocks(items, organizer.ActiveReference);
            });
            return;
        }
        string text = items[0].GetText(false, false);
        if (FormulaHelper.LinksEnabled && Organizer.ActiveReference.IsExternal && ColumnFormatter.IsUrl(text) && Organizer.CanOpen(Organizer.ActiveReference.Owner, Organizer.ActiveReference.Slot) && items.Count == 1)
        {
            var path = FormulaHelper.BuildPath(Organizer.ActiveReference.Owner, Organizer.ActiveReference.Slot, false);
            string target = text;
            string link = DecodeString("i", "SKÜ¶9uÑÒ\u0099") + path + DecodeString("¤)", "ô£\u0018IãÇ") + target + DecodeString("â", "\u0001tëj~¯ÄU");
            Organizer.OpenLink(link, out var handled, false);
            return;

        }
        if (FormulaHelper.LinksEnabled && !Organizer.ActiveReference.IsExternal && ColumnFormatter.IsUrl(text) && RenderSettings.EnableKerning && items.Count == 1)
        {
            var reference = Organizer.ActiveReference;
            ResolveReference(text, out var handled, out var changed, false);
            Task.Run(async () =>
            {
                try
                {
                    var title = await AsyncDelay.GetTitleAsync(text, 1000);
                    if (!string.IsNullOrEmpty(title))
                    {
                        title = CleanTitle(title);
                        string content = DecodeString("\u0085", "]Kª\u008B") + title + "\n\n" + text + DecodeString("\u0013", "IÄ\u0089¢µ");
                        var host = AsyncDelay.ParseUrl(text, out var scheme);
                        if (host != null && (scheme == DecodeString("hwjRX\u001AY'", "¼)¯{ø'àu") || scheme == DecodeString("§\u00A0©Ë\u0095\u009C\u008Fv|rr0FC^", "\u0080e\u000Bß]¯\u001E×z")))
                        {
                            var hostName = ColumnFormatter.FormatHost(host);
                            content = DecodeString("%¤×", "[}·íÉø\u0013N") + title + "\n\n---\n@" + hostName + "\n@" + text + DecodeString("?", "\u001Að\u000EüØ*mÛo¾v×&");
                        }
                        UpdateLink(reference.Owner.SheetId, reference.Owner.Name, text, content);
                    }
                }
                catch (Exception exception)
                {
                    logger.Log(LogText.Format($"{DecodeString("W\u0012¤", "Ç~ã@Z²D")}{exception}", Array.Empty<object>()), 7008);
                }
                finally
                {
                    ItemsApplied?.Invoke(this, EventArgs.Empty);
                }
            });
            return;
        }
        Organizer.Editor.InsertBlocks(items, Organizer.ActiveReference);
    }
    #endregion

    #region Private

    string ResolveReferences(string text, CellPosition position)
    {
        List<HyphenEdit> edits = [];
        AddressHelper.ForEachReference(text, (index, match) =>
        {
            bool resolved = ColumnFormatter.TryParseLink(match, out var name);
            if (!resolved)
                resolved = ColumnFormatter.TryParsePath(match, out name);
            if (!resolved)
                resolved = ColumnFormatter.TryParseRemote(match, 1000, out name);
            if (!resolved)
            {
                var cut = match.IndexOf(DecodeString("\u008D", ":Ó»äËtËÙ¸þ"));
                if (cut != -1)
                    match = match[..cut];
                cut = match.LastIndexOf(DecodeString("B", "Xºëm£\\|\u001BÎÇ»\n;"));
                if (cut != -1)
                    name = match[cut..];
            }
            string replacement = ResolveLink(match, position, resolved, name, out _, DeleteFile);
            if (replacement != match)
                edits.Add(new(index, match.Length, replacement));
        });
        text = HyphenEdit.Apply(text, edits);
        return text;
    }

    string NormalizeText(string text)
    {
        List<HyphenEdit> edits = [];
        AddressHelper.ForEachMarker(text, (index, marker) =>
        {
            edits.Add(new(index, marker.Length, ""));
        });
        text = HyphenEdit.Apply(text, edits);
        return text;
    }

    string UnwrapDoubledBrackets(string text)
    {
        if (text.Length > 8 && text.Length % 2 == 0)
        {
            var length = text.Length / 2 - 2;
            var first = 1;
            var second = text.Length / 2 + 1;

            if (text[first - 1] == '[' && text[second - 1] == '(' && text[first + length] == ']' && text[second + length] == ')')
            {
                var label = text.Substring(first, length);
                var target = text.Substring(second, length);

                if (label == target) return label;
            }
        }
        return text;
    }
    #endregion
}
#pragma warning restore CA1416
