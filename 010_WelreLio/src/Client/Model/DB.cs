namespace WelreLio.Client.Model
{
    using CoreFx.System.Drawing;
    using global::System;
    using WelreLio.Core;

    public partial class DB {
        private static string Unscramble(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);


		// this is the client's active database instance
		private static WelreLio.Database.BrainDatabase activeDatabase = null;

		public static readonly SizeF DefaultNodeSize = new SizeF(100f,100f);
		public static readonly SizeF DefaultIconSize = new SizeF(32f,32f);
		public static readonly float DefaultIconExtent = 32f;
		public static readonly DisplayMode PrimaryMode = DisplayMode.Normal;
		public static readonly DisplayMode SecondaryMode = DisplayMode.Compact;
		public static readonly float DefaultLineWidth = 3f;
		private static readonly string hiddenKey = Unscramble("Õ!", "");
		public static readonly Thought.Properties DefaultThoughtProperties = new Thought.Properties{Color = WelreLio.Drawing.Palette.DefaultColor,IconSize = DefaultIconSize,TypeId = Guid.Empty,Visibility = Thought.Visibility.Normal};

		/// <summary>
		/// informs the client behavior manager why the application stopped
		/// </summary>
		public enum StopReason {
			/// <summary>
			/// the application was killed by the operating system
			/// </summary>
			ForcedByOs = 0,

			/// <summary>
			/// the application stopped after a crash
			/// </summary>
			Crash = 1,

			/// <summary>
			/// the operating system closed the application in the regular way
			/// </summary>
			Normal = 2,
		}

		/// <summary>
		/// this is Application LifeCycle related
		/// </summary>
		public enum StopBehavior {
			Default = 0,
			KeepAlive = 1,
			Minimize = 2,
		}
	}
}
