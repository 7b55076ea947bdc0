/*
 * Drives the filter editor's date-range, thought-type and link-type buttons and its reset. Each
 * button opens a popup frame anchored at its own screen bounds, and a second click while that
 * frame is still open is ignored. The frame's selection events update the editor's filter fields,
 * redraw the button label, set a shared change flag and call ApplyFilter. The label builders look
 * up stored ids through the BrainStore and fit the joined names to the button's width. Reset
 * empties the filter state shown here and runs ApplyFilter once more.
 */
using System;
using Xwt;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Data;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.Collections;

namespace WelreLio.Desktop
{
    public partial class KFilterEditor : VBox {

        #region Private Methods

        /// <summary>
        /// Opens the date-range popup for the button __xx__xx_xxxxx_x__xx_x__. A frame from an
        /// earlier click that is still open makes this click a no-op. A missing or closed frame is
        /// replaced by a new one built from the current start, end and range kind.
        /// </summary>
        private void OnDateRangeClicked (object sender, EventArgs e){
            if (__x_____x___xxxx_x_xx_x != null) {
                if (__x_____x___xxxx_x_xx_x.IsOpen) { return;}
            }
            __x_____x___xxxx_x_xx_x = new DateRangeFrame (this, __xx__xx_xxxxx_x__xx_x__, ___x_x___x_x_x_xx___x_xx, _xx_xx_xx____xx__x_x__, __x______xx_x_x__x_x_x__);
            __x_____x___xxxx_x_xx_x.TimeSelected += (DateRangeFrame.SelectTime)delegate(DateTime from, DateTime to, TimeRangeKind rangeKind) {
                this.___x_x___x_x_x_xx___x_xx = from.Date;
                // The start is always truncated to its midnight. The end is rounded up to the next
                // midnight unless it already is one: 3 May 14:30 becomes 4 May 00:00, while 3 May
                // 00:00 is kept.
                this._xx_xx_xx____xx__x_x__ = (to.Date == to) ? to : (to + TimeSpan.FromDays(1)).Date;
                this.__x______xx_x_x__x_x_x__ = rangeKind;
                UpdateDateRangeLabel ();
                // This change flag is set true by each popup handler in this file and is cleared
                // only by reset.
                this.__x____xx_xx_x__xxxx_x_ = true;
                ApplyFilter(null, null);
            };
            // The popup is placed from the date button's screen bounds and shown on that button's
            // window's screen.
            Rectangle bounds = WidgetHelper.GetScreenBounds (__xx__xx_xxxxx_x__xx_x__);
            __x_____x___xxxx_x_xx_x.Popup (bounds, __xx__xx_xxxxx_x__xx_x__.ParentWindow.Screen);
        }

        private void UpdateDateRangeLabel() {
            // Both dates at DateTime.MinValue is the unset state that reset writes, and it gets
            // the default label. Otherwise the label is a prefix chosen by range kind, followed by
            // both dates in short form. A kind of None matches no case and adds no prefix.
            if (___x_x___x_x_x_xx___x_xx.Equals (DateTime.MinValue) && _xx_xx_xx____xx__x_x__.Equals (DateTime.MinValue))
                {__xx__xx_xxxxx_x__xx_x__.Label = Localization.Translate(DecryptString("", ""), 0, false); return;}
            String text = "";
            switch (__x______xx_x_x__x_x_x__) {
                case TimeRangeKind.DateAndTime:  // Both
                    text += Localization.Translate(DecryptString("", "7já\u000CE$\u0005T\u0094\u00A05ö\u0012È"), 0, false);
                    text += DecryptString("§\u0084", " ");
                    break;
                case TimeRangeKind.TimeOnly:  // Time Only 
                    text += Localization.Translate(DecryptString("½\u0093\u008Dj~g4bZJWI!/", ""), 0, false);
                    text += DecryptString("8)", "ðYlK2ú\u0007");
                    break;
                case TimeRangeKind.DateOnly:  // Date Only
                    text += Localization.Translate(DecryptString("¦\u009Esecl1c[QU6", "¦\u0008ê[\"ë¬\u0014"), 0, false);
                    text += DecryptString("\u008F\u009C", "ù2ED");
                    break;
            }  // switch
            __xx__xx_xxxxx_x__xx_x__.Label = text + ___x_x___x_x_x_xx___x_xx.ToShortDateString() + DecryptString("HBV", "P\u0017À@v×/") + _xx_xx_xx____xx__x_x__.ToShortDateString();
        }

