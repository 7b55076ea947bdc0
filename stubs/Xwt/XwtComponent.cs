// Stand-in for the Xwt UI toolkit (headless): the common base of widgets and windows (disposed state).
using System;
using System.ComponentModel;

namespace Xwt
{
	public class XwtComponent : Component
	{
		public bool IsDisposed { get; private set; }

		protected override void Dispose (bool disposing)
		{
			IsDisposed = true;
			base.Dispose (disposing);
		}
	}
}
