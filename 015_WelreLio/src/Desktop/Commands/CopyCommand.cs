/*
 * Implements the Edit menu copy commands: a general copy whose availability, title and description
 * depend on what has focus, three commands that copy the editor's thought selection in other
 * formats, and one that copies a thought's link. The general copy tries the text editor first,
 * then the outline selection, then packs selected thoughts into a byte payload on the clipboard,
 * and otherwise hands off to the native copy. Decisions read shared static state on AppCommand
 * (active view, brain, current selection) and the CopyFeatures flags, so results follow focus and
 * can change between calls. User-visible strings pass through a local Decode routine before the
 * localization lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixlerio;
using Xwt;

using ClipboardData = System.Byte[];

namespace WelreLio.Desktop.Commands
{
	/// <summary>
	/// Copy thought menu command.
	/// </summary>
	[CommandId("Edit.Copy")]
	public class CopyCommand : AppCommand
	{
        /// <summary>
        /// One static logger is shared by all instances of the command; it is used for debug output
        /// in CanExecute and error output in OnExecute.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("ÃöÀîÁÛ¨¦á\u0092¸\u0097\u0080\u0086\u0096q&LypIJ\\]3i\r:,\u001A)\u001E\u0015\u0012çãð", ""));

        /// <inheritdoc/>
        public override bool CanExecute(CommandContext context)
        {
            // The checks below dereference ActiveView, Editor, Outline and several panels, so any
            // exception is logged at debug level and the method falls through to the default of
            // true.
            try
            {
                // With no active view none of the checks run, and the final return keeps the
                // command enabled.
                if (AppCommand.IsViewActive)
                {
                    // If editing text.
                    if (CopyFeatures.TextCopy && !AppCommand.ActiveView.IsOutlineMode)
                    {
                        // A link under the caret can always be copied
                        Ixlerio.Editing.TextRange range;
                        // In text mode a link at the caret enables copy even without a selection;
                        // the out range is only needed to satisfy the call and is not used here.
                        if (AppCommand.ActiveView.Editor.TryGetLinkAt(AppCommand.ActiveView.Editor.CaretPosition, out range))
                            return true;

                        // Editing text : allow copy only if there is a text selection
                        return AppCommand.ActiveView.Editor.Selection.Range.IsNonEmpty;
                    }

                    // If focus is in a search field, use the selection of that field.
                    if (AppCommand.ActiveView.SearchPanel != null
                        && AppCommand.ActiveView.SearchPanel.Field.HasFocus)
                    {
                        // When the search field has focus, only that field's own selection counts
                        // and the editor selection is ignored.
                        return AppCommand.ActiveView.SearchPanel.Field.TextSelection.Range.IsNonEmpty;
                    }

                    // If a floating editor window has the focus, use its title or body selection.
                    if (FloatingEditorWindow.Instance != null
                        && ((WindowFrame)FloatingEditorWindow.Instance).HasFocus)
                    {
                        // The window is read into a local once the instance is known to be
                        // non-null and focused.
                        FloatingEditorWindow window = FloatingEditorWindow.Instance;
                        // && binds tighter than ||, so this is (title focused and has title
                        // selection) or (body focused and has body selection). For example, a
                        // focused body with only a title selection gives false.
                        return window.IsTitleFocused && window.HasTitleSelection || window.IsBodyFocused && window.HasBodySelection;
                    }

                    // Keep the menu entry enabled when the thought list has a selection
                    if (AppCommand.ActiveView.ThoughtList != null
                        && AppCommand.ActiveView.ThoughtList.HasSelection)
                    {
                        // A thought list selection enables copy here, even though OnExecute
                        // decides separately how that copy is carried out.
                        return true;
                    }

                    // If nothing is selected in the outline do not enable this command
                    if (AppCommand.ActiveView.IsOutlineMode && AppCommand.ActiveView.Outline.Document.Selection.Text.Length < 1)
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at debug level only and are not rethrown, so a broken check
                // leaves the command enabled.
                Log.Debug(
                    WelreLio.Sys.Logging.LogFormatter.Format(
                        Decode("ÕÄÄÞÊÖ¨ªô¾\u009A\u008A\u0095\u0087\u008Aobz;KG\u0010tQ55\u00105\u000C\u0005\u000E\u0018\u0019ªÈó÷åßËÖÉ·¯ëø", "") + string.Format("{0}", ex)
                    )
                );
            }
            // Reached with no view, in outline mode with selected text, when no branch matched, or
            // after an exception.
            return true; // by default allow copy command
        }

        /// <inheritdoc/>
        public override string GetTitle(CommandContext context)
        {
            // Titles are tried in order: thought count, then link under the caret, then text with
            // or without header text, then the base title.
            if (AppCommand.IsViewActive)
            {
                // Copying thoughts: the title tells how many thoughts are copied
                if (AppCommand.HasBrain &&
                    !AppCommand.ActiveView.IsOutlineMode &&
                    FloatingEditorWindow.Instance == null &&
                    CopyFeatures.ThoughtCopy)
                {
                    // Thought-count titles apply only to the default and main menu sources; any
                    // other source skips to the link and text titles.
                    if (context.Source == CommandSource.Default || context.Source == CommandSource.MainMenu)
                    {
                        // The count drives the choice between three title forms: none selected,
                        // one selected or many selected.
                        int count = AppCommand.CurrentSelection.ThoughtIds.Count;
                        // With nothing selected, the title names the active thought instead,
                        // wrapping its name between two decoded fragments.
                        if (count == 0)
                        {
                            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Pluralize(0, Decode("J\u007FzsDBW\u0014\u0004,&\"s'\u0004\u0002\0ÔïáàûËÞ", "ük+uÔ\u0019\u0086")), 0, false) +
                                Decode("üÁ", "H6%9Æ\tê") +
                                AppCommand.CurrentSelection.ActiveThought.Name +
                                Decode("R", "wÊ\u0094Ïm\u0018O");
                        }
                        if (count == 1)
                        {
                            // Single cannot throw here because the count is exactly one; the name
                            // is looked up through the brain by id rather than taken from the
                            // active thought.
                            string name = AppCommand.Brain.GetThoughtInfo(
                                    Enumerable.Single<Guid>(AppCommand.CurrentSelection.ThoughtIds)
                                ).Thought.Name;
                            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Pluralize(1, Decode("ãÈÃØÝ\u00AD®ÿ\u009D»\u008F\u0099Ú¸lzhLwIXSS6", "\u0097Z\"·\u00814\u0095ÊüûßÈÖîÆ««¤Ï±ôë¯»Õþ¨ÏìÐßÐÌû÷óÇÚï ó©ù¤£¤¥§ ¥¥¡¦à¯¨«ú×Ç\u00AE³ðìïõÇÙïïÿÖÞË\u00B1àÇûîã°¦ÐÅû÷ó")), 0, false) +
                                Decode("ÂË", "\r_\u0010fø;C") +
                                name +
                                Decode("Ë", "Ø\u0005¾MPÆ\u0092");
                        }
                        // For two or more the count is passed as the format argument; for example,
                        // 5 selected thoughts give Pluralize(5, …) with "5".
                        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Pluralize(count, Decode("Gd\u007FtAIJ\u001By'#%v\u001C\t\u001D\r/êæåðöÑ", "^t\u0014U²»a\u001D#=\u009A£b")), new string[] { count.ToString() }
                        );
                    }
                }

                // Editing text with a link under the caret and no text selection
                Ixlerio.Editing.TextRange range;
                // The link title is used only when the editor has no selection, so a text
                // selection takes precedence over a link for the title, while CanExecute accepts
                // either one.
                if (!AppCommand.ActiveView.IsOutlineMode &&
                    CopyFeatures.TextCopy &&
                    AppCommand.ActiveView.Editor.TryGetLinkAt(AppCommand.ActiveView.Editor.CaretPosition, out range) &&
                    !AppCommand.EditorSelection.Range.IsNonEmpty
                )
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("W~\u007FuBCH\u0017\u0001)!%$r\u000F\f\b\n,íéìûÝÜìÜ\u009D¢\u0097\u0087çÜÚÝÞß\u008Eîøûúø\u009Cý¤§®ãâ¯µ\"", "h{6^Ã5r\u0001;?"), 0, false);

                // Editing text
                if (CopyFeatures.TextCopy &&
                    !AppCommand.ActiveView.IsOutlineMode)
                {
                    // A non-empty header text switches to a different text-copy title.
                    if (!string.IsNullOrEmpty(
                        AppCommand.ActiveView.Editor.HeaderText
                    ))
                    {
                        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("\0%<5>\u0008\tZ:öýñôöÈÉÝÎï\u008B\u00A0¦¤¥\u009F\u0086\u0098b`bssP", "æË\u007F\u0011$"), 0, false);
                    }
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("ÊÂÍþü¡²Ì½£»¡\u00ADò±¨\u00AB³õÐÝÙÁÉæèåµÑ®|yt\u007FuqruvxwIFFäècÁ¯»¦åÐÓì÷ÕíÅÕá", "»¤Y\rÁ_¦2Ûb"), 0, false
                            );
                }
            }
            // Outline mode, disabled features and no active view all end here.
            return base.GetTitle(context);
        }

		/// <inheritdoc/>
		public override string GetDescription(CommandContext context)
        {
            // The description follows the same order as the title, but the thought branch has no
            // special cases for zero or one.
            if (AppCommand.IsViewActive)
            {
                if (AppCommand.HasBrain &&
                    !AppCommand.ActiveView.IsOutlineMode &&
                    FloatingEditorWindow.Instance == null &&
                    CopyFeatures.ThoughtCopy)
                {
                    // Only the default and main menu sources get the thought-count description.
                    if (context.Source == CommandSource.Default || context.Source == CommandSource.MainMenu)
                    {
                        // The count here comes from Workspace.Current.Selection, whereas the title
                        // uses AppCommand.CurrentSelection.
                        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Pluralize(Enumerable.Count<Guid>(Workspace.Current.Selection.ThoughtIds),
                                Decode("\u007F,'<91\u0002C1\u001Fëý¾ÔñÕÕçÒ®½¨¾©", "\u0017ìUâªø ü@")), 1, false);
                    }
                }

                Ixlerio.Editing.TextRange range;
                // The link description applies under the same conditions as the link title: text
                // mode, a link at the caret and an empty editor selection.
                if (!AppCommand.ActiveView.IsOutlineMode &&
                    CopyFeatures.TextCopy &&
                    AppCommand.ActiveView.Editor.TryGetLinkAt(AppCommand.ActiveView.Editor.CaretPosition, out range) &&
                    !AppCommand.EditorSelection.Range.IsNonEmpty)
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "c¾ÝÏ(¶\u0084rÖ¢Ú}*ÂÖØÁ"), 1, false);

                if (CopyFeatures.TextCopy &&
                    !AppCommand.ActiveView.IsOutlineMode)
                {
                    // As in GetTitle, the header text chooses between two text-copy descriptions.
                    if (!string.IsNullOrEmpty(AppCommand.ActiveView.Editor.HeaderText))
                        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("\u0083ëûøû\u008bÃ¥£\u00AD§\u00A2\u007Fu4\u0093\u008AÄÅí»ìÅÀèÝß½×Ä¼¶ÈÔÙ²¤oqqJLUp``sc¿¹¿³úÝÉÝÕâæèäÙèã\u009Cj~`yqw\u0085v\u008A¾ÅËîâßÇÔíìç¶À¤¼Ãííäââà±Ì¿æùöûÅÑÇäÒ¥ÌÅÊÓÕÏÊôúíÆ»¿\u00B1å£\u0095\u0089\u009A\u0081\u008A\u008E~\u0089\u0080wwwrswmeep;EVH[_TeaiizC\u0010AI\u0011\u0017PD82:K:9'-iqlr\u0096²Ù\u009BºÚÅØâêÀ³±¼¹³¹¯»°¶Äk,9ÝÉÏËÖô¿\u0099ÝØÆÙãèù·¢ÁÂÂÎØÏÐÒÊ¢«¯º¾³³%)\u0016\u0004#,*l[ebea¦¨¬·tzrup  ~und rû«¯©ª¨ «¯§¨©ª¡¥¤«¿ä¶éí{fdPpjc|_rkuvUQPRI[V\u001EÁòòýøôÞÏÈìÓìñæñ\u00A0¥ºµñòíìðîîù߆^I}L]BJFsXB\u0012:8\u0011\u001B&Ë£¢¡zqtkoz{zFHPVÙÛÐÝÝÏØãýÔêåîï¢\u008CªÂÂÈǽ¯yÇÓËÖÐÚ", "øf\u00AD¶ºÉ¨\u008E"), 1, false);

                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("rWR+,:?L,\u0014\u001E\n«ÏüêØîÝÙÐ\u008A¤¦¼", "2;%\u009E¥\u001Dáà"), 1, false
                    );
                }
            }
            // Any case not matched above uses the base description.
            return base.GetDescription(context);
        }

        /// <summary>
        /// XORs each character with a mask. The seed is the sum of the key's first four characters
        /// cut to 16 bits, and character i uses (seed + 7*i) mod 255, so each mask lies in 0..254
        /// and only the low eight bits change. For example, four key characters summing to 300 give
        /// mask 45 at position 0 and mask 52 at position 1. The output has the same length as the
        /// input, and applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the modulo reduces only the mask, which is computed
                // in int before the XOR.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Stamps the export package with the current brain's base URL; OnExecute calls it before
        /// ToBytes.
        /// </summary>
        public static void SetSourceUrl(WelreLio.Core.Model.Transfer.ThoughtPackage package)
        {
            package.SourceUrl =
                BrainLinks.GetBaseUrl(AppCommand.Brain);
        }

		/// <inheritdoc/>
		protected override void OnExecute(CommandContext context)
        {
            // Check if the editor handles the copy (we're attached to an edited item).
            BrainView _tbview = AppCommand.ActiveView;
            // A null view skips the editor and outline paths; the thought path below also needs an
            // active view.
            if (_tbview != null)
            {
                // If the editor declines the copy (TryCopy returns false), execution falls through
                // to the thought copy and then the native copy.
                if (_tbview.IsEditing == true)
                {
                    if (_tbview.Editor.TryCopy())
                    {
                        return;
                    }
                }
                else
                {
                    // Outside editing, outline mode copies the outline's selected text as plain
                    // text and stops there.
                    if (_tbview.IsOutlineMode)
                    {
                        // Copy the outline selection as text.
                        Clipboard.SetData(
                            TransferDataType.Text,
                            _tbview.Outline.Document.Selection.Text,
                            true
                        );
                        return;
                    }
                }
            }
            // The thought copy runs only when a brain is loaded, a view is active, the feature is
            // on and the view allows copying thoughts.
            if (AppCommand.HasBrain &&
                AppCommand.IsViewActive &&
                CopyFeatures.ThoughtCopy &&
                AppCommand.ActiveView.CanCopyThoughts)
            {
                // Copy support for multiple thoughts
                if (context.Source == CommandSource.Default || context.Source == CommandSource.MainMenu)
                {
                    // Export, serialization or clipboard failures are caught so the user sees a
                    // status bar error instead of an unhandled exception.
                    try
                    {
                        // Load thoughts to copy
                        List<Guid> thoughtIds;
                        // An empty selection falls back to the active thought, so exactly one id
                        // is exported in that case.
                        if (Enumerable.Count<Guid>(AppCommand.CurrentSelection.ThoughtIds) > 0)
                            thoughtIds = new List<Guid>(AppCommand.CurrentSelection.ThoughtIds);
                        else
                        {
                            thoughtIds = new List<Guid>();
                            // The active thought is cast to Entity to read its Id.
                            thoughtIds.Add(((WelreLio.Core.Model.Entity)AppCommand.CurrentSelection.ActiveThought).Id);
                        }

                        // Only the Item of the export result is used as the package to serialize.
                        WelreLio.Core.Model.Transfer.ThoughtPackage
                            package = AppCommand.Brain.ExportThoughts(
                                thoughtIds,
                                false).Item;

                        // The source URL is set on the package before it is turned into bytes.
                        SetSourceUrl(package);

                        // Set the transfer payload
                        ClipboardData thoughtData = package.ToBytes();

                        // Apply to clipboard
                        Clipboard.SetData(DesktopApp.ThoughtsDataType, thoughtData, true);

                        // The status message starts with the exported id count; for example, three
                        // thoughts give "3" followed by a decoded separator and the localized
                        // text.
                        var thoughtCopiedMessage =
                            WelreLio.Core.Notification.Create(thoughtIds.Count.ToString() +
                                Decode("\u0082", "p\u0092`?\u00947k\n0") +
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("@qhQHWR\u0010\0(:.O+\0\u0006\u0004ÐãýìÇÏÚ", "uÝ\u009F\u001AS\\"), 0, false),
                                AppCommand.Brain.Id,
                                AppCommand.Brain.Owner.UserId,
                                WelreLio.Core.Notification.Category.ClipboardCopy,
                                WelreLio.Core.NotificationPriority.Normal
                            );

                        // Notify to status bar
                        DesktopApp.StatusBar.Show(thoughtCopiedMessage);
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged as an error and its message shown in the status
                        // bar; it is not rethrown.
                        Log.Error(
                            WelreLio.Sys.Logging.LogFormatter.Format(
                                Decode("í×ÕØ´¿»¶\u008EÇ\u0099\u009D\u0095hn2zOWW\\R$pq#o\u001B", "´¾±\u0083\u0004³Q"), new object[] { ex })
                        );
                        DesktopApp.StatusBar.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("£\u0090\u008Fwju|\u000EbJ\\Hm\t>(&2\u0005\u001B\u000EåáäÒì×ÃÁ", "ì\u00AD`óçÎ[\"ë\"\u0098z"), 0, false), ex.Message);
                    }
                    // Returning after the thought path, whether it succeeded or failed, keeps the
                    // native copy below from also running; any other source falls through to it.
                    return;
                }
            }

            // Otherwise fall back to the native copy
            DesktopApp.NativeEdit.Copy();
        }

        /// <inheritdoc/>
        public override bool IsCheckable {
            get
            {
                // The command never shows a checked state.
                return false;
            }
        }
    }

	/// <summary>
	/// Abstract command to copy thought to clipboard.
	/// </summary>
	public abstract class CopyThoughtAsCommand : AppCommand
	{
		/// <inheritdoc/>
		public override bool IsVisible(CommandContext context)
		{
			// The copy-as entries are hidden, not merely disabled, whenever they cannot run.
			return CanExecute(context);
		}
		
		/// <inheritdoc/>
		public override bool CanExecute(CommandContext context)
		{
			// Short-circuit order matters: ActiveView is read only after IsViewActive. The entries
			// need a non-empty selection targeting a thought and an empty header text, the
			// opposite of the header-text case in CopyCommand.
			return
                AppCommand.IsViewActive &&
                CopyFeatures.TextCopy &&
                AppCommand.ActiveView.Editor.Selection.Target.IsThought &&
                (
                    AppCommand.ActiveView.Editor.Selection.Range.IsNonEmpty &&
                    string.IsNullOrEmpty(
                        AppCommand.ActiveView.Editor.HeaderText
                    )
                );
		}
	}
	
	/// <summary>
	/// Copy thought as a markdown menu command.
	/// </summary>
	[CommandId("Edit.CopyAsMarkdown")]
	public class CopyAsMarkdownCommand : CopyThoughtAsCommand
	{
		/// <inheritdoc/>
		protected override void OnExecute(CommandContext context)
		{
            // Does no checks of its own; CanExecute has already gated the active view and the
            // selection.
            AppCommand.ActiveView.Editor.CopyAsMarkdown();
		}
	}						

	/// <summary>
	/// Copy thought as a text menu command.
	/// </summary>
	[CommandId("Edit.CopyAsText")]
	public class CopyAsTextCommand : CopyThoughtAsCommand
	{
		/// <inheritdoc/>
		protected override void OnExecute(CommandContext context)
		{
            // Like the markdown variant, this only forwards the copy to the editor.
            AppCommand.ActiveView.Editor.CopyAsText();
		}
	}
	
	/// <summary>
	/// Copy thought as a source menu command.
	/// </summary>
	[CommandId("Edit.CopyAsHTMLSource")]
	public class CopyAsHtmlSourceCommand : CopyThoughtAsCommand
	{
		/// <inheritdoc/>
		protected override void OnExecute(CommandContext context)
		{
            // Like the other variants, this only forwards the copy to the editor.
            AppCommand.ActiveView.Editor.CopyAsHtmlSource();
		}
	}

	/// <summary>
	/// Copy local belleren menu command.
	/// </summary>
	[CommandId("Edit.CopyLocalThoughtURL")]
	public class CopyLocalThoughtUrlCommand : AppCommand
	{
		/// <inheritdoc/>
		public override bool CanExecute(CommandContext context)
		{
			// Enabled whenever a brain is loaded, without checking what the active entity is.
			return AppCommand.HasBrain;
		}
		
		/// <inheritdoc/>
		public override bool IsVisible(CommandContext context)
		{
			// Visibility uses the same single condition as CanExecute.
			return AppCommand.HasBrain;
		}

		/// <inheritdoc/>
		protected override void OnExecute(CommandContext context)
		{
			// Cast, URL and notification failures are all reported in the status bar; nothing is
			// logged here.
			try
            {
                // Casting through object compiles for any entity type; an active entity that is
                // not a Thought throws InvalidCastException at run time, and the catch below
                // handles it.
                WelreLio.Core.Model.Thought thought = (WelreLio.Core.Model.Thought)(object)AppCommand.ActiveEntity;

				// The URL is built from the brain's base URL, the same value SetSourceUrl stores
				// on copied packages.
				Clipboard.SetText(AppCommand.Brain.GetThoughtUrl(thought, BrainLinks.GetBaseUrl(AppCommand.Brain), true));
				// The thought's name is passed as the format argument of the localized
				// confirmation text.
				WelreLio.Core.Notification notification = WelreLio.Core.Notification.Create(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ºÛê¾ãÝÜÆÌüõÐÓâçàÕÌ×ÔåâúÊÎáßÐÍîìýãîæ÷çòùíøô¸ìÂüÁ¿¼ÀÊ¡°²À±¸»Ë¥í¥±\u009Aäåîæñ·«¦«Û¿þ÷Àâü¸Ô¨ÉÑÀ¸¼²¼®¼¾¼ÃºÛè\u001B:(ìÂÌÃ¶»¨²Ó¹ÆÒöò«¹ÜÍÐÀÍùÙñåñ,U+2.WuqoN@KJ09HB?V16]VL::[\\Y1.#rpsi¢¢±»ζ\u00A0ÅÅÇ½¾ÊèëàÒÏÉÇÑ°ÍæË@UZä×ÖÅÏ£ÏêõðÒÓÔ%+*ÎÍÀÊ¬¬ÙÜÒÓ\u0090É¡¡©¨¨¡¯±¶¼«£¢¤s00ÇÈµ·¿¬³×øõÞà×³Û¼·7JÇÈéíç¯àÓúêáä¿ñÚÂÏ·×³\u00AD¯â°ÌÉÂÙºÀÀ¡ ²ÿä×É»Ïô¿¼ÄÔÑÚÜÊÂ¼Ù©]T¯¤¸®§Ì§¹º±±©Êº¸¶±ÏÒæáìÞäïκ·////¹¹³¬¨¤¨±«¼ÔÜäÎ\u009B\u009B¼¼½·½¸¾³³¡¨¶©õß¾ÍÞòÎÛÆÝù\u0094óëÅÄªª©«çÕæãÖÓæÈÊÈìÍÉÃÒÑã¢ô¶Ù¤¤ â¤¨ ñòòØÈÐü¬ªÊ´¨·÷Ù©É³çÖÅÐ©¯º£¹êüâ¿Ð¢²¼ì¾øÐÕÜÅäéâÐ´¿è³ù«­«·¡¡ÄÛÅçåÑÁÝÕÒíìÖÙÙÆô)Ñú¼³×°Ò¶WO[r]Qpqs¼·Ä»¨¨¡¢Æý«þÒïôèÞÕíìâçÉÊÔÑõÙÓØÀÙÈÆÈ°±¿«¬û\u001BV^«¶¤©¨´ÕÃëÛÍàð\u00A0ö¶\u00ADäÄð³¥¶¦@Õè·±Ò¶æÛÚÉúò½!ÑÃÁÈÀÙ¿±Ë¥Æ\\Ybláö®äµ¾ÚÊØÕÓØÈ²§³®®Ìçù©«´¨r~~qzzo{~sy{x~ymn¤\u009E¢¤¡±ÌÙÖÙéÅò¤¤¦®¦ÐÊÉØáÙÕßÒÔ'ÆÄµÉß¶£§eÔïåÞÛýî»\u009C©ÄÅÒÔÓÔÙÓÓÜîÙÁÅ√ÅÅð´îÚÿÜù¡¨¨·¡°³±ÇÕÐÐ£ ÏÉÉÓÒÙÌÌ»³ÏÒòÈÍ¿«ÖÊÈÕÜÉÊÈÙÎ×ÒËÉÅÛîîûÓÕÐÍÆ´´ïÏÏ´Ã±¹¼RaeZlno\u0095¡\u00A0\u009Aññä¼½¿·¬¼¹¸ÛÑæèØûß×÷í¾£©ç½»±\u00A0¥¤ðòðóË®¯¹ÝÞ¥³ÿöòòÉ·ÍÑÑÊ8@;iaWQ\"?51¿º¾ÁÀÉãåçÓâËÍ¿ÊÈÌÀÌ×ÀÀ¾¿èéãåù!#¯±ëòëãéüÜáß¼Â×ÈÒµ¡³ ×ÕÎÌŪØÐÕ\u009E²¥ÖÛýãÚçÌÁ½ÅÆÆÂÄÃªÓÓÈÃÆ±¼¸¼ÁòàÝ`ÑáçäÞÇå¿³¯µ­­­¨öâÎï÷ÿø¡ÓÛÏÇÍÉÎÍÇ³ÿ÷ñîêðËÚÏËÓÇÉÈ»¸Â¾½¤ §¯ª§ÝÞá¦ÒÃ¦°¨¦¤£j%+ùðïù·¿¶stqw|xfu~tuvrrqú¹·¼°²²©§¦©ÑÏÊËâÛãÑÐÒÑÍÏÐÞÙÚáÛÕàÙãÛáÔÍÚÍÐÝÚÖÜÏóç×æÈÊρ͛²qcin¿ÀÆÈ³¬²²¼¼«¾°½Ë", "èéDm\u0081°Ñ\u0003"), new string[] { thought.Name }),
                    AppCommand.Brain.Id,
                    AppCommand.Brain.Owner.UserId,
                    WelreLio.Core.Notification.Category.ClipboardCopy,
                    WelreLio.Core.NotificationPriority.Normal);
				// The confirmation shows only after the clipboard text has been set.
				DesktopApp.StatusBar.Show(notification);
			}
			catch (Exception ex)
			{
                // The localized error title is shown together with the exception message.
                DesktopApp.StatusBar.ShowError(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                        "\u008D¢½¦½\u0084\u008Fß½dnz;_LZHlW)833\u0016,\u0002\u0005\u0011÷", "\u0099Å7Éì²"), 0, false), ex.Message);
			}
		}

        /// <summary>
        /// Uses the same algorithm as CopyCommand.Decode; that one is private, so this class keeps
        /// its own copy.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
	}
}
