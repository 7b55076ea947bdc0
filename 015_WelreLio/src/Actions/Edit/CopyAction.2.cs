/*
 * Supplies the menu label and tooltip for the copy command, choosing among localized strings by
 * what currently has focus. GetTooltip and GetLabel run the same checks in the same order: first a
 * plex thought selection requested from the main menu or with no source, then a notes editor
 * range, then notes text, and otherwise the base text. Both only read state and return a string.
 */
using System;
using System.Linq;
using WelreLio.Core;
using WelreLio.Data;

namespace WelreLio.Actions.Edit
{
	public partial class CopyAction
	{
        /// <summary>
        /// Returns the base tooltip when no brain is open, and also when thoughts are selected but
        /// the source is neither None nor MainMenu and the notes lack focus, since that case passes
        /// every branch.
        /// </summary>
        public override string GetTooltip(IActionContext context)
        {
            if (IsBrainOpen)
            {
                if (HasThoughtSelection && !ActiveView.IsTextEntryFocused && DetachedEditorWindow.Current is null && FocusState.PlexFocused)
                {
                    if (context.Source == ActionSource.None || context.Source == ActionSource.MainMenu)
                    {
                        // The selected thought count drives Pluralize, so the wording follows how
                        // many thoughts would be copied.
                        return Localizer.Translate(Pluralize(((LocalBrain)AppState.CurrentBrain).ThoughtSelection.SelectedThoughtIds.Count(), Decode("", "\u0085¦\u000BM\u008Bß#")), 1, false);
                    }
                }
                Ixlerio.Text.AttributedText b;
                // Checked before the SelectedText test, so a retrievable attributed range with an
                // empty notes view selection takes precedence over the text-selection tooltip.
                if (!ActiveView.IsTextEntryFocused && FocusState.NotesFocused && ActiveView.NotesEditor.TryGetText(ActiveView.NotesEditor.SelectedRange, out b) && !ActiveView.NotesView.Selection.HasContent)
                {
                    return Localizer.Translate(Decode("#+A,.&g¡åú«¸÷ºª¯\u008Aé\u0091\u008Fë\u0099ÐÙ", "\u0097Åüûu"), 1, false);
                }
                if (FocusState.NotesFocused && !ActiveView.IsTextEntryFocused)
                {
                    if (string.IsNullOrEmpty(ActiveView.NotesEditor.SelectedText) == false)
                    {
                        return Localizer.Translate(Decode("`®\u009Cø\u008Cø£ºÝ\u008Fê\u009Bíæ\u0096ñÌòÍòæ", ""), 1, false);
                    }
                    return Localizer.Translate(Decode("½i`yzLM\u001ErZ,8}\u0019\u000E\u0018\u00160\u000FëæÜöÔÂ", ""), 1, false);
                }
            }
            return base.GetTooltip(context);
        }
        public override string GetLabel(IActionContext context)
		{
            if (IsBrainOpen)
            {
                if (HasThoughtSelection && !ActiveView.IsTextEntryFocused && DetachedEditorWindow.Current is null && FocusState.PlexFocused)
                {
                    if (context.Source == ActionSource.None || context.Source == ActionSource.MainMenu)
                    {
                        // Zero names the active thought, one names the single selected thought,
                        // and larger counts pass the number to Translate, e.g. 4 selected thoughts
                        // give the plural form with "4" inserted.
                        int childCount = Selection.SelectedThoughtIds.Count;
                        if (childCount == 0)
                        {
                            return Localizer.Translate(Pluralize(0, Decode("ü©\u00A0¹º\u008C\u008DÞ²\u009Aoy:XMYIcV*942\u0015", "D*O\u0002\u0007l\u00A0|´")), 0, false) + Decode("¬±", "\u008Fv9M«+ýB\t") + Selection.ActiveThought.Name + Decode("\u0087", "ð¨\u0097tÊ¾ßU@ë\u0002]W~×Ð³Æ");
                        }
                        else if (childCount == 1)
                        {
                            // Single() succeeds because childCount is 1 here; the name comes from
                            // the thought looked up in the brain by that id.
                            string txt = ((LocalBrain)Brain).GetThought(Selection.SelectedThoughtIds.Single()).Thought.Name;
                            return Localizer.Translate(Pluralize(1, Decode("ÞÐÏÍÓÅÞÝÖÎÛÓËªéìËÞÛæÔãüÏÉÔ¿óéßÖþ\u0089áß¤òçÝúèÒ£\u0083üÆ", "ÙvÂÜ,?z\\²ý!")), 0, false) + Decode("yB", "HGk^}Â¯") + txt + Decode("¿", "ó«!Ü3wCd@0Q");
                        }
                        return Localizer.Translate(Pluralize(childCount, Decode("RwrKLZ_l\u000C4>*K/\u001C\nøÜçùèÃÃÆ", "_\u0002ÐÞï¡¢þ")), new[] { childCount.ToString() });
                    }
                }
                Ixlerio.Text.AttributedText b;
                if ((!ActiveView.IsTextEntryFocused && FocusState.NotesFocused) && ActiveView.NotesEditor.TryGetText(ActiveView.NotesEditor.SelectedRange, out b) && !ActiveView.NotesView.Selection.HasContent)
                {
                    return Localizer.Translate(Decode("dAXQ\"$5v\u001A\u0002\u0004\0UÁæàîÒÌÂØû¥¬½³®\u0097", "ÈÙ\u007F\u0005{d\u00A0bÇË¾¸¦\u0093"), 0, false);
                }
                // Same notes fallbacks as the tooltip, in the same order, but passing 0 instead of
                // 1 to Translate.
                if (FocusState.NotesFocused && !ActiveView.IsTextEntryFocused)
                {
                    if (string.IsNullOrEmpty(ActiveView.NotesEditor.SelectedText) == false)
                    {
                        return Localizer.Translate(Decode("ÿëýÜò÷Ü¶ßÐÑÜ", "æb0D4Ìç\u008D³¡"), 0, false);
                    }
                    return Localizer.Translate(Decode("¾ja~{OL\u0001sY-?|\u001A\u000F\u0017\u00173\u000Eìçß÷ëÃ", ""), 0, false);
                }
            }
            return base.GetLabel(context);
		}
    }
}
