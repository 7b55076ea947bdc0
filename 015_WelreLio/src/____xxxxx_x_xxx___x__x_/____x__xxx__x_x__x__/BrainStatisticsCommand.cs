/*
 * Defines the context command "Brain.Statistics", which keeps one window per brain id. A repeated
 * request shows the existing window. Otherwise a service instance of _xxx_xxxxxxxx____xx___x is
 * loaded with the brain, wrapped in a new window and registered. The window's Closed handler
 * unregisters the id and calls _xx_x___x__xx___xx_x__x(false) on that data.
 */
using System;
using System.Collections.Generic;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__x_____x_x__xx_x_x___.Model;
using WelreLio.____x__xxx__x_x__x__xx_;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[ExportCtxCommand("Brain.Statistics")]
	public class BrainStatisticsCommand : BrainCommand
	{
		/// <summary>
		/// Keyed by brain._x_x_xx______xxxx_xxx_x. An entry lives from window creation until the
		/// window's Closed event.
		/// </summary>
		private Dictionary<Guid, _xx_x__x___x_xx_x___x_x_> statisticsWindows = new Dictionary<Guid, _xx_x__x___x_xx_x___x_x_>();

		protected override void ____x________xxxx__x__xx( _xxxx_xx_xx_xx___x_x context )
		{
			_xx___x_xxx_x_x_x_x_xxx brain = ActiveBrain;
			if (statisticsWindows.ContainsKey(brain._x_x_xx______xxxx_xxx_x))
			{
				statisticsWindows[brain._x_x_xx______xxxx_xxx_x].Show();
				return;
			}
			_xxx_xxxxxxxx____xx___x brainData = ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<_xxx_xxxxxxxx____xx___x>();
			// The data is loaded before the window that receives it is built.
			brainData._xxxx__xxx_xx_x__xxx__x_(brain, null, false);
			_xx_x__x___x_xx_x___x_x_ window = new _xx_x__x___x_xx_x___x_x_(brainData);
			statisticsWindows.Add(brain._x_x_xx______xxxx_xxx_x, window);
			// The handler captures this brain and brainData. Closing therefore removes the right
			// entry and closes that window's data even if the active brain has since changed.
			window.Closed += delegate
			{
				statisticsWindows.Remove(brain._x_x_xx______xxxx_xxx_x);
				brainData._xx_x___x__xx___xx_x__x(false);
			};
			window.__x____x___xxxxxxx_xxx(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
		}

		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return HasActiveBrain && !ActiveBrain.__xx__xx_x__x_xxxx___xx;
		}

		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			return HasActiveBrain;
		}
	}
}
