/*
 * Turns key=value command-line arguments into a settings object that the entry point and the
 * window read to decide what to do. Each argument is split on '=' and matched by its key. Unknown
 * keys are skipped, a repeated key overwrites the earlier value, and keys never given leave their
 * property null or zero.
 */
using System;

namespace WelreLio.Windows.UpdateHelper
{
    internal sealed class CommandLineArguments
    {
        public int ProcessId { get; private set; }
        public string Action { get; private set; }
        public string InstallerPath { get; private set; }
        public Version Version { get; private set; }
        public string InstalledDirectory { get; private set; }
        public string ApplicationPath { get; private set; }

        public static CommandLineArguments Parse(string[] args)
        {
            var parsedArguments = new CommandLineArguments();

            foreach(var arg in args)
            {
                var splitArgument = arg.Split('=');

                switch (splitArgument[0])
                {
                    case "Action":
                        parsedArguments.Action = splitArgument[1];
                        break;
                    case "InstallerPath":
                        parsedArguments.InstallerPath = splitArgument[1];
                        break;
                    case "ApplicationPath":
                        parsedArguments.ApplicationPath = splitArgument[1];
                        break;
                    case "ProcessId":
                        // ProcessId and Version are parsed here, so a malformed number or version
                        // string throws out of Parse.
                        parsedArguments.ProcessId = int.Parse(splitArgument[1]);
                        break;
                    case "Version":
                        parsedArguments.Version = new Version(splitArgument[1]);
                        break;
                    case "InstalledDirectory":
                        parsedArguments.InstalledDirectory = splitArgument[1];
                        break;
                }
            }

            return parsedArguments;
        }
    }
}
