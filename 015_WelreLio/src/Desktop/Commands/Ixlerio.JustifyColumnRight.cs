/*
 * Right-justifies the selected columns of the notes table through JustifySelectedColumns with
 * Justification.Right. A non-null parameters object makes the command executable without a
 * selection, supplies the repeat flag and triggers a decoded display-name suffix. With no
 * parameters, availability needs both the base check and IsSomethingSelected.
 */
using Ixlerio;
using Ixlerio.Notes;
using Ixlerio.String;

namespace WelreLio.Desktop.Commands
{
	/// <summary>
	/// Right justify the selected column.
	/// </summary>
	[Key ("NotesTable.JustifyColumnRight")]
	public class JustifyColumnRightCommand : NotesTableCommandOnSelection
	{
		/// <inheritdoc />
		public override string DisplayName {
			get {
				if (parameters == null)
					return base.DisplayName;
				
				return base.DisplayName + Decode ("XHFK_S#", "");
			}
		}
		
		/// <inheritdoc />
		public override string Description {
			get {
				// Decode runs on every read, so the suffix is rebuilt each time the description is
				// requested.
				return base.Description + Decode ("ü¬¢·³\u008F\u008F", "K\u0087\u009AQ");
			}
		}
		
		private static string Decode (string text,
		                              string key)
		{
			// The four key characters are summed as integers and cast to char, so the mask seed is
			// that sum modulo 65536.
			char tempType = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] tran = text.ToCharArray ();
			
			for (int index = 0; index < tran.Length; index++)
				tran [index] = (char)(tran [index] ^ (tempType + index*7) % 255);
			
			return new string (tran);
		}
		/// <inheritdoc />
		public override bool HandleCommandRepeat (CommandTargetView cmdTarget)
		{
			// Repeat handling follows parameters.Repeat directly here, without consulting the
			// target view.
			if (parameters != null)
				return parameters.Repeat;
			
			return base.HandleCommandRepeat (cmdTarget);
		}
		/// <inheritdoc />
		public override bool CanExecute (CommandTargetView target)
		{
			if (parameters != null)
				return true;
			
			return base.CanExecute (target) && IsSomethingSelected;
		}
		/// <inheritdoc />
		public override void Execute (CommandTarget target, bool invert)
		{
			NotesTableData info = target.Notes.View.Data;
			// When inverting with parameters, the earlier data snapshot is justified instead of
			// the current view data.
			if (invert && parameters != null)
				info = parameters.PreviousData;
			
			target.Notes.JustifySelectedColumns (info, Justification.Right);
		}
	}
}
