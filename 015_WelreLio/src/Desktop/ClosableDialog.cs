/*
 * Modal dialog that closes when asked only while AllowClose is true.
 */
using WelreLio;

using Xwt;
using WelreLio.Core;

namespace WelreLio.Desktop
{
	public class ClosableDialog : DialogBase
	{
		public bool AllowClose { get; set; }

		public override bool IsModal => true;

		protected override bool OnCloseRequested()
		{
			return AllowClose;
		}
	}
}
