/*
 * Turns Key=Value launch arguments into one settings object and checks whether they form a
 * complete Install or Restart request. Get reads the process arguments once, and each recognised
 * key fills one property. IsValid then decides whether the helper may go ahead.
 */
using System;

namespace SyvaFen
{
	public class CommandLineArguments
	{
		private CommandLineArguments () {}
		/*
		 * Restart  open "/Applications/WelreLio Update Helper.app" --args ProcessId=<pid> Action=Restart ApplicationPath="/Applications/WelreLio/WelreLio.app"
		 * Install  open "/Applications/WelreLio Update Helper.app" --args ProcessId=<pid> Action=Install Source="/Applications/Downloads/2019.4.8.1/WelreLio.Installer.mac.zip" Destination="/Applications/WelreLio"
		*/

		public int ProcessId { get; set; }
		public string SourcePath { get; set; }
		public string DestinationPath { get; set; }
		public string Action { get; set; }
		public string ApplicationPath { get; set; }

		/// <summary>
		/// Action matching is case sensitive. A ProcessId of 0, which is also what an unparsable
		/// value produces, makes either form invalid.
		/// </summary>
		public bool IsValid => 
			(Action == "Install" && ProcessId != 0 && SourcePath != null && DestinationPath != null) ||
			(Action == "Restart" && ProcessId != 0 && ApplicationPath != null);

		public static CommandLineArguments Get ()
		{
			var results = new CommandLineArguments ();
			foreach (var arg in Environment.GetCommandLineArgs ()) {
				// Only arguments that split into exactly two non-empty parts count: "Action="
				// gives one part and "Source=a=b" gives three, so both are ignored, as is the
				// executable path. A repeated key overwrites the earlier value.
				var parts = arg.Split ("=".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2) {
					var field = parts [0].Trim ();
					var value = parts [1].Trim ();
					switch (field) {
					case "ProcessId":
						int.TryParse (value, out var pid);
						results.ProcessId = pid;
						break;
					case "Action":
						results.Action = value;
						break;
					case "ApplicationPath":
						results.ApplicationPath = value;
						break;
					case "Source":
						results.SourcePath = value;
						break;
					case "Destination":
						results.DestinationPath = value;
						break;
					}
				}
			}
			return results;
		}
	}
}
