/*
 * Builds a tag filter panel from the tag tree held by the session's store. TagSection packs an
 * optional notice row, then an item standing for all tags, then one TagItem per tree node in
 * depth-first order, indented by depth and capped at MaximumTagCount. Clicking a TagItem changes
 * its state and raises its Action. Selecting the all item unselects every tag item, and selecting
 * a tag unselects the all item. Both cases then pass the item, the shared list and the handle flag
 * to _xx_x_x_xx____xxx_xx___x.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Search;
using WelreLio.Data;

namespace WelreLio.Desktop
{
	public partial class TagList : VBox
	{
		private partial class TagSection : Section
		{
			/// <summary>
			/// Matches the arguments each Action handler passes on: the item that changed, the
			/// shared list of tag items, and the handle flag.
			/// </summary>
			public delegate void SelectTag (TagItem tagItem, List<TagItem> tagItems, bool handle);

			public TagSection (
				Widget title,
				List<Guid> selectedTags,
				List<Guid> excludedTags) : base(title, true)
			{
				TagItem allItem;
				List<TagItem> tagItems;
				// The store returns its tags as a tree, and its Count selects the outcome: a
				// message when there are no tags, or a tag list, with a notice row first when the
				// list is capped.
				var result = ((TagStore)Session.Brain).GetTags ();
				if (result.Count > 0) {
					// When the store holds more tags than MaximumTagCount, an insensitive notice
					// row is packed first, formatted with the cap and the real count.
					if (result.Count > MaximumTagCount) {
						var notice = string.Format (Texts.GetText (DecodeText ("\u009F¼\u0093\u0094\u008F\u0092\u0099*O{jPKOLU--\u001C9''\0\u001B\u000EìýßñÊÄËÀ", "\u0082â{ñEû¤<âÇ\u009Cª£¢\u0005"), 0, false), MaximumTagCount, result.Count);
						var header = new TagItem (new Tag (), TagItem.TagState.Default, 0, notice);
						header.Sensitive = false;
						header.BackgroundColor = Styles.TagHeaderBackground;
						Content.PackStart (header);
					}

					tagItems = new List<TagItem> ();
					// The all item takes its starting state from whether KnownTags.All is in the
					// selected or the excluded list.
					if (selectedTags.Contains (KnownTags.All)) {
						allItem = new TagItem (null, TagItem.TagState.Selected, 0, null);
					} else if (excludedTags.Contains (KnownTags.All)) {
						allItem = new TagItem (null, TagItem.TagState.Unselected, 0, null);
					} else {
						allItem = new TagItem (null, TagItem.TagState.Default, 0, null);
					}
					Content.PackStart (allItem);
					// Each Unselect raises that item's Action with false; those items are then
					// Default, so their handlers leave allItem alone.
					allItem.Action += (handle) => {
						if (allItem.State == TagItem.TagState.Selected) {
							foreach (var t in tagItems) {
								t.Unselect ();
							}
						}
						_xx_x_x_xx____xxx_xx___x (allItem, tagItems, handle);
					};

					UpdateTagItems (
						((TreeNode<Tag>)result.Root).Children,
						0,
						selectedTags,
						excludedTags,
						tagItems,
						allItem);
					// Returning here means the message below is packed only when the store has no
					// tags.
					return;
				}
				Content.PackStart (new TextLabel (Texts.GetText (DecodeText ("\0\0", "_:\u0095Eâ"), 0, false)) { TextColor = Styles.TagSelected });
			}

			static string DecodeText (string text, string key)
			{
				// Sums the first four key characters into a mask, then XORs each character with
				// (mask + 7·i) % 255; with a mask of 300, index 2 uses (300 + 14) % 255 = 59.
				char mask = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int i = 0; i < chars.Length; i++) {
					chars [i] = (char)(chars [i] ^ ((mask + i * 7) % 255));
				}
				return new string (chars);
			}

			void UpdateTagItems (
				List<TreeNode<Tag>> nodes,
				int level,
				List<Guid> selectedTags,
				List<Guid> excludedTags,
				List<TagItem> tagItems,
				TagItem allItem)
			{
				foreach (var node in nodes) {
					// The check runs before every node at every depth, so once tagItems reaches
					// the cap, the whole recursive walk stops adding items.
					if (tagItems.Count >= MaximumTagCount) {
						return;
					}

					var tag = node.Value;
					TagItem item;
					if (selectedTags.Contains (((Entity)tag).Id)) {
						item = new TagItem (tag, TagItem.TagState.Selected, level);
					} else if (excludedTags.Contains (((Entity)tag).Id)) {
						item = new TagItem (tag, TagItem.TagState.Unselected, level);
					} else {
						item = new TagItem (tag, TagItem.TagState.Default, level);
					}
					Content.PackStart (item);
					tagItems.Add (item);
					item.Action += (handle) => {
						if (item.State == TagItem.TagState.Selected) {
							allItem.Unselect ();
						}
						_xx_x_x_xx____xxx_xx___x (item, tagItems, handle);
					};

					// Children are packed right after their parent, one level deeper, which yields
					// a preorder list.
					UpdateTagItems (node.Children, level + 1, selectedTags, excludedTags, tagItems, allItem);
				}
			}
		}

		class TagItem : HBox
		{
			public delegate void StateChange (bool handle);

			public enum TagState
			{
				Default = 0,
				Selected = 1,
				Unselected = 2
			}

			public StateChange Action;
			public TagState State { get; private set; }
			public Tag Tag { get; set; }
			
			/// <summary>
			/// Fixed-width column for the state symbol, so titles line up across rows.
			/// </summary>
			Label state = new TextLabel { WidthRequest = 8 };
			Label title = new TextLabel ();
			public TagItem (Tag tag, TagState state, int level, string label = null)
			{
				this.state.MarginLeft = 6;
				this.state.MarginRight = 3;
				if (state == TagState.Selected) {
					this.state.Text = DecodeText ("\u008E", "Òl\t]\u00A0z\u00ADD5¢(y/1ßIÈ\u009A");
				} else if (state == TagState.Unselected) {
					this.state.Text = DecodeText ("≠", "¬Ø`\u008CÅÜ\u0085í");
					this.state.MarginLeft = 7;
					this.state.MarginRight = 2;
				}
				PackStart (this.state);

				// An explicit label wins over the tag's name; only an item with neither takes its
				// text from Texts.
				if (tag == null && label == null) {
					title.Text = Texts.GetText (DecodeText ("\0", "\u009EÚ®w"), 0, false);
				} else {
					if (label != null) {
						title.Text = label;
					} else {
						title.Text = tag.Name;
					}
				}
				// Indents by 16 per tree level; for example, level 2 gets a margin of 32.
				title.MarginLeft = 16 * level;
				if (Tools.IsDesktop) {
					title.ButtonPressed += OnButtonPressed;
				}
				PackStart (title);
				State = state;
				Tag = tag;
				ButtonPressed += OnButtonPressed;
			}

			void OnButtonPressed (object sender, ButtonEventArgs args)
			{
				args.Handled = true;
				// Tag rows cycle through Default, Selected, Unselected and back to Default; the
				// row without a tag goes from Selected straight back to Default.
				switch (State) {
				case TagState.Default:
					SelectTag (TagState.Selected);
					break;
				case TagState.Selected:
					if (Tag != null) {
						SelectTag (TagState.Unselected); 
					} else {
						SelectTag (TagState.Default);
					}
					break;
				default:
					SelectTag (TagState.Default);
					break;
				}
				// Action must already be assigned when a click arrives; true marks a change made
				// by the user.
				Action.Invoke (true);
			}

			public void SelectTag (TagState value)
			{
				State = value;
				// Margins are reset first because only the Unselected symbol uses 7 and 2.
				state.MarginLeft = 6;
				state.MarginRight = 3;
				if (State == TagState.Selected) {
					this.state.Text = DecodeText ("\u0014", "");
				} else if (State == TagState.Unselected) {
					this.state.Text = DecodeText ("≚", "\u0016-V®ûÉá¥Â\u00A0");
					state.MarginLeft = 7;
					state.MarginRight = 2;
				} else {
					this.state.Text = "";
				}
			}

			public void Unselect ()
			{
				// Unlike SelectTag, this raises Action, with false, and only when the state
				// actually changes.
				if (State == TagState.Default) {
					return;
				}
				State = TagState.Default;
				state.Text = "";
				Action.Invoke (false);
			}

			static string DecodeText (string text, string key)
			{
				char mask = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int i = 0; i < chars.Length; i++) {
					chars [i] = (char)(chars [i] ^ ((mask + i * 7) % 255));
				}
				return new string (chars);
			}
		}

		private partial class TimeSection : Section
		{
			Button selectButton;
			/// <summary>
			/// Declared internal, so code anywhere in the assembly can reach these fields.
			/// </summary>
			internal DateField startField;
			internal DateField endField;
			internal TimeRange range;

			public SelectTime TimeSelected;
		}
	}
}