        /// <summary>
        /// Uses the same open-once pattern as the date popup, for the thought-type id list
        /// ___xxx__x__xx__x_xxx_x.
        /// </summary>
        private void OnThoughtTypesClicked(object sender, EventArgs e) {
            if (___x__x_x_x_x_xx_x__xx_x != null) {
                if (___x__x_x_x_x_xx_x__xx_x.IsOpen) { return;}
            }
            ___x__x_x_x_x_xx_x__xx_x = new ThoughtTypeFrame (this, ___xxx__x__xx__x_xxx_x);
            // When the frame appears, the list is rebuilt to keep only the all-types sentinel and
            // the ids that FindThought still resolves. The label is then redrawn from the pruned
            // list.
            ___x__x_x_x_x_xx_x__xx_x.Shown += (shownSender, shownArgs) => {
// give the picker a list of ids for all the actual thoughts,
// don't need to filter out all the link ids cause picker won't have any of those and it'll just let them go by.
                ___xxx__x__xx__x_xxx_x = ___xxx__x__xx__x_xxx_x.Where (id => 
                    id == FilterIds.AllThoughtTypesId 
                    || ((BrainStore)_________xx_x_xxx_xx_x_x).FindThought (id).Thought != null
                ).ToList();
                UpdateThoughtTypesLabel ();
            };
            // Selecting adds the id and deselecting removes one occurrence of it; List.Add does
            // not check for duplicates. When a tree node comes with the event, its direct
            // children's ids are taken out, so a chosen parent replaces any of its children
            // already listed. Grandchildren are not visited.
            ___x__x_x_x_x_xx_x__xx_x.ThoughtTypeSelected += delegate(Guid typeId, TreeNode<Thought> node, bool selected) {
                if (selected) {___xxx__x__xx__x_xxx_x.Add (typeId);
                } else {___xxx__x__xx__x_xxx_x.Remove(typeId);}
                if (node != null) { 
                    foreach (TreeNode<Thought> child in node.Children) {
                        if (___xxx__x__xx__x_xxx_x.Contains (((Entity)child.Value).Id)) {
                            ___xxx__x__xx__x_xxx_x.Remove (((Entity)child.Value).Id);
                        }
                    }
                }
                UpdateThoughtTypesLabel ();
                    this.__x____xx_xx_x__xxxx_x_ = true;
                    ApplyFilter(null, null);
            };
            // Toggles a link type: an id already present is removed, an absent one is added.
            // node.Value is read without a null check, so this event needs a non-null node.
            ___x__x_x_x_x_xx_x__xx_x.LinkTypeSelected += delegate(TreeNode<Link> node, bool selected) {
                Guid linkTypeId = ((Entity)node.Value).Id;
                if (___xxx__x__xx__x_xxx_x.Contains (linkTypeId)) {___xxx__x__xx__x_xxx_x.Remove (linkTypeId);
                } else {___xxx__x__xx__x_xxx_x.Add (linkTypeId);}
                UpdateThoughtTypesLabel ();
                this.__x____xx_xx_x__xxxx_x_ = true;
                ApplyFilter(null, null);
            };
            // Anchored to ___x__x__xxx__x_xx___x_x, the button whose label UpdateThoughtTypesLabel
            // writes.
            Rectangle bounds = WidgetHelper.GetScreenBounds (___x__x__xxx__x_xx___x_x);
            ___x__x_x_x_x_xx_x__xx_x.Popup (bounds, ___x__x__xxx__x_xx___x_x.ParentWindow.Screen);
        }

