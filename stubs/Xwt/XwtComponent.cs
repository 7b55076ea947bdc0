// Stand-in for the Xwt UI toolkit (headless): the common base of widgets and windows (tag, disposed state).
using System;
using System.ComponentModel;

namespace Xwt
{
	public class XwtComponent : Component
	{
		public object Tag { get; set; }

		public bool IsDisposed { get; private set; }

		protected override void Dispose (bool disposing)
		{
			IsDisposed = true;
			base.Dispose (disposing);
		}
	}
}
