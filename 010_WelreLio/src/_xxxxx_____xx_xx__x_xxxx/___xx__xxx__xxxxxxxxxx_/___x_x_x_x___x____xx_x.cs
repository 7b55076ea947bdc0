/*
 * Event data for a sync job, built once from seven constructor arguments: two identifiers, a
 * ClientSyncJobStatus, a NotificationProgressIndicator, a SyncJobType and two Int32 values.
 */
using System;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.___xx__xxx__xxxxxxxxxx_ {

		/// <summary>
		/// Deriving from EventArgs lets this type serve as the argument of an
		/// EventHandler&lt;T&gt;.
		/// </summary>
		public class ___x_x_x_x___x____xx_x : EventArgs {
				public Guid _xxx____x_xx___xx_xx_xx { get; }
				public Guid _xxxxxx_xx_x___xxxx_x__ { get; }
				public WelreLio.Client.ClientSyncJobStatus _xx__xxxx_x__xx_xx_x_xxx { get; }
				public Int32 _xx__x___x__xx_x__xx___x { get; }
				public WelreLio.Client.NotificationProgressIndicator _xxx_xxx__x____x_x__xx { get; }
				public Int32 __x_x____x__x_x___x_xxx { get; }
				public WelreLio.Client.SyncJobType _xxxx__xxxxx_x_xxx_xxx { get; }

				/// <summary>
				/// The properties are get-only, so this constructor is the only place they are set.
				/// </summary>
				public ___x_x_x_x___x____xx_x(Guid firstId, Guid secondId, WelreLio.Client.ClientSyncJobStatus kind, Int32 firstValue, WelreLio.Client.NotificationProgressIndicator state, Int32 secondValue, WelreLio.Client.SyncJobType option) {
						_xxx____x_xx___xx_xx_xx = firstId;
						_xxxxxx_xx_x___xxxx_x__ = secondId;
						_xx__xxxx_x__xx_xx_x_xxx = kind;
						_xx__x___x__xx_x__xx___x = firstValue;
						_xxx_xxx__x____x_x__xx = state;
						__x_x____x__x_x___x_xxx = secondValue;
						_xxxx__xxxxx_x_xxx_xxx = option;
				}
		}

}