        /// <summary>
        /// An empty list gives the default label. Each id is looked up first as a thought and then
        /// as a link. An id found as neither is shown under a translated placeholder name.
        /// </summary>
        private void UpdateThoughtTypesLabel() { 
            if (___xxx__x__xx__x_xxx_x.Count == 0) {___x__x__xxx__x_xx___x_x.Label = Localization.Translate(DecryptString("", "\u0017¼öàÔÚöäÙ}\u000F]Í"), 0, false);return;}

            IAttachmentSource source;
            String text = "";
            // Names are joined while the text's character count stays below the button's
            // Size.Width minus 3. Once that is reached, a closing marker is appended and the loop
            // stops, so the remaining ids are not named.
            foreach (Guid id in ___xxx__x__xx__x_xxx_x) {
                source = ((BrainStore)_________xx_x_xxx_xx_x_x).FindThought (id).Thought;  // try getting a thought, if doesn't exist, it's a link
                    if (source == null) { source = ((BrainStore)_________xx_x_xxx_xx_x_x).FindLink (id, true).Link; }
                String name = source == null ?  Localization.Translate(DecryptString("\u0080¢³µ\u008F\u0080À¡\u0094k~uqTw\\ZL&8%1:\u0015C!\u0015öðàòú", "\tÃ\u0085rÉ\\F"), 0, false) : source.Name;
                if (string.IsNullOrEmpty(text)) { text += name; }
                else if (text.Length < ___x__x__xxx__x_xx___x_x.Size.Width - 3) { text = text + DecryptString("ñÄ", "9\u0004ÂÝ+I4½Dg") + name; }
                else { text += DecryptString("ÁØÓ", "AD¬½¡\u0098³S"); break; }
            }
            // A text still longer than Size.Width characters is cut to Size.Width - 3 characters
            // and given a suffix. For example, a width of 40 and a 52-character text keeps 37
            // characters.
            if (text.Length <= ___x__x__xxx__x_xx___x_x.Size.Width) {
                ___x__x__xxx__x_xx___x_x.Label = text;
                return;
            }
            text = text.Remove ((int)___x__x__xxx__x_xx___x_x.Size.Width - 3);
            ___x__x__xxx__x_xx___x_x.Label = text + DecryptString("\u0012md", "\u0091°5Ä/Ø-a_3");
        }

        private void OnLinkTypesClicked(object sender, EventArgs e) {
// if not a frame, make a new one, if it is a frame, give it the update list across. if it's null, leave it up to frame to  fill it up. would just call it shown
            if (_xx_xx___xxxx_xxx_x___x != null) { 
                if (_xx_xx___xxxx_xxx_x___x.IsOpen) { return;} // bail and keep it same, it's a agian click from button, ignore it.
            }
            // The frame gets two id lists: the include list ___xxxxx_x__x_xx__xx_xx and the
            // exclude list ___xxxxxxxxx__xxxx__x_x. On Shown, each list is pruned to the
            // AllLinkTypesId sentinel plus ids that FindThought resolves, and then the label is
            // redrawn.
            _xx_xx___xxxx_xxx_x___x = new LinkTypeFrame (this, ___xxxxx_x__x_xx__xx_xx, ___xxxxxxxxx__xxxx__x_x);
            _xx_xx___xxxx_xxx_x___x.Shown += (shownSender, shownArgs) => {
// give the picker a list of ids for all the actual thoughts,
// don't need to filter out all the link ids cause picker won't have any of those and it'll just let them go by.
                ___xxxxx_x__x_xx__xx_xx = ___xxxxx_x__x_xx__xx_xx.Where (id => 
                    id == FilterIds.AllLinkTypesId
                    || ((BrainStore)_________xx_x_xxx_xx_x_x).FindThought (id).Thought != null
                ).ToList();
                ___xxxxxxxxx__xxxx__x_x = ___xxxxxxxxx__xxxx__x_x.Where (id => 
                    id == FilterIds.AllLinkTypesId
                    || ((BrainStore)_________xx_x_xxx_xx_x_x).FindThought (id).Thought != null
                ).ToList();
                UpdateLinkTypesLabel ();
            };
            _xx_xx___xxxx_xxx_x___x.TagSelected += delegate(TagSetting setting, List<TagSetting> settings, bool clicked) { // the third thing is if you did a click or not, adjust if you wanna refresh the treee or not
                Guid id = setting.Thought != null ? ((Entity)setting.Thought).Id :  FilterIds.AllLinkTypesId; // if thought is null then it's the global filter all.
                // IncludeNew and ExcludeNew move the id from one list to the other, and All takes
                // it out of both. List.Remove drops only one occurrence, so an id added twice
                // keeps a copy.
                switch (setting.State) {
                    case TagSetting.FilterState.IncludeNew: // new included
                        ___xxxxx_x__x_xx__xx_xx.Add (id); // add it to the include-new list
                        ___xxxxxxxxx__xxxx__x_x.Remove (id); // remove it from the exclude-new list
                        break;
                    case TagSetting.FilterState.ExcludeNew: // new excluded
                        ___xxxxx_x__x_xx__xx_xx.Remove (id); // remove it from the include-new list
                        ___xxxxxxxxx__xxxx__x_x.Add (id); // add it to the exclude-new list
                        break;
                    case TagSetting.FilterState.All: // all
                        ___xxxxx_x__x_xx__xx_xx.Remove (id);
                        ___xxxxxxxxx__xxxx__x_x.Remove (id);
                        break;
                }
                // Every other setting for the same thought is given the new state, so entries that
                // show one thought in several places agree. Settings without a thought are
                // skipped, so the sentinel id is never matched here.
                foreach (TagSetting other in settings) {
                    if (other.Thought != null) { // our setting is a thought
                        if (((Entity)other.Thought).Id == id) {
                            other.SetState (setting.State);
                        }
                    }
                }
                UpdateLinkTypesLabel ();
                // The flag is set on every change, but the filter runs again only when the change
                // came from a click.
                this.__x____xx_xx_x__xxxx_x_ = true;
                if (clicked) {ApplyFilter(null, null);}
            };
            // The link popup is anchored to _x_x_xxxxxx_x__x_x__xx_x, the button that
            // UpdateLinkTypesLabel writes.
            Rectangle bounds = WidgetHelper.GetScreenBounds (_x_x_xxxxxx_x__x_x__xx_x); 
            _xx_xx___xxxx_xxx_x___x.Popup (bounds, _x_x_xxxxxx_x__x_x__xx_x.ParentWindow.Screen);
        }

