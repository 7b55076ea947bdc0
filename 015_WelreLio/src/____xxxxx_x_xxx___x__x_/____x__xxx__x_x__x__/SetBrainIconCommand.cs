/*
 * Defines the context command "Brain.SetBrainIcon". It asks for one file through an Xwt
 * OpenFileDialog with a single filter, chosen by a static flag. If a non-empty path comes back, a
 * service instance loads the captured brain. The path is passed to _xxxxx_x_xx_xxx_____, and the
 * data is closed with _xx_x___x__xx___xx_x__x(false). DecodeString supplies the title and filter
 * texts.
 */
using System.Diagnostics.CodeAnalysis;
using Brain.Xwt.Interface;
using WelreLio;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__x__x____x_xxxxxx_x__;
using WelreLio.__xxxx__xxx__xxx__x_xxx_;
using WelreLio.____xxxxxx_x_x__xxx_x_;
using WelreLio.__x_____x_x__xx_x_x___.Model;
using WelreLio.____x_xx___xxx__x__xxx;
using WelreLio.____x__xxx__x_x__x__xx_;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[ExportCtxCommand("Brain.SetBrainIcon")]
	public class SetBrainIconCommand : BrainCommand
	{
		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return HasActiveBrain && !ActiveBrain.__xx__xx_x__x_xxxx___xx && CanEditBrain;
		}

		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			return HasActiveBrain;
		}

		protected override void ____x________xxxx__x__xx( _xxxx_xx_xx_xx___x_x context )
		{
			// The brain is captured before the modal dialog. The icon therefore goes to the brain
			// that was active when the command started.
			_xx___x_xxx_x_x_x_x_xxx brain = ActiveBrain;
			OpenFileDialog dialog = new OpenFileDialog(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "+²Ó\u0010"), 0, false))
			{
				Multiselect = false
			};
			// The flag picks one of two filters, each built from a name and patterns. The chosen
			// filter is both added and made active, so it is preselected.
			FileDialogFilter filter = ((__x__xx____xx_xxxx__xx_x_._xxxx__xx______x_xx_xxx_) ? new FileDialogFilter(DecodeString("", "\u001FFU \u000CsäZ«ñ"), DecodeString("ÃÀÐ", "³DæÊÅ\u0018¿"), DecodeString("ëøêñ", ""), DecodeString("", "")) : new FileDialogFilter(DecodeString("2ïè÷òí", "Ü\u0092g¤SÕ"), DecodeString("", ""), DecodeString("<3N[W^", "?\u0090hÝrþs.ø"), DecodeString("S®÷àò", "")));
			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;
			string fileName = null;
			// Run returns false when the dialog is not accepted. fileName then stays null and the
			// check below skips the update.
			if (dialog.Run())
			{
				fileName = dialog.FileName;
			}
			if (!string.IsNullOrEmpty(fileName))
			{
				_xxx_xxxxxxxx____xx___x brainData = (_xxx_xxxxxxxx____xx___x)___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<_x_x__x_xxxx___x_x__xxx>();
				brainData._xxxx__xxx_xx_x__xxx__x_(brain, null, false);
				brainData._xxxxx_x_xx_xxx_____(fileName);
				brainData._xx_x___x__xx___xx_x__x(false);
			}
		}

		/// <summary>
		/// This routine is the same as AssignGuidCommand's. It needs four key characters and masks
		/// index i with (seed + i*7) % 255.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
