/*
 * Builds a checkable list of tags from the tag tree returned by MainWindow.Brain.GetTagTree().
 * TagListPanel packs an optional notice row when the tree exceeds MaxListedTags, then an "all"
 * row, then tag rows added depth-first. Each TagItemRow shows a three-state check mark that
 * advances when clicked. The panel's stateChanged handlers keep the "all" row and the individual
 * tag rows mutually exclusive, and pass each change to TagSelected along with the shared list of
 * tag rows.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio.NodeModel;
using WelreLio.NodeModel.Attachments;

using Xwt;

namespace WelreLio.NotesEditor
{
    public partial class TagSelectorPanel : VBox
	{

		private partial class TagListPanel : SelectorBase
		{

			public TagListPanel(Widget owner, List<Guid> checkedIds, List<Guid> indeterminateIds) : base(owner, true) {

                var tagTree = MainWindow.Brain.GetTagTree();
                // With an empty tree, only a hint label is packed and no rows are created.
                if (tagTree.Count > 0) {

                    if (tagTree.Count > TagSelectorPanel.MaxListedTags) {
                        var reminel = string.Format(DateFormatter.TextStyle(DecodeText("Only the most recently used {0} tag collections listed, {1} total tags known, use the tags tab to see all", "Ï¤í*\u0010:"), 0, false), TagSelectorPanel.MaxListedTags, tagTree.Count);
						// The notice row gets a non-null blank Thought, so a click on it follows
						// the tag-row cycle rather than the "all"-row cycle.
						TagItemRow rem = new TagItemRow(new Thought(), TagItemRow.CheckState.Unchecked, 0, reminel);
						rem.Sensitive = false;
						rem.BackgroundColor = Palette.NoticeBackground;
						ContentBox.PackStart(rem);

					}

					// Every handler captures this one list, so each handler also sees the rows
					// that AddTagRows appends later.
					List<TagItemRow> sels = new List<TagItemRow>();

					TagItemRow all;

					// If an id appears in both lists, Checked wins because it is tested first.
					if (checkedIds.Contains(WellKnownIds.AllTagsId)) {
                        all = new TagItemRow(null, TagItemRow.CheckState.Checked, 0, null);

                    } else if (indeterminateIds.Contains(WellKnownIds.AllTagsId)) {
						all = new TagItemRow(null, TagItemRow.CheckState.Indeterminate, 0, null);
					}
					else {
						all = new TagItemRow(null, TagItemRow.CheckState.Unchecked, 0, null);
					}

                    ContentBox.PackStart(all);
                    all.stateChanged += (bool userAction) =>
                    {

                        // Resetting a checked tag row raises that row's own handler with
                        // userAction false. Its state is then Unchecked, so it does not reset the
                        // "all" row again, and there is no recursion.
                        if (all.currentState == TagItemRow.CheckState.Checked)
                        {
                            foreach (var n in sels)
                            {
                                n.ResetState();
                            }
						}
						TagSelected(all, sels, userAction);

                    };

					// The root node itself is never listed; listing starts at the root's children
					// with depth 0.
					AddTagRows(tagTree.Root.Children, 0, checkedIds, indeterminateIds, sels, all);


                } else {
                    ContentBox.PackStart(new FixedLabel(DateFormatter.TextStyle(DecodeText("˲ì;Ï©ý¤þ»à÷2º4C", ""), 0, false)) { TextColor = Palette.HintText });


				}
		}



		/// <summary>
		/// Preorder walk. The cap is checked before each row is added, so at most MaxListedTags
		/// rows exist. Example with cap 2 and children A (with child B) and C: A and B are added,
		/// then C hits the cap and is skipped.
		/// </summary>
		private void AddTagRows( List<TreeNode<Thought>> nodes, int depth, List<Guid> checkedIds, List<Guid> indeterminateIds, List<TagItemRow> rows, TagItemRow allRow) {
			foreach (var child in nodes) {

				if (rows.Count >= TagSelectorPanel.MaxListedTags) {
					return;
				}


				var tag = child.Value;

				TagItemRow items;


				// Each tag value is cast to Note for its Id, which throws InvalidCastException for
				// a Thought that is not a Note.
				if (checkedIds.Contains( ((Note)tag).Id)) {
					items = new TagItemRow(tag,TagItemRow.CheckState.Checked, depth);

				} else if (indeterminateIds.Contains(((Note)tag).Id)) {
					items = new TagItemRow(tag, TagItemRow.CheckState.Indeterminate, depth);
				} else {
					items = new TagItemRow(tag, TagItemRow.CheckState.Unchecked, depth);
				}

				ContentBox.PackStart(items);
					rows.Add(items);

					items.stateChanged += (bool userAction) =>
					{
						// Checking any tag clears the "all" row. That row's handler then sees
						// Unchecked and leaves the tag rows alone.
						if (items.currentState == TagItemRow.CheckState.Checked) {
							allRow.ResetState();
						}
						TagSelected(items, rows, userAction);

					};




					// Each level deeper adds 16 pixels of title indent, applied in the TagItemRow
					// constructor.
					AddTagRows(child.Children, depth + 1, checkedIds, indeterminateIds, rows, allRow);
			}

		}


		/// <summary>
		/// Sums the first four key characters, truncated to 16 bits, and XORs each character with
		/// (sum + 7·index) % 255. A key shorter than four characters throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static  string DecodeText(string text, string key)
		{
			var mi = (char)(key[0] + key[1] + key[2] + key[3]);
			var charArray = text.ToCharArray();
			for (var i = 0; i < charArray.Length; i++)
			{
				charArray[i] = (char)(charArray[i] ^ (mi + (i * 7)) % 255);
			}
			return new string(charArray);
		}
		
		public delegate void SelectTag(TagItemRow row, List<TagItemRow> rows, bool userAction);
	}

		private class TagItemRow : HBox
		{
			public enum CheckState
			{
				Unchecked,
				Checked,
				Indeterminate
			}


			public StateChange stateChanged;



			public CheckState currentState { get; private set; }
			public Thought Node {
				get;set; }

			private Label checkMark = new FixedLabel() { WidthRequest = 8 };
			private Label titleLabel = new FixedLabel();

			/// <summary>
			/// The text argument overrides the node's name. When both node and text are null, the
			/// row uses the built-in label of the "all" row.
			/// </summary>
			public TagItemRow(Thought node, TagItemRow.CheckState state,int depth,string text = null)  {

				checkMark.MarginLeft = 6;
				checkMark.MarginRight = 3;


				if (state == TagItemRow.CheckState.Checked)
				{
					checkMark.Text = DecodeLabel("´", "\u00904\u0097Cd");
				}
				else if (state == TagItemRow .CheckState.Indeterminate)
				{
					// The Indeterminate mark shifts its margins to 7/2 instead of 6/3.
					checkMark.Text = DecodeLabel("∢", "*\u009AñyýµRÉ\u001F");

					checkMark.MarginLeft = 7;
					checkMark.MarginRight = 2;
				}

				PackStart(checkMark);

				if (node  == null && text == null)
				{
					titleLabel.Text = DateFormatter.TextStyle(DecodeLabel("è¤¸\u00A0¤©Ê¾\u009C\u008D`ohsy", ""), 0, false);
				}
				else if (text != null)
				{
					titleLabel.Text = text;
				}
				else
				{
					titleLabel.Text = node.Name;
				}


				titleLabel.MarginLeft = 16 * depth;

				// When enabled, the title label also receives the same click handler as the whole
				// row.
				if (EditorSettings.TitleClickEnabled) {
                    titleLabel.ButtonPressed += OnRowButtonPressed;
                }

                PackStart(titleLabel);


				currentState = state;
				Node = node;




				this.ButtonPressed += OnRowButtonPressed;

			}

			/// <summary>
			/// Tag rows cycle Unchecked → Checked → Indeterminate → Unchecked. The "all" row has a
			/// null Node, so it toggles only between Unchecked and Checked.
			/// </summary>
			private void OnRowButtonPressed(object sender, ButtonEventArgs args)
			{
				args.Handled = true;

				if (currentState == TagItemRow.CheckState.Unchecked)
				{
					// No Filtering


					SetState(TagItemRow.CheckState.Checked);
				}
				else if (currentState == TagItemRow.CheckState.Checked && Node != null)
				{
					// In Selection
					SetState(TagItemRow.CheckState.Indeterminate);
				}
				else {
					// out selection
					SetState(TagItemRow.CheckState.Unchecked);
				}

				stateChanged(true);


				}

			// Public for use in when state is set from a tree
			public void SetState(CheckState value)
			{
				// No event is raised here. The margins are reset first so that leaving
				// Indeterminate restores 6/3.
				currentState = value;
				checkMark.MarginLeft = 6;
				checkMark.MarginRight = 3;

				if (currentState == TagItemRow.CheckState.Checked)
				{
					checkMark.Text = DecodeLabel("\u001D", "\u0085\u0091î0´");
				}
				else if (currentState == TagItemRow .CheckState.Indeterminate)
				{
					checkMark.Text = DecodeLabel("⋹", "?Ûdlyä\u0089d!");
					checkMark.MarginLeft = 7;
					checkMark.MarginRight = 2;
				}
				else
					checkMark.Text = "";

			}

			public void ResetState()
			{
				// If unselected, leave as unselected
				if (currentState == TagItemRow.CheckState.Unchecked)
				{
					// Returning early means stateChanged fires only when the state actually
					// changes.
					return;
				}

				// Unselect
				currentState = TagItemRow.CheckState.Unchecked;
				checkMark.Text = "";
				stateChanged(false);
			}



			// De-obfuscate static strings
			static string DecodeLabel(string text, string key)
			{
				var mi = (char)(key[0] + key[1] + key[2] + key[3]);
				var charArray = text.ToCharArray();
				for (var i = 0; i < charArray.Length; i++)
				{
					charArray[i] = (char)(charArray[i] ^ (mi + (i * 7)) % 255);
				}
				return new string(charArray);
			}




			// Hook
			public delegate void StateChange(bool userAction);
		}


		private partial class TimeSlotPanel : SelectorBase
            {
            /// <summary>
            /// The time fields are only declared in this class and are not read or written here.
            /// </summary>
            public SelectTime TimeSelected;

            Xwt.Button selectButton;

            internal TimeRangeMode TimeRangeStart;
            internal TimeRangeMode TimeRangeEnd;
            internal SearchOptions searchOptions;

        }


	}




}