        /// <summary>
        /// Empty include and exclude lists give the default label. Included names come first, then
        /// excluded ones, each marked with a prefix. After every append, WidthRequest is reset to
        /// -1 so the button reports its natural width. Building stops as soon as the preferred
        /// width passes _x_x___xxx_x_x_x_xxx__xx.
        /// </summary>
        private void UpdateLinkTypesLabel() {
            if (___xxxxx_x__x_xx__xx_xx.Count == 0 && ___xxxxxxxxx__xxxx__x_x.Count == 0) { _x_x_xxxxxx_x__x_x__xx_x.Label = Localization.Translate(DecryptString("ýÓÍ«¹¦÷¡\u008B\u0082", "\u0010wRÕØ°Jµ"), 0, false); return;}  // any link, is the default, just like thought
            Thought thought;
            String text = "";
            bool tooWide = false;
            foreach (Guid id in ___xxxxx_x__x_xx__xx_xx) {
                thought = ((BrainStore)_________xx_x_xxx_xx_x_x).FindThought (id).Thought;
                String name = thought == null ?  Localization.Translate(DecryptString("¡\u009Frfbc0pBG[&/*2", ""), 0, false) : thought.Name;
                if (string.IsNullOrEmpty(text)) { text += name; } else {text = text + DecryptString("º½", "4´æÆº") + name;}
                _x_x_xxxxxx_x__x_x__xx_x.WidthRequest = -1;
                _x_x_xxxxxx_x__x_x__xx_x.Label = text;
                if (_x_x_xxxxxx_x__x_x__xx_x.Surface.GetPreferredSize().Width > _x_x___xxx_x_x_x_xxx__xx) { tooWide = true; 
                    break;
                }
            }
            // Excluded names are added only if the included names alone still fit.
            if (!tooWide) {
                foreach (Guid id in ___xxxxxxxxx__xxxx__x_x) {
                    thought = ((BrainStore)_________xx_x_xxx_xx_x_x).FindThought (id).Thought;
                    String name = thought == null ?  Localization.Translate(DecryptString("¡\u009Frfbc0pBG[&/*2", ""), 0, false) : thought.Name;
                    if (string.IsNullOrEmpty(text)) { text += DecryptString("Ð", "E\u0006áÐ+¾\u0019·\u0010Oýàë"); text += name;} else {text = text + DecryptString("îé", "/:ü\\\u0007Ú\u0001«ð") + DecryptString("|", "\u000Ce?\u00A0\u001Fð") + name;}
                    _x_x_xxxxxx_x__x_x__xx_x.WidthRequest = -1;
                    _x_x_xxxxxx_x__x_x__xx_x.Label = text;
                    if (_x_x_xxxxxx_x__x_x__xx_x.Surface.GetPreferredSize().Width > _x_x___xxx_x_x_x_xxx__xx) { tooWide = true; 
                        break;
                    }
                }
            }
            // When the limit was passed, the last text set already overflows, and TruncateToWidth
            // trims it to the same limit.
            if (tooWide) {
                     _x_x_xxxxxx_x__x_x__xx_x.Label = TruncateToWidth(text, _x_x___xxx_x_x_x_xxx__xx);
            } else {
                _x_x_xxxxxx_x__x_x__xx_x.Label = text;
            }
        }

