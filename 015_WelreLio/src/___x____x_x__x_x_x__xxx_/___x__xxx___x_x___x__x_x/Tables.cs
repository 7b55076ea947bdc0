/*
 * Defines commands for table and notes themes, notes display toggles and checks on the current
 * item; each command class carries a string id in the `__xx_____xx____x__xx__xx` attribute. The
 * export commands open a save dialog on the desktop with a timestamped file name and write a theme
 * string with File.WriteAllText. The import command reads the chosen file and passes its text on
 * only if the read succeeded. NotesThemeCommand sends its execute override to ExecuteThemeAction
 * and shares the extension, filter, logger and editor with its subclasses. CurrentItemCommand and
 * its subclasses stack bool checks: each calls base first, then adds conditions on CurrentItem.
 */
using System;
using System.IO;
using Xwt;
using WelreLio;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
	//Tables

    [__xx_____xx____x__xx__xx("TableTheme.Export")]
	public class ExportTableThemeCommand : __xxx___xx__xx___xxxxxx_
	{
		/// <summary>
		/// Nothing is fetched or written until the dialog is confirmed, so cancelling has no side
		/// effects.
		/// </summary>
		public override void _xxx_xxxx__xxxx_xx__x()
		{
			// The dialog title comes from GetText with a decoded key, 0 and false.
			var dialog = new Xwt.SaveFileDialog(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("XJK]WXh\u001959\u000E\u000C$\u001F\u001Bèé½ßÙØÀÄÉ\u0090ª°µ\u0085´\u009A\u008C\u0090aM{uE", "ã>Ê/:\u0019-"), 0, false))
			{
				// The initial name is a decoded prefix, the current local time in a decoded
				// format, a one-character separator, and the extension in the static
				// `_xx__x____xx_x_x_x_x___x`.
				CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
				InitialFileName = Decrypt("W\u007FkuE\n", "F\u0019?e\u0012Nº¬\u001CkË©m") + DateTime.Now.ToString(Decrypt("*#\u0018\u0011B;0©ïö", "²\u000EÇÊI\u008A")) + Decrypt("}", "g«\u0001?¦¿Þã6") + __xxx___xx__xx___xxxxxx_._xx__x____xx_x_x_x_x___x
			};
			// Only one filter is added, so index 0 below is always that filter.
			dialog.Filters.Add(new FileDialogFilter(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("", "ç\"`yÅý¿a\u0006\u0092âöd"), 0, false), __xxx___xx__xx___xxxxxx_.___x____xx____x___xx_));
			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			
			// Xwt's Run returns false when the user cancels, which skips the write entirely.
			if (dialog.Run())
			{
				var fileName = dialog.FileName;
				// The theme string is read only after confirmation, so a cancelled export never
				// calls `___xxxxx_______xx_xxx`.
				var theme = _xxx_x____x_xxxxxxx__.___xxxxx_______xx_xxx();
				
				try
				{
					// WriteAllText creates the file or overwrites an existing one.
					System.IO.File.WriteAllText(fileName, theme);
				}
				catch (System.Exception ex)
				{
					// Any exception is caught, so a failed write never reaches the caller; the
					// decoded message plus the exception text goes out with an empty argument
					// array and the number 125.
					__xxx___xx__xx___xxxxxx_.__xx____x__xxx_x_xxxx_._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decrypt("²\u0097ukj5rL^\u0011OM/91{6\u0008\u0012\u001B\u001BÑäö÷ÄìÆ×Ñ«¬ü\u009A\u0095\u0095\u009C\u0090\u0092p_z|MB\u000EASc.8+4F\u000C\u0007[ÈÚßÙ¤¯", "") + string.Format("{0}", ex), new object[] { }), 125);
				}
			}
		}
        /// <summary>
        /// Turns an encoded string back into text by XOR; the same call also encodes, because XOR
        /// with the same mask undoes itself. The key is the sum of the first four chars of keyText,
        /// so keyText needs at least four characters or indexing throws. Since % binds tighter than
        /// ^, char i is XORed with (key + i*7) % 255, so only the low byte changes. Example:
        /// keyText "ABCD" gives key 65+66+67+68 = 266, so mask 11 for i = 0 and 273 % 255 = 18 for
        /// i = 1. An empty encoded string returns empty.
        /// </summary>
        static string Decrypt(string encoded, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] data = encoded.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ (key + i * 7) % 0xff);
            return new string(data);
        }
    }


    [__xx_____xx____x__xx__xx("TableTheme.ClearAttributes")]
    public class ClearTableThemeAttributesCommand : __xxx___xx__xx___xxxxxx_
	{
		/// <summary>
		/// Forwards straight to `____xx_x__x_x___x_x__` with no check or confirmation.
		/// </summary>
		public override void _xxx_xxxx__xxxx_xx__x()
		{
			_xxx_x____x_xxxxxxx__.____xx_x__x_x___x_x__();
		}
    }

	//Notes

	public class NotesThemeCommand : _xxxxxxx_x__xxxx___xx
	{
		/// <summary>
		/// True only while the shared editor static (the same one NotesEditor reads) is non-null. A
		/// null context passes; otherwise its `_x_x__x_xx__x_x_xx_xx___` byte must be non-zero.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => _xxxx_x_xx___xx_x_xxx___._x_x_x__x___xxxxx_x_xxxx != null && (context == null || context._x_x__x_xx__x_x_xx_xx___ != (byte)0);

		/// <summary>
		/// Ignores the context and runs the subclass's ExecuteThemeAction.
		/// </summary>
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context) => ExecuteThemeAction();
        /// <summary>
        /// The same decoder as in ExportTableThemeCommand. Each class keeps its own private static
        /// copy, and this one serves the static field initializers below.
        /// </summary>
        static string Decrypt(string encoded, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] data = encoded.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ (key + i * 7) % 0xff);
            return new string(data);
        }

        /// <summary>
        /// Does nothing here; each notes theme subclass overrides it with its action.
        /// </summary>
        public virtual void ExecuteThemeAction()
		{
		}

		public override bool _x____xx_xxx_xxxxx___xx => false;

		public override bool __xx_xx_____x_x_xxxx__x => false;

		/// <summary>
		/// An instance initializer, so the service is read from the static
		/// `__x___xx___x_xx___x_x__` each time a command object is built.
		/// </summary>
		protected readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx messageService = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__;

		/// <summary>
		/// Created once, when the type initializes, under a decoded name, and shared by all notes
		/// subclasses.
		/// </summary>
		protected static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decrypt("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ8íäýöðÁß\u009Dô®¼ª¥\u0089\u008C\u008E\u009F\u009CBgb{|JOpX3\"", "÷;Ûô\u0083í°#\u00867h"));
        /// <summary>
        /// Static initializers run in text order, so this must stay above NotesThemeFilter, which
        /// reads it. Moving it below would let the filter read null. Both fields are public and
        /// writable.
        /// </summary>
        public static string NotesThemeExtension = Decrypt("Ò°¾¨´º", "");
        /// <summary>
        /// On macOS the filter is the bare extension; elsewhere a decoded two-char prefix goes in
        /// front of it.
        /// </summary>
        public static string NotesThemeFilter = WelreLio.Common.ClientInfo.IsMacOS ? NotesThemeExtension : Decrypt("\u0011l", "") + NotesThemeExtension;


        /// <summary>
        /// Re-read on every access, so it reflects the current static value rather than one
        /// captured value.
        /// </summary>
        public _______x_x_x_x_xxx_xx_x_ NotesEditor => _xxxx_x_xx___xx_x_xxx___._x_x_x__x___xxxxx_x_xxxx;
	}

	[__xx_____xx____x__xx__xx("NotesTheme.Copy")]
	public class CopyNotesThemeCommand : NotesThemeCommand
	{
		/// <summary>
		/// Dereferences NotesEditor without a null check.
		/// </summary>
		public override void ExecuteThemeAction() => NotesEditor.____x___xxxx_x__x_xx_x_x();
	}

	[__xx_____xx____x__xx__xx("NotesTheme.Paste")]
	public class PasteNotesThemeCommand : NotesThemeCommand
	{
		/// <summary>
		/// Replaces the base check instead of calling it, so the context byte is ignored. The ?.
		/// makes the result false when there is no editor, and otherwise it depends on
		/// `_x__xxx_xx__xxxxxx___x_()` returning non-null.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => NotesEditor?._x__xxx_xx__xxxxxx___x_() != null;

		public override void ExecuteThemeAction() => NotesEditor.___xx____x______xx_x_xx_();
	}

	[__xx_____xx____x__xx__xx("NotesTheme.PasteColors")]
	public class PasteNotesThemeColorsCommand : NotesThemeCommand
	{
		/// <summary>
		/// Uses the same condition as PasteNotesThemeCommand, so both paste commands are enabled
		/// together.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => NotesEditor?._x__xxx_xx__xxxxxx___x_() != null;

		public override void ExecuteThemeAction() => NotesEditor.____xxxxx_x_x___xx_xx_();
	}


    [__xx_____xx____x__xx__xx("NotesTheme.Export")]
    public class ExportNotesThemeCommand : NotesThemeCommand
	{
		/// <summary>
		/// Follows the same steps as the table export, but takes the theme from NotesEditor and
		/// writes failures to the shared Logger.
		/// </summary>
		public override void ExecuteThemeAction()
		{
			var dialog = new Xwt.SaveFileDialog(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("", ""), 0, false))
			{
				// The start folder is the desktop. The name is built like the table export's, but
				// ends with NotesThemeExtension.
				CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
				InitialFileName = Decrypt("\u0094º¬°\u0086Ç", "xPµI\u001AX/Æ") + DateTime.Now.ToString(Decrypt("NG<5~\u0017,E\u000B\u0012", "")) + Decrypt("\u0081", "\u001FÝW[¤d,í(*h\u009D\u008B") + NotesThemeCommand.NotesThemeExtension
			};
			// Uses the same NotesThemeFilter as the import dialog, so exported files match what
			// import shows.
			dialog.Filters.Add(new FileDialogFilter(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("", ";\t¦ç{¯Y"), 0, false), NotesThemeCommand.NotesThemeFilter));
			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			
			if (dialog.Run())
			{
				var fileName = dialog.FileName;
				// Read only after confirmation, and again without a null check on NotesEditor.
				var theme = NotesEditor._x__xxx__xx_x_x_xx__x_x();
				
				try
				{
					System.IO.File.WriteAllText(fileName, theme);
				}
				catch (System.Exception ex)
				{
					// The exception is logged with the number 102 and not rethrown, so no user
					// message is shown for a failed export.
					NotesThemeCommand.Logger._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decrypt("", "'wö3RÙà¥×Ò\u0002") + string.Format("{0}", ex), new object[] { }), 102);
				}
			}
		}
        static string Decrypt(string encoded, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] data = encoded.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ (key + i * 7) % 0xff);
            return new string(data);
        }
    }

    [__xx_____xx____x__xx__xx("NotesTheme.Import")]
    public class ImportNotesThemeCommand : NotesThemeCommand
	{
		/// <summary>
		/// The editor is changed only when a file was chosen and read without an exception.
		/// </summary>
		public override void ExecuteThemeAction()
		{
			// OpenFileDialog with Multiselect off, so FileName holds the single chosen path.
			var dialog = new Xwt.OpenFileDialog(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt(")\u001D\u001Aîæ÷¹ÐÊØÖÉ\u0095\u00A0ª»¸Ê¢\u009F\u0089nz{XrPNAj4>\"0\u001A\n\u0006\u0014", "Õ¥óý*AÏP!"), 0, false))
			{
				CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
			};
			dialog.Filters.Add(new FileDialogFilter(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("cGTP,-\u007F\u00160\u0012\u0008\u0007/êìýò°ëÃÇß²\u009B»¯±\u0081\u00AD\u009B\u0095dLje~VBBM)( ", ""), 0, false), NotesThemeCommand.NotesThemeFilter));
			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			
			if (dialog.Run())
			{
				var fileName = dialog.FileName;
				// Null marks a failed read; it stays null if ReadAllText throws.
				string themeText = null;

				try
				{
					themeText = System.IO.File.ReadAllText(fileName);
				}
				catch (System.Exception ex)
				{
					// Shows the user a title and a message formatted from GetText with 1 and the
					// file name as its single argument.
					messageService.__xxx__x__x___xxxx_x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("", "ÏLÇ»ë\u000C\u000E"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decrypt("ÃçôðÌÍ\u009FöÐ²¨§\u008F\u008A\u008C\u009D\u0092ÐO`dtP]`EQ' 67", "ÉÙD\u009FúëOÍã \u007F"), 1, new string[]
					{
						fileName
					}
					));
					// Also logs the path and the exception text with the number 134.
					NotesThemeCommand.Logger._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decrypt("", "") + fileName + Decrypt("uy\u0006\u0015\u0001\u0018\\çãâó¿ÑÅÑÕâ½¢®·\u008B\u008BÓ\u008Em)yznJ^G\u001A/';3.D\u0018\u0006\0ìâ®óõÏÏ\u008B²", "\\\u0082/D*-") + string.Format("{0}", ex), new object[] { }), 134);
				}

				// An empty file yields "", which is not null and is still passed on.
				if (themeText != null)
				{
                    // Reads the same static that NotesEditor exposes.
                    _xxxx_x_xx___xx_x_xxx___._x_x_x__x___xxxxx_x_xxxx.__xx_______xx_xx_x__x_x(themeText);
				}
			}
		}
        static string Decrypt(string encoded, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] data = encoded.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ (key + i * 7) % 0xff);
            return new string(data);
        }
    }


    public class CurrentItemCommand : _xxxxxxx_x__xxxx___xx
	{
        /// <summary>
        /// Re-read on each access from a static on the base class.
        /// </summary>
        protected _xxxx_xx____x_xx__xx CurrentItem => _xxxxxxx_x__xxxx___xx._x__xxxx_x_x__x_x_xx___x;

        /// <summary>
        /// `is` also null-checks the item. When the item is non-null and the context is null, its
        /// byte is non-zero, or `_xx_x_x___x_________x_x` is set, the result is the base static
        /// `___x_xx_xxxxxx_xx___xx__`; otherwise it is false. Because ?: binds looser than
        /// &amp;&amp; and ||, the whole condition picks the branch. Example: a context with byte 0
        /// and the item flag false gives false.
        /// </summary>
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => CurrentItem is _xxxx_xx____x_xx__xx item && (context == null || context._x_x__x_xx__x_x_xx_xx___ != (byte)0 || item._xx_x_x___x_________x_x) ? _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__ : false;

        /// <summary>
        /// Passes CurrentItem to ExecuteOnItem and ignores the context.
        /// </summary>
        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context) => ExecuteOnItem(CurrentItem);

		public virtual void ExecuteOnItem(_xxxx_xx____x_xx__xx item)
		{
        }

        /// <summary>
        /// Returns 0 when there is no item. Otherwise the call fills state by ref. Only when state
        /// comes back as 1 is it replaced by a value derived from the call's result.
        /// </summary>
        protected Ixlerio.__xxxx____x_xxx____x CurrentItemState
        {
            get
            {
                if (CurrentItem == null)
                {
                    return (Ixlerio.__xxxx____x_xxx____x)0;
                }

                Ixlerio.__xxxx____x_xxx____x state = default;
                var result = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x.______x_x___xxx_x____xx(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, ref state, false);
                if (state == (Ixlerio.__xxxx____x_xxx____x)1)
                {
                    state = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.___x__x______x__xx__x_x_.____xxxxxxx_xxx_xxxx_xx(result);
                }
                return state;
            }
        }
    }

	public class SpecificKindItemCommand : CurrentItemCommand
	{
		/// <summary>
		/// Base returns true only for a non-null CurrentItem, and &amp;&amp; stops before the deref
		/// otherwise. The item must also have kind value 2.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => base.__x__x_x_____x____x_xxx_(context) && CurrentItem._xxxxx_x__x__xxx_xxx_x_x.__x___garvabex_x.___x_xx__xxxxxxx__xx_xx_ == (Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___)2;
	}

	public class EditableItemCommand : SpecificKindItemCommand
	{
		/// <summary>
		/// Requires seven item flags to all be false.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => base.__x__x_x_____x____x_xxx_(context) && !CurrentItem.__x__xxxx__x_xxxxxxxx___ && !CurrentItem._____x__x_x_x__x_xxxxxx && !CurrentItem.__xxx_x_x_xx_xxxx_xx__x_ && !CurrentItem.__x__xx_x___xx__xxxxxx_x && !CurrentItem._xx__xxxx___xxxxxxx_x_x_ && !CurrentItem.____xx_xxx__x_xx_x_xxxx && !CurrentItem._xxx__x___x_x___x_xxxx__;
	}

	public class StrictlyEditableItemCommand : SpecificKindItemCommand
	{
		/// <summary>
		/// Requires the same seven flags as EditableItemCommand plus a nested flag on
		/// `_xxxxx_x__x__xxx_xxx_x_x`, eight in total, so it rejects a superset of what
		/// EditableItemCommand rejects.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => base.__x__x_x_____x____x_xxx_(context) && !CurrentItem.__x__xxxx__x_xxxxxxxx___ && !CurrentItem._____x__x_x_x__x_xxxxxx && !CurrentItem.__xxx_x_x_xx_xxxx_xx__x_ && !CurrentItem.__x__xx_x___xx__xxxxxx_x && !CurrentItem._xx__xxxx___xxxxxxx_x_x_ && !CurrentItem._xxxxx_x__x__xxx_xxx_x_x.__x_x_xx__xx_x__xxxx__x && !CurrentItem.____xx_xxx__x_xx_x_xxxx && !CurrentItem._xxx__x___x_x___x_xxxx__;
	}

	public class ModifiableItemCommand : SpecificKindItemCommand
	{
		/// <summary>
		/// Checks only the first four of those flags, so items with the other three set still pass.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => base.__x__x_x_____x____x_xxx_(context) && !CurrentItem.__x__xxxx__x_xxxxxxxx___ && !CurrentItem._____x__x_x_x__x_xxxxxx && !CurrentItem.__xxx_x_x_xx_xxxx_xx__x_ && !CurrentItem.__x__xx_x___xx__xxxxxx_x;

		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context) => ExecuteOnItem(CurrentItem);

	}

	public class UnflaggedItemCommand : SpecificKindItemCommand
	{
		/// <summary>
		/// Excludes only items with `__x__xxxx__x_xxxxxxxx___` set.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => base.__x__x_x_____x____x_xxx_(context) && !CurrentItem.__x__xxxx__x_xxxxxxxx___;
	}

    [__xx_____xx____x__xx__xx("Notes.ShowTitle")]
	public class ToggleNotesTitleCommand : _xxxxxxx_x__xxxx___xx
	{
		/// <summary>
		/// The checked state is the setting itself.
		/// </summary>
		public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context) => _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_____x__xx_xx__xxx;

		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
		{
			// Flips the shared setting. The loop below then calls `_x_x____x_xxx______x___x()` on
			// every view returned for Guid.Empty.
			_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_____x__xx_xx__xxx = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_____x__xx_xx__xxx;

			foreach (var view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
			{
				view._xxx_xxxxx___xx_____x_x_._x_x____x_xxx______x___x();
			}
		}
	}

    [__xx_____xx____x__xx__xx("Notes.ShowLabel")]
    public class ToggleNotesLabelCommand : _xxxxxxx_x__xxxx___xx
	{
		/// <summary>
		/// Shows as checked only if the label setting is on and the command is enabled; with the
		/// title setting off it shows unchecked.
		/// </summary>
		public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context) => _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x__xxx_x______xx__x_x && __x__x_x_____x____x_xxx_(context);

		/// <summary>
		/// Enabled only when base allows it, the nested enum value is not 3, and the title setting
		/// is on, so the label toggle depends on the title toggle.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => base.__x__x_x_____x____x_xxx_(context) && __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x.__x_x__x_x_xxx_x_x_xx_x_._x_xx_xxxxxx_x_xxx__x__x.______x___xxxxxx____x_x_ != (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)3 && _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_____x__xx_xx__xxx;

		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
		{
			_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x__xxx_x______xx__x_x = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x__xxx_x______xx__x_x;

			foreach (var view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
			{
				view._xxx_xxxxx___xx_____x_x_._x_x____x_xxx______x___x();
			}
		}
    }

    [__xx_____xx____x__xx__xx("Notes.CompactToolbar")]
    public class ToggleCompactNotesToolbarCommand : _xxxxxxx_x__xxxx___xx
	{
		public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context) => _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___x__xx_x_xx_xx__xx_x;

		/// <summary>
		/// Always enabled, regardless of context.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) => true;

		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
		{
			_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___x__xx_x_xx_xx__xx_x = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___x__xx_x_xx_xx__xx_x;

			foreach (var view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
			{
				// Unlike the other toggles, calls `_x_xxxxx_xxx___xxxx__(true)` on each view.
				view._xxx_xxxxx___xx_____x_x_._x_xxxxx_xxx___xxxx__(true);
			}
		}
	}

    [__xx_____xx____x__xx__xx("Notes.ShowMappedLinks")]
    public class ToggleMappedLinksCommand : _xxxxxxx_x__xxxx___xx
	{
		public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context) => _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___xx__xxx_x__xxx___xx;

		/// <summary>
		/// Has no enabled override, so the base rule decides when this toggle can run.
		/// </summary>
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
		{
			_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___xx__xxx_x__xxx___xx = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___xx__xxx_x__xxx___xx;

			foreach (var view in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
			{
				view._xxx_xxxxx___xx_____x_x_._x_x____x_xxx______x___x();
			}
		}
	}
}
