/*
 * Defines the pro-block states for a tab: unlocked, or locked by a trial or by one of two
 * subscription kinds.
 */
using Xwt;
using ValviDex;
using System.Diagnostics.CodeAnalysis;
using WelreLio.Sys.Logging;
using WelreLio.Sys;
using WelreLio.Client.Internal.NoteManagement;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Client.Data;
using WelreLio.Client.Interfaces;

namespace WelreLio.Desktop
{
	public partial class TabViewModelBase : IAllowProProvider
	{
#region Internal

		public enum TabProBlockStatus
		{
			Unlocked,
			LockedByTrial,
			LockedByYearSubscription,
			LockedByTerrierSubscription
		}

#endregion Internal
	}
}
