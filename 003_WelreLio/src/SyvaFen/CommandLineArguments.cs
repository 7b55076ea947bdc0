/*
 * Reads the process's command-line arguments as name=value pairs into install or restart settings,
 * and checks that the chosen action has everything it needs.
 */
using System;

namespace SyvaFen
{
	public class CommandLineArguments
	{
		public int ProcessId {get; set;}
		public string SourcePath {get; set;}
		public string DestinationPath {get; set;}
		public string Action {get; set;}
		public string ApplicationPath {get; set;}

		CommandLineArguments ()
		{
		}

		/// <summary>
		/// Install needs a nonzero process ID plus source and destination paths; Restart needs a
		/// process ID and an application path; action names must match case exactly.
		/// </summary>
		public bool IsValid {
			get {
				bool isValidInstall = (Action == "Install" && ProcessId != 0 && SourcePath != null && DestinationPath != null);
				bool isValidRestart = (Action == "Restart" && ProcessId != 0 && ApplicationPath != null);
				return isValidInstall || isValidRestart;
			}
		}

		public static CommandLineArguments Get ()
		{
			var args = new CommandLineArguments ();
			string[] allArgs = Environment.GetCommandLineArgs ();
			foreach (string arg in allArgs)
			{
				int pid;
				// Only tokens that split into exactly two parts count: ProcessId=42 gives name
				// ProcessId and value 42. A later duplicate overwrites an earlier one, unknown
				// names are skipped, and an unparsable ProcessId stays 0, which fails IsValid.
				string[] vals = arg.Split ("=".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
				if (vals.Length == 2)
				{
					string name = vals [0].Trim ();
					string value = vals [1].Trim ();
					switch (name)
					{
					case "ProcessId":
						int.TryParse (value, out pid);
						args.ProcessId = pid;
						break;
					case "Source":
						args.SourcePath = value;
						break;
					case "Destination":
						args.DestinationPath = value;
						break;
					case "Action":
						args.Action = value;
						break;
					case "ApplicationPath":
						args.ApplicationPath = value;
						break;
					}
			
				}
			}
			return args;
		}
	}
}
