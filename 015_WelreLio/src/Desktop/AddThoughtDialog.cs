/*
 * A popup dialog takes text for new or existing thoughts, or for a type or tag name, relative to
 * one or more source thoughts, and writes the result into the brain when it is disposed. The
 * constructor builds the widgets, wires the events and sets up the text field, then may preselect
 * a type or tag taken from the source thought. The type and tags buttons open chooser popups, one
 * at a time, whose submissions update selectedTypeId, selectedTags, the button labels and the text
 * field colors. Dispose runs CommitEntries, which links the text field's entries, creates thoughts
 * from leftover text, applies the chosen type and tags and fills CreatedThoughts, then raises
 * DialogClosed. An expand toggle shows or hides the button row, resizes the dialog and saves its
 * state to the options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xwt;
using Xwt.Drawing;
using WelreLio.Client;
using WelreLio.Client.Entries;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Controls;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop
{

	/// <summary>
	/// Dialog for entering new thoughts, types or tags relative to a source thought.
	/// Optional buttons let the user choose a type and tags for the new thoughts.
	/// Entries are committed when the dialog closes.
	/// </summary>
	public class AddThoughtDialog : BrainDialog, CancellableDialog
	{
		/// <summary>
		/// Raised from Dispose after the entries are committed, so handlers can already read
		/// CreatedThoughts.
		/// </summary>
		public EventHandler DialogClosed;

		/// <summary>
		/// Null means no type is chosen; set only through SetType, which also keeps the type button
		/// label and type colors in step.
		/// </summary>
		private Guid? selectedTypeId;
		private IBrainHost host;
		private Guid sourceThoughtId;
		private ThoughtRelation relation;
		/// <summary>
		/// Set only by the list constructor and null otherwise; CommitEntries uses it for Type and
		/// Tag kinds when it holds more than one id.
		/// </summary>
		private List<Guid> sourceThoughtIds;
		private BrainColor defaultTextColor;
		private BrainColor defaultBackgroundColor;
		/// <summary>
		/// Null when no type is chosen, so ApplyTextColor and ApplyBackgroundColor fall back to the
		/// brain's default colors.
		/// </summary>
		private BrainColor? typeTextColor;
		private BrainColor? typeBackgroundColor;

		private const int ToggleRowHeight = 18;
		private const int MinTextHeight = 20;
		private const int ButtonSize = 24;
		/// <summary>
		/// Delay passed to UIUtils.RunAfter before placeholder text is set.
		/// </summary>
		private const int PlaceholderDelay = 50;

		private Button typeButton;
		private Button tagsButton;
		private TagChooserDialog tagChooser;
		private TypeChooserDialog typeChooser;
		private HBox buttonBox;
		/// <summary>
		/// Whether the type and tags button row is shown; read from the options in the constructor
		/// and written back in Dispose.
		/// </summary>
		private bool expanded;
		/// <summary>
		/// Last height reported by the text field; UpdateHeight raises it to at least
		/// MinTextHeight.
		/// </summary>
		private float textHeight;
		private HBox toggleBox;

		private IBrain Brain { get { return host.Brain; } }

		public bool ResizeToFitContent { get; set; }

		public List<Thought> CreatedThoughts { get; private set; }

		private ThoughtKind kind = ThoughtKind.Normal;
		private string typeButtonDefaultLabel = Strings.Localize( Unscramble( "ÙÍÊÞÖ§é\u009A½³\u0096\u008D\u0099\u008CPuaeyQ^X]Lh\u0019-+\u0007", "" ), 0, false );
		private string tagsButtonDefaultLabel = Strings.Localize( Unscramble( "7\u0013àäàñ³ðÃÝÌ§¯º\u0085®\u008C\u009A\u0094\u008Atnkf2wKVK", "" ), 0, false );
		private int popupTopOffset = Platform.IsMac ? 6 : 0;			// adjust by offset in ->Top so top FRAME of window lines up with bottom of this entry
		/// <summary>
		/// Tags applied to every thought linked or created in CommitEntries; List.Add lets the same
		/// tag appear more than once.
		/// </summary>
		private List<Thought> selectedTags = new List<Thought>();
		private float baseFontSize = 16f;
		private float minFontSize = 14f;
		private IconButton expandButton = new IconButton( UnscrambleText( "ªnhViC@^\u0019z ?8.\u000E\u0018A?\u0010åì÷ê\u008EåÛÁÈ¬¤¢ö\u009E\u0094\u009F\u009B\u008CGefv1VCS", "Ý)¥R\nÇ¤:" ), ButtonStyle.AlwaysBorderless );

		/// <summary>
		/// CreateWidgets must run before InitTextField and ConnectEvents, because both use
		/// TextField and the buttons it creates.
		/// </summary>
		public AddThoughtDialog ( IBrainHost brainHost, Guid thoughtId, ThoughtRelation thoughtRelation, ThoughtKind thoughtKind )
			: base( brainHost )
		{
			host = brainHost;
			sourceThoughtId = thoughtId;
			relation = thoughtRelation;
			kind = thoughtKind;
			expanded = App.Options.AddDialogExpanded;

			CreateWidgets();
			ConnectEvents();
			InitTextField();

			CreatedThoughts = new List<Thought>();

			BrainSettings settings = Brain.Session.Settings;

			defaultTextColor = settings.Colors.TextColor;
			defaultBackgroundColor = settings.Colors.BackgroundColor;

			ApplyColors();

			// For a Child relation, a type or tag source is taken as the new thought's type or a
			// tag on it; a type source also locks the type button, and the early return skips the
			// tag check.
			if ( thoughtRelation == ThoughtRelation.Child ) {
				Thought thought = brainHost.Brain.FindThought( thoughtId ).Thought;
				if ( thought.Kind == ThoughtKind.Type ) {
					SetType( thoughtId );
					typeButton.Sensitive = false;
					return;
				}
				if ( thought.Kind == ThoughtKind.Tag ) {
					AddTag( thoughtId );
				}
			}

		}

		public ThoughtRelation Relation {
			get { return relation; }
		}

		public ThoughtKind Kind {
			get { return kind; }
		}

		private void ConnectEvents() {
			ConnectTagsButton();
			ConnectTypeButton();

			// When the text contains a marker string it is split on newlines, each line is trimmed
			// and the lines are joined again with a separator; a further substring is then removed
			// whenever one is found.
			TextField.TextChanged += delegate {
				if ( TextField.Text.Contains( Unscramble( "ï", "Ø)U\u008E*Ì\u0090À$<¶Ã»" ) ) ) {
					string[] lines = TextField.Text.Split( new char[] { '\n' } );
					StringBuilder builder = new StringBuilder();
					int count = 0;
					foreach ( string line in lines ) {
						if ( count > 0 ) {
							builder.Append( Unscramble( "55", "fA\u008BÚ\u0096\u001B7håI" ) );
						}
						builder.Append( line.Trim() );
						count++;
					}
					TextField.Text = builder.ToString();
				}
				if ( TextField.Text.Contains( Unscramble( "²", "" ) ) ) {
					TextField.Text = TextField.Text.Replace( Unscramble( "µ", "i\u0016öBî" ), "" );
				}
			};
		}

		private void ConnectTypeButton() {
			typeButton.Clicked += delegate {
				// if popup menu window is open, user wants to close it
				if ( typeChooser != null && typeChooser.IsOpen ) {
					return;
				}
				ShowTypeChooser();
			};
		}

		/// <summary>
		/// Any open chooser is closed first, so only one popup exists at a time; the popup is
		/// placed at the type button's screen rectangle, 300 wide, and shifted down by
		/// popupTopOffset.
		/// </summary>
		public void ShowTypeChooser()
		{
			CloseChoosers();

			Rectangle position = WidgetBounds.GetScreenRectangle( typeButton );

			position.Width = 300d;
			position.Top += popupTopOffset;

			typeChooser = new TypeChooserDialog ( Content, position, typeButton.ParentWindow, Brain, selectedTypeId, true, true, Strings.Localize( Unscramble( "", "¼ö,°\u007F" ), 0, false ) );

			// HandleTypeChoice returns true only when it disposed the chooser, and only then does
			// focus go back to the text field.
			typeChooser.Submitted += delegate ( object sender, ChooserSubmitEventArgs e ) {
				if ( e.Count > 0 ) {
					if ( TextField.HasFocus ) {
						typeButton.SetFocus();			// WORKAROUND: forces focus out of text entry onto a sacrificial control
					}

					if ( HandleTypeChoice( typeChooser, e.Entry ) ) {
						TextField.SetFocus();
					}
				}
			};

			typeChooser.OnClosed = delegate {
				typeChooser.Dispose();
			};
		}

		/// <summary>
		/// Text is trimmed; a blank name returns a failed result without calling the brain,
		/// otherwise brain.SetType applies the name to thoughtId, with undo recorded per the
		/// options.
		/// </summary>
		public static ThoughtResult CreateType ( IBrain brain, Guid thoughtId, string text )
		{
			string name = text.Trim();

			if ( name.Length == 0 ) {
				return Result<ThoughtResult>.Fail ( Unscramble( "®\u0086\u0083\u0090Ügj|wOS\u000EWYc/<(+\u001FC", "\u007FSq\u009C\\])Üª" ) );
			}

			return brain.SetType( thoughtId, name, App.Options.RecordUndo );
		}

		/// <summary>
		/// Selected picks the chosen type, Create makes a type from the search text, Clear removes
		/// the type; colors are refreshed in every case. The chooser stays open only when Create is
		/// asked for with blank search text, so the message can be shown; a failed create is logged
		/// and the chooser still closes.
		/// </summary>
		private bool HandleTypeChoice ( ChooserDialog dialog, ChooserEntry entry )
		{
			bool close = true;
			if ( entry.Response == ChooserResponse.Selected ) {
				SetType( entry.Thought.Id );
			}
			else if ( entry.Response == ChooserResponse.Create ) {
				if ( dialog.SearchText.Trim().Length == 0 ) {
					close = false;
					dialog.ShowMessage( Strings.Localize( Unscramble( "", "" ), 0, false ), true );
				}
				else {
					ThoughtResult result = CreateType( Brain, Guid.Empty, dialog.SearchText );
					if ( result.IsSuccess() ) {
						SetType( result.Id );
					}
					else {
						Log.Error( LogFormat.Format( Unscramble( "hTU//5x+\tM\u0017\tçèäò¾ÑÄÜÏ¦\u00A0»ö©\u009D\u009B\u0097Ùz8r", "" ), dialog.SearchText ), 171 );
					}
				}
			}
			else if ( entry.Response == ChooserResponse.Clear ) {
				SetType( null );
			}

			ApplyColors();

			if ( close && dialog != null ) {
				dialog.Dispose();
			}
			return close;
		}

		/// <summary>
		/// Each character is XORed with (seed + 7 * index) % 255, where seed is the sum of the
		/// key's first four characters; the % binds tighter than ^. With a seed of 100, characters
		/// 0, 1 and 2 are XORed with 100, 107 and 114.
		/// </summary>
		private static string Unscramble ( string text, string key )
		{
			char seed = (char)( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[] chars = text.ToCharArray();
			for ( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}
			return new string( chars );
		}

		private void SetType ( Guid? typeId )
		{
			selectedTypeId = typeId;
			if ( selectedTypeId.HasValue ) {
				// Single throws unless exactly one type in the brain has this id.
				Thought type = Brain.GetTypes().All().Single( t => t.Id == selectedTypeId );
				typeButton.Label = type.Name;
				typeBackgroundColor = type.BackgroundColor;
				typeTextColor = type.ForegroundColor;
				return;
			}
			// Clearing the type restores the default label and drops the type colors, so the next
			// ApplyColors uses the brain's defaults.
			typeButton.Label = typeButtonDefaultLabel;
			typeTextColor = null;
			typeBackgroundColor = null;
		}

		private void ConnectTagsButton()
		{
			tagsButton.Clicked += delegate {
				// if popup menu window is open, user wants to close it
				if ( tagChooser != null && tagChooser.IsOpen ) {
					return;
				}
				ShowTagChooser();
			};
		}

		/// <summary>
		/// This method closes both chooser dialogs.
		/// </summary>
		private void CloseChoosers()
		{
			if ( tagChooser != null && !tagChooser.IsDisposed ) {
				tagChooser.Hide();
				tagChooser.Dispose();
			}

			if ( typeChooser != null && !typeChooser.IsDisposed ) {
				typeChooser.Hide();
				typeChooser.Dispose();
			}
		}

		public void ShowTagChooser()
		{
			CloseChoosers();

			Rectangle position = WidgetBounds.GetScreenRectangle( tagsButton );

			position.Width = 300d;
			position.Top += popupTopOffset;

			// The current tag ids are passed so that tags already chosen show as checked.
			tagChooser = new TagChooserDialog ( Content, position, tagsButton.ParentWindow, Brain, GetTagIds(), true, true, Strings.Localize( Unscramble( "¯\u009B\u0098mgh8ILDG^(3\u001E'3\u0013\u000F\u0003\u000C\u0016ãþºÚÑÚÙÐÐ\u0091\u00AD´©", "TÃ\u0099:#" ), 0, false ) );

			tagChooser.Submitted += delegate ( object sender, ChooserSubmitEventArgs e ) {
				if ( e.Count > 0 ) {
					// For a Child relation the source thought may have been preselected as a tag
					// in the constructor; unchecking it is undone here and the submission is
					// ignored.
					if ( e.Entry.Thought.Id == sourceThoughtId && relation == ThoughtRelation.Child ) {
						e.Entry.IsChecked = true;
						return;
					}

					HandleTagChoice( tagChooser, e.Entry );
				}
			};

			tagChooser.OnClosed = delegate {
				tagChooser.Dispose();
			};
		}

		/// <summary>
		/// After the replacement step the text is split on ';' and each trimmed, non-empty piece
		/// becomes a tag on thoughtId; for example, pieces "a", " b", "" and "c" give three tags a,
		/// b and c. onCreated receives each new tag's id.
		/// </summary>
		public static void CreateTags ( IBrain brain, Guid thoughtId, string text, Action<Guid> onCreated )
		{
			string names = text.Trim();
			if ( names.Length > 0 ) {
				names = names.Trim();
				names = names.Replace( Unscramble( " ", "" ), Unscramble( "Ë", "" ) );

				foreach ( string part in names.Split( new char[] { ';' } ) ) {
					string name = part.Trim();
					if ( name.Length > 0 ) {
						ThoughtResult result = brain.AddTag( thoughtId, name, App.Options.RecordUndo );
						if ( result.IsSuccess() && onCreated != null ) {
							onCreated( result.Id );
						}
						else {
							Log.Error( LogFormat.Format( Unscramble( "hTU//5x+\tM\u0017\tçèäò¾ÑÄÜÏ¦\u00A0»ö©\u0085\u008CÒ\u00821u", "\u000EØÒtu¾²ÕÊ]Æ" ), name ), 266 );
						}
					}
				}
			}
		}

		/// <summary>
		/// Selected toggles the tag by its checked state. Create with blank search text shows a
		/// message and leaves the chooser open; otherwise each created tag is added to the
		/// selection and the chooser is rebuilt so another name can be entered.
		/// </summary>
		private void HandleTagChoice ( ChooserDialog dialog, ChooserEntry entry )
		{
			if ( entry.Response == ChooserResponse.Selected ) {
				if ( entry.IsChecked ) {
					AddTag( entry.Thought.Id );
				}
				else {
					RemoveTag( entry.Thought.Id );
				}
				UpdateTagsButton();
				return;
			}

			if ( entry.Response == ChooserResponse.Create ) {
				if ( dialog.SearchText.Trim().Length == 0 ) {
					dialog.ShowMessage( Strings.Localize( Unscramble( "Ûø×ØÓÞ¥é\u008B»¨\u0086\u0098°¶ajk", "\u0084ðt\u009B\u00864\u0092øiR" ), 0, false ), true );
					return;
				}

				// Guid.Empty is passed as the target, so the tags are created in the brain without
				// being attached to any thought here; they are attached in CommitEntries.
				CreateTags( Brain, Guid.Empty, dialog.SearchText, delegate ( Guid tagId ) {
					AddTag( tagId );
				} );

				UpdateTagsButton();

				if ( dialog != null ) {
					dialog.Dispose();
					ShowTagChooser();										// allow user to enter another one
				}
			}
		}

		private void AddTag ( Guid tagId ) {
			// Single throws unless exactly one tag has this id.
			Thought tag = Brain.GetTags().All().Single( t => t.Id == tagId );
			selectedTags.Add( tag );
			UpdateTagsButton();
		}

		private void RemoveTag ( Guid tagId ) {
			Thought tag = Brain.GetTags().All().Single( t => t.Id == tagId );
			selectedTags.Remove( tag );
			UpdateTagsButton();
		}

		private void UpdateTagsButton() {
			List<string> names = GetTagNames();
			// When the joined names are wider than half the dialog, the label becomes the tag
			// count followed by the default label; for example three long tag names give "3" plus
			// the separator and the default label.
			string label = string.Join( Unscramble( "ÛÞ", "" ), names );
			if ( label == "" ) {
				label = tagsButtonDefaultLabel;
			}
			tagsButton.Label = label;

			if ( tagsButton.Surface.GetPreferredSize( false ).Width > HalfWidth ) {
				tagsButton.Label = names.Count.ToString() + Unscramble( "Ê", "" ) + tagsButtonDefaultLabel;
			}
		}

		/// <summary>
		/// Titles are read from the brain's tag collection by id instead of from the Thought
		/// objects held in selectedTags.
		/// </summary>
		private List<string> GetTagNames()
		{
			List<string> list = new List<string>();
			foreach ( Thought tag in selectedTags )
			{
				list.Add ( Brain.GetTags().Get( tag.Id ).Title );
			}
			return list;
		}

		private List<Guid> GetTagIds()
		{
			List<Guid> list = new List<Guid>();
			foreach ( Thought tag in selectedTags )
			{
				list.Add ( tag.Id );
			}
			return list;
		}

		/// <summary>
		/// thoughtIds must hold at least one id, because the first one becomes the source thought;
		/// the full list matters only for Type and Tag kinds.
		/// </summary>
		public AddThoughtDialog ( IBrainHost brainHost, List<Guid> thoughtIds, ThoughtRelation thoughtRelation, ThoughtKind thoughtKind )
			: this ( brainHost, thoughtIds[ 0 ], thoughtRelation, thoughtKind )
		{
			sourceThoughtIds = thoughtIds;
		}

		private void InitTextField()
		{
			TextField.SourceThoughtId = sourceThoughtId;

			// The suggestion mode follows the dialog kind, so the field suggests types, tags or
			// ordinary thoughts.
			if ( kind == ThoughtKind.Type ) {
				TextField.Mode = SuggestionMode.Types;
			}
			else if ( kind == ThoughtKind.Tag ) {
				TextField.Mode = SuggestionMode.Tags;
			}
			else {
				TextField.Mode = SuggestionMode.Thoughts;
			}

			// Dispose runs CommitEntries first, so whatever is in the field when it is cancelled
			// is still committed.
			TextField.Cancelled += delegate {
				Dispose();
			};

			TextField.SetMaxLength ( 1024 );
			typeButton.Label = typeButtonDefaultLabel;
			tagsButton.Label = tagsButtonDefaultLabel;
		}

		public void ClearText()
		{
			TextField.Text = "";
			TextField.ClearEntries();
		}

		/// <summary>
		/// Nothing is written when the field is blank and holds no entries. For the Normal kind,
		/// entries are linked and leftover text becomes new thoughts; for Type and Tag kinds the
		/// whole trimmed text is used as the name.
		/// </summary>
		private void CommitEntries()
		{
			string remainingText;
			List<ThoughtEntry> entries = TextField.GetEntries( out remainingText );
			if ( TextField.Text.Trim().Length == 0 && entries.Count == 0 ) {
				return;
			}

			if ( kind == ThoughtKind.Normal ) {
				if ( entries.Count > 0 ) {
					foreach ( ThoughtEntry entry in entries ) {
						Brain.LinkThoughts( sourceThoughtId, entry.ThoughtId, relation );
						// The Alt key is read as the dialog closes; held down, it makes the source
						// the primary parent of a child entry, or the entry the primary parent of
						// the source.
						if ( Keyboard.CurrentModifiers.HasFlag( ModifierKeys.Alt ) ) {
							if ( relation == ThoughtRelation.Parent ) {
								Brain.SetPrimaryParent( sourceThoughtId, entry.ThoughtId );
							}
							else if ( relation == ThoughtRelation.Child ) {
								Brain.SetPrimaryParent( entry.ThoughtId, sourceThoughtId );
							}
						}
						if ( selectedTags.Count > 0 ) {
							foreach ( Thought tag in selectedTags ) {
								// Tags are applied by name, not by id.
								Brain.AddTag( entry.ThoughtId, tag.Name, App.Options.RecordUndo );
							}
						}
					}
				}

				if ( remainingText.Trim().Length > 0 ) {
					// New thoughts are always activated when there is no relation; otherwise the
					// ActivateNewThoughts option decides.
					bool activate = relation == ThoughtRelation.None || App.Options.ActivateNewThoughts;
					ThoughtsResult result = Brain.CreateThoughts( sourceThoughtId, relation, remainingText, ThoughtKind.Normal, selectedTypeId, App.Options.RecordUndo, true, activate );
					if ( !result.HasFailed() ) {
						foreach ( Thought thought in result.Thoughts ) {
							Brain.SelectThought( thought.Id );
							if ( selectedTags.Count > 0 ) {
								foreach ( Thought tag in selectedTags ) {
									Brain.AddTag( thought.Id, tag.Name, App.Options.RecordUndo );
								}
							}

							// The new thought is made the source's primary parent only when
							// exactly one thought was created.
							if ( result.Thoughts.Count == 1 && Keyboard.CurrentModifiers.HasFlag( ModifierKeys.Alt ) && relation == ThoughtRelation.Parent ) {
								Brain.SetPrimaryParent( sourceThoughtId, thought.Id );
							}

							// Only newly created thoughts are added; existing entries that were
							// only linked are not.
							CreatedThoughts.Add( thought );			// so that we return this new thought to the caller
						}
					}
				}
			}
			else if ( kind == ThoughtKind.Type ) {
				ThoughtResult result;
				// With several source thoughts the type is set on all of them at once; otherwise
				// only on sourceThoughtId.
				if ( sourceThoughtIds != null && sourceThoughtIds.Count > 1 ) {
					result = Brain.SetTypeForAll( sourceThoughtIds, TextField.Text.Trim(), App.Options.RecordUndo );
				}
				else {
					result = Brain.SetType( sourceThoughtId, TextField.Text.Trim(), App.Options.RecordUndo );
				}

				// On failure only the first error is logged and CreatedThoughts stays unchanged.
				if ( !result.IsSuccess() ) {
					Log.Error( LogFormat.Format( Unscramble( "JdoKY\u0012J%3:<2\u0004J\u0005\u0010\u0010óêüï\u0082ÝÉÇÛÿì", "JL\u001FY\u0008©Iàµâ" ) + result.Errors[ 0 ] ), 427 );
					return;
				}

				Thought type = Brain.FindThought( result.Id ).Thought;
				CreatedThoughts.Add( type );				// so we can tell the caller what we entered

				// The type is activated only when there is a real source thought.
				if ( sourceThoughtId != Guid.Empty ) {
					Brain.ActivateThought( result.Id, true, null );
				}
			}
			else if ( kind == ThoughtKind.Tag ) {
				ThoughtResult result;
				// Mirrors the Type branch: one source thought gets AddTag, several get
				// AddTagToAll, and the tag is not activated.
				if ( sourceThoughtIds == null || sourceThoughtIds.Count <= 1 ) {
					result = Brain.AddTag( sourceThoughtId, TextField.Text.Trim(), App.Options.RecordUndo );
				}
				else {
					result = Brain.AddTagToAll( sourceThoughtIds, TextField.Text.Trim(), App.Options.RecordUndo );
				}

				if ( !result.IsSuccess() ) {
					Log.Error( LogFormat.Format( Unscramble( "b\\GS1j\"=+\u0012\u0004\u001A\u001C¢ýøøëÂÄÇ\u009Aµ©¨ìý", "ã»\u0008\u007Fæ¥" ) + result.Errors[ 0 ] ), 445 );
					return;
				}

				Thought tag = Brain.FindThought( result.Id ).Thought;
				CreatedThoughts.Add( tag );				// so we can tell the caller what we entered
			}
		}

		/// <summary>
		/// Type colors, when a type is chosen, override the brain's default text and background
		/// colors.
		/// </summary>
		private void ApplyColors()
		{
			ApplyTextColor();
			ApplyBackgroundColor();
		}

		private void ApplyTextColor()
		{
			Color colorForeground;
			if ( typeTextColor.HasValue ) {
				colorForeground = UIUtils.ToXwtColor( typeTextColor.Value );
			}
			else {
				colorForeground = UIUtils.ToXwtColor( defaultTextColor );
			}

			TextField.TextColor = colorForeground;
		}

		private void ApplyBackgroundColor()
		{
			if ( typeBackgroundColor.HasValue ) {
				TextField.BackgroundColor = UIUtils.ToXwtColor( typeBackgroundColor.Value );
				return;
			}
			TextField.BackgroundColor = UIUtils.ToXwtColor( defaultBackgroundColor );
		}

		/// <summary>
		/// The order matters: entries are committed while the text field still exists, DialogClosed
		/// fires after CreatedThoughts is filled, and the text field is detached before the base
		/// dialog is disposed.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			CommitEntries();
			DialogClosed?.Invoke ( this, EventArgs.Empty );										// fire signal to indicate that dialog has closed

			Application.Invoke( delegate {				// avoid lockup
				TextField.Detach();
			}, true );
			// Saves the toggle state so the next dialog opens the same way.
			App.Options.AddDialogExpanded = expanded;
			base.Dispose ( disposing );
		}

		/// <summary>
		/// Half the dialog width, less 14 off Mac; a 320 wide dialog gives 160 on Mac and 146
		/// elsewhere.
		/// </summary>
		private double HalfWidth {
			get {
				if ( Platform.IsMac ) {
					return Width / 2;
				}
				else {
					return Width / 2 - 14;				// used for spacing/alignment below
				}
			}
		}

		public ThoughtTextField TextField { get; private set; }

		public bool Expanded {
			get { return expanded; }
			// Setting the same value does nothing; a change relayouts through UpdateExpandedState.
			set {
				if ( expanded == value ) {
					return;
				}
				expanded = value;
				UpdateExpandedState();
			}
		}

		private bool IsNormalKind {
			get { return kind == ThoughtKind.Normal; }
		}

		private void CreateWidgets()
		{
			// The dialog grows with the font but never shrinks below 320; a font size of 20 gives
			// a scale of 1.25 and a width of 400, while 12 gives 320.
			float scale = Math.Max ( 1f, AppState.Current.FontSize / baseFontSize );
			Width = Math.Round ( 320f * scale );
			Height = 56;

			var vbox = new VBox { Spacing = 0, Margin = 0, ExpandVertical = false };
			Content = vbox;

			var hbox = new HBox { MarginTop = Platform.IsMac ? 6 : 5 };
			vbox.PackStart ( hbox );

			if ( Platform.IsMac ) {
				hbox.Spacing = 6;
			}
			else {
				hbox.Spacing = 3;
			}

			TextField = new ThoughtTextField ( host, ThoughtTextField.InputStyle.SingleLine, false, true, false, false, false, false, false, false, false );
			TextField.SuggestionOffset = -8;

			UIUtils.RunAfter( PlaceholderDelay, delegate
			{
				if ( kind == ThoughtKind.Type ) {
					// Only Type and Tag kinds get a placeholder here; UpdateExpandedState sets one
					// again for every kind after the same delay.
					TextField.Placeholder = Strings.Localize( UnscrambleText( "&@:\a\t\b\u0016#", "" ), 0, false );
				}
				else if ( kind == ThoughtKind.Tag ) {
					TextField.Placeholder = Strings.Localize( UnscrambleText( "YMJ^V'i\r'9\u0002\u001E\u0014,\u0017éøóóÖ\u0087äßÑ°«»®µ\u0089\u0088¸\u009Chi", "\u0096wt\u009AÀ·â" ), 0, false );
				}
				return false;
			} );

			TextField.WidthRequest = Width - 16;
			TextField.MarginLeft = 8;
			// The font comes from the brain's settings, sized no smaller than minFontSize.
			Font font = Font.FromName ( AppState.Current.ActiveBrain.Session.Settings.FontName ).WithSize ( Math.Max ( minFontSize, AppState.Current.FontSize ) );
			TextField.Font = font;

			TextField.HeightChanged += ( sender, e ) =>
			{
				textHeight = e.Height;
				// The check stops the dialog from resizing after it has been disposed.
				if ( !IsDisposed ) {
					UpdateHeight();
				}
			};

			hbox.PackStart ( TextField );

			buttonBox = new HBox { VerticalPlacement = WidgetPlacement.Center, MarginTop = 6, Visible = false };
			if ( Platform.IsMac ) {
				buttonBox.HeightRequest = ButtonSize;
			}
			vbox.PackStart ( buttonBox );

			Font smallerFont = hbox.Font.WithSize ( hbox.Font.Size * 0.8 );

			typeButton = new SmallButton { Font = smallerFont, MarginLeft = ButtonMargin, MinWidth = HalfWidth, WidthRequest = HalfWidth };
			buttonBox.PackStart ( typeButton );

			tagsButton = new SmallButton { Font = smallerFont, MarginRight = ButtonMargin, MinWidth = HalfWidth, WidthRequest = HalfWidth };
			buttonBox.PackStart ( tagsButton );

			// Without pro features the type and tags buttons are hidden and a hint with an upgrade
			// button takes their place in the row.
			if ( !App.ProFeaturesEnabled ) {
				tagsButton.Visible = false;
				typeButton.Visible = false;

				buttonBox.PackStart ( new HintLabel ( Strings.Localize( UnscrambleText( "«\u0086\u009EfOuqkOBZ\u0015\u00160 2-$\u0002\u0017.àïüßóôÙÝ", "" ), 0, false ) ) { MarginBottom = 2, MarginLeft = 5 } );

				var upgradeButton = new IconButton ( App.Resources.GetImage ( UnscrambleText( "\u000E\t\r-\u0004\u001Cíå¼ÝÅÔÅÁÓ³ä\u0098µ¾\u0081\u0088\u0087ÕSx~6oHJ", "àVÄ^K.\u0084Kfõ" ) ), ButtonStyle.Flat );
				upgradeButton.Pressed += delegate {
					App.ShowUpgrade ( null, false );
				};
				buttonBox.PackStart ( upgradeButton );
			}

			// The expand toggle row is shown only for the Normal kind, the only kind that can show
			// the buttons.
			toggleBox = new HBox { HeightRequest = ToggleRowHeight, Visible = IsNormalKind, MarginTop = 8 };
			vbox.PackStart ( toggleBox );

			toggleBox.PackEnd ( expandButton );

			expandButton.Pressed += delegate {
				Expanded = !Expanded;
			};

			// This call must come last, as it uses the text field, both boxes and the expand
			// button built above.
			UpdateExpandedState();
		}

		/// <summary>
		/// Uses the same XOR transform as Unscramble.
		/// </summary>
		private static string UnscrambleText ( string text, string key )
		{
			char seed = (char)( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[] chars = text.ToCharArray();
			for ( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}
			return new string( chars );
		}

		protected override double VerticalOffset {
			get {
				return -18;
			}
		}

		private void UpdateHeight()
		{
			// Height is text height, toggle row and bottom padding, plus a button row when
			// expanded; a 20 high field gives 50 off Mac and 52 on Mac, or 74 and 76 with buttons.
			bool showButtons = expanded && IsNormalKind;
			textHeight = Math.Max ( textHeight, MinTextHeight );
			float height = textHeight + ToggleRowHeight + BottomPadding;
			if ( showButtons ) {
				height += ButtonSize;
			}
			Height = height;
		}

		private void UpdateExpandedState()
		{
			string placeholder;
			// Buttons show only when expanded and the kind is Normal, so Type and Tag dialogs
			// never expand.
			bool showButtons = expanded && IsNormalKind;

			expandButton.Image = showButtons ? UIUtils.LoadImage( UnscrambleText( "", "" ), true ) : UIUtils.LoadImage( UnscrambleText( "", "i\u0006|V1Ô(hò®" ), true );

			UpdateHeight();

			if ( showButtons ) {
				toggleBox.MarginTop = Platform.IsMac ? 1 : 8;
			}
			else {
				toggleBox.MarginTop = 7;
			}
			buttonBox.Visible = showButtons;						// the entire hbox

			UIUtils.RunAfter ( 10, delegate
			{
				// With buttons shown the right padding is ButtonSize plus SideMargin, 28 off Mac
				// and 30 on Mac; otherwise SideMargin alone.
				TextField.RightPadding = showButtons ? ButtonSize + SideMargin : SideMargin;		// room on the right for the toggle
				return false;
			} );

			switch ( kind ) {
				case ThoughtKind.Tag:
					placeholder = Strings.Localize( UnscrambleText( "\u00124\u0005\u0007\u001D\u001E®Äüðý×ÏåÐÐ³ª¼¯Ì½\u0098\u0098\u008Bae`OCN~VS ", "ê\u000Bdûc" ), 0, false );
					break;
				case ThoughtKind.Type:
					placeholder = Strings.Localize( UnscrambleText( "", "\u0002ý&ìWOãO" ), 0, false );
					break;
				case ThoughtKind.Normal:
				default:
					placeholder = Strings.Localize( UnscrambleText( "\u000C&71\u000B\u000C\\:òâïáù÷ÂÞÍØ®¹ú\u008F\u008A\u0086\u0085\u0090\u0096rCuvG", "" ), 0, false );
					break;
			}
			// The extra hint text is added only when the button row is visible.
			if ( showButtons ) {
				placeholder = placeholder + UnscrambleText( "¸ã\u0086", "Rö®\u00A0\u008D\u0082!q" ) + Strings.Localize( UnscrambleText( "\u0005!.:2\u0003E1\u000BåæúðÈËÅÄß×²ã\u0091£\u0096\u009B\u0091¿\u0097hyg", "Sãâ'" ), 0, false );
			}
			UIUtils.RunAfter ( PlaceholderDelay, delegate
			{
				TextField.Placeholder = placeholder;
				return false;
			} );

			TextField.SetFocus ();									// give the text control the focus so that the user sees it
		}

		protected override void OnDialogShown ()
		{
			TextField.SetFocus();
		}

		/// <summary>
		/// Static fields get their values before any instance is built, although they are declared
		/// last.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger( Unscramble( "i\u001Exknhk\u007F*B7'=,'Èéïï·¬À½¾Í", "\u008D¶øW`-[©à\u0099" ) );
		private static readonly int BottomPadding = Platform.IsMac ? 14 : 12;
		private static readonly int SideMargin = Platform.IsMac ? 6 : 4;				// (vertical) margin
		private static readonly double ButtonMargin = Platform.IsMac ? 0 : 10;
	}
}
