/*
 * Builds the file paths for a brain's storage. A brain's directory is the settings root joined
 * with the brain's identifier. Each resolver created here wraps a function that joins an id onto
 * that directory or onto a directory the caller gives.
 */
namespace WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_ {
	using System;
	using System.IO;

	using global::WelreLio._xx__xx__x_x_x___x__xxx_.__xxx_x_x__x___x_x___;

	public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory {
		private readonly _x_x__xx_xx_______x__x__ _pathSettings;

		public BrainFilePathResolverFactory(_x_x__xx_xx_______x__x__ pathSettings) {
			_pathSettings = pathSettings;
		}

		/// <summary>
		/// The arguments are ignored. Paths always come from the settings, so registering a path
		/// does not change any later result.
		/// </summary>
		public void RegisterBrainPath(Guid brainId, string path) {
			// nothing to do
		}

		public string GetBrainDirectory(_xxx__xxxx_xx_x_xxx____x brain) {
			return Path.Combine(_pathSettings._xx_x_xx_xx__x_x___x_x_x, brain._xx_xxx___xx_xx_x__xx__.ToString());
		}

		public ___xx__x___x_x_x_x___x_ CreateResolver(_xxx__xxxx_xx_x_xxx____x brain) {
			return new ___xx__x___x_x_x_x___x_(
				id => Path.Combine(GetBrainDirectory(brain), id.ToString())
			);
		}

		public ___xx__x___x_x_x_x___x_ CreateResolverForDirectory(string directory) {
			return new ___xx__x___x_x_x_x___x_(
				id => Path.Combine(directory, id.ToString())
			);
		}
	}
}
