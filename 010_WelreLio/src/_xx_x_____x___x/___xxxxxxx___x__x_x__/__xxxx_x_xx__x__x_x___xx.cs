/*
 * Immutable event payload for a client sync job notification, holding two Guids, a job status, two
 * integers, a progress-indicator setting and a job type, each set once by the constructor and
 * exposed through get-only properties.
 */
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._xx_x_____x___x.___xxxxxxx___x__x_x__ {
    public class __xxxx_x_xx__x__x_x___xx : EventArgs {
		public Guid FirstId { get; }
		public Guid SecondId { get; }
		public WelreLio.Client.ClientSyncJobStatus Kind { get; }
		public int FirstValue { get; }
		public WelreLio.Client.NotificationProgressIndicator Setting { get; }
		public int SecondValue { get; }
		public WelreLio.Client.SyncJobType Detail { get; }

		/// <summary>
		/// Stores each argument unchanged with no validation, so Guid.Empty, negative integers or
		/// any enum value pass straight through.
		/// </summary>
		public __xxxx_x_xx__x__x_x___xx(Guid firstId, Guid secondId, WelreLio.Client.ClientSyncJobStatus kind, int firstValue, WelreLio.Client.NotificationProgressIndicator setting, int secondValue, WelreLio.Client.SyncJobType detail) {
			FirstId = firstId;
			SecondId = secondId;
			Kind = kind;
			FirstValue = firstValue;
			Setting = setting;
			SecondValue = secondValue;
			Detail = detail;
		}
    }
}