        /// <summary>
        /// Fits the text to maxWidth by measuring rendered width on a throwaway FlatButton, not by
        /// counting characters. The first attempt drops three characters and adds the suffix. Each
        /// later pass shortens the text and measures again, until the preferred width no longer
        /// exceeds maxWidth.
        /// </summary>
        private String TruncateToWidth(String text, double maxWidth) {
            int length = text.Length-3;
            String truncated = text.Substring(0,length) + DecryptString("xsJ", "æB¸tâ\u0096ø\u0082Þ0");     //..., if we remove 3 and add 3
            Button measureButton = new FlatButton();
            measureButton.Label = truncated;
            int overflow = (int)(measureButton.Surface.GetPreferredSize().Width-maxWidth);
            // Each pass removes overflow/10 + 1 more characters. For example, 25 pixels over
            // removes 3 characters and 4 pixels over removes 1, so the steps shrink as the text
            // nears the limit.
            while (overflow > 0) {
                length = length-(overflow/10)-1;    // remove the right sized number rougly divisible by 10, and make it one less than needed (we count on +3 before we even loop)
                truncated = text.Substring(0,length) + DecryptString("", "uº\u008Ff\rü\u0093R=Õäî\u0095E");
                measureButton.Label = truncated;
                overflow = (int)(measureButton.Surface.GetPreferredSize().Width-maxWidth);
            }
            return truncated;
        }

        /// <summary>
        /// Each field is set back before its label refresh, so the labels take their default
        /// branches. Both dates go to MinValue because UpdateDateRangeLabel shows its default only
        /// when both are MinValue.
        /// </summary>
        private void OnResetClicked(object sender, EventArgs e) {
            ___xxx__x__xx__x_xxx_x.Clear();
            UpdateThoughtTypesLabel ();
            ___xxxxx_x__x_xx__xx_xx.Clear();
            ___xxxxxxxxx__xxxx__x_x.Clear();
            UpdateLinkTypesLabel();
            ___x_x___x_x_x_xx___x_xx = DateTime.MinValue; 
            _xx_xx_xx____xx__x_x__ = DateTime.MinValue;
            __x______xx_x_x__x_x_x__ = TimeRangeKind.None;
            UpdateDateRangeLabel ();
            // Three string fields are emptied together with three text widgets.
            _xx__x_xxx_x_xxxx__x_xx = "";
            ___x_xxxx___x_xxx_x__xxx.Text = "";
            ______xxxxxx___x_x_x_x = "";
            ___x_x_xx_xx_x_x___xx__x.Text = "";
            ____xxxx_xxx_x__xx__x = "";
            _x_xx_xxx_xx___xxx_x_xxx.Text = "";
            _xxx__xx_xxxx____xx___xx.Clear();
            __xxx_x_x_x____x_xxxx___ = 0; 
            BoxHelper.Clear (_x_x_xx__x__xxx_xxx_x);
            __xx_x___x_xx_x__x_x_ = 0; 
            __x_x__x___xxxxxxx____x = false;
            // currentFilter is set to null and the change flag is cleared before ApplyFilter runs
            // on the cleared state.
            currentFilter = null;
            __x____xx_xx_x__xxxx_x_ = false;
            ApplyFilter(null, null);
        }
        #endregion Private Methods
    }
}
