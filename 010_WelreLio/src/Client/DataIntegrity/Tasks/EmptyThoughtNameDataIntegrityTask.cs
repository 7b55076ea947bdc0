/*
 * Repairs thought names. A null, empty or whitespace-only name is replaced by a generated one;
 * otherwise a name holding carriage returns, newlines or tabs is cleaned. Either repair saves the
 * thought, queues its id on the Evictor and reports an issue with texts specific to that repair.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class EmptyThoughtNameDataIntegrityTask : EntityDataIntegrityTask<Thought>
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataIntegrity.Tasks.EmptyThoughtNameDataIntegrityTask");

		public override void Process(DataIntegrityRunContext runContext, Thought thought)
		{
			var wasRepaired1 = false;
			var wasRepaired2 = false;
			if (string.IsNullOrWhiteSpace(thought.Name))
			{
				// Null and blank names are logged separately, so the log shows which one it was.
				if (thought.Name == null)
					logger.Warn(LogMessage.Create($"Thought {thought.Id}, Name = NULL"));
				else
					logger.Warn(LogMessage.Create($"Thought {thought.Id}, Name = \"{thought.Name}\""));
				// Uses the first five characters of the id's string form, e.g. id a1b2c3d4-...
				// gives "Repaired Thought a1b2c".
				thought.Name = "Repaired Thought " + thought.Id.ToString().Substring(0, 5);
				wasRepaired1 = true;
			}
			else if (thought.Name.Contains("\n") || thought.Name.Contains("\t") || thought.Name.Contains("\r"))
			{
				logger.Warn(LogMessage.Create($"Thought name contains newline characters. Removing newline characters. ThoughtId: {thought.Id}."));
				// Carriage returns are dropped before newlines become spaces, so "a\r\nb\tc" gives
				// "a b c" with no double space.
				thought.Name = thought.Name.Replace("\r", "");
				thought.Name = thought.Name.Replace('\n', ' ');
				thought.Name = thought.Name.Replace('\t', ' ');
				wasRepaired2 = true;
			}
			if (wasRepaired1)
			{
				runContext.DataConnection.UpdateSyncable(thought, true, true, false);
				runContext.Evictor.WithThoughts(thought.Id);
				runContext.Issues.Add(new DataIntegrityIssue()
				{
					ShortDescription = Localization.GetText("DataIntegrity.EmptyThoughtNameShortDescription", thought.Name),
					LongDescription = Localization.GetText("DataIntegrity.EmptyThoughtNameLongDescription"),
					Entity = thought
				});
			}
			else if (wasRepaired2)
			{
				runContext.DataConnection.UpdateSyncable(thought, true, true, false);
				runContext.Evictor.WithThoughts(thought.Id);
				runContext.Issues.Add(new DataIntegrityIssue()
				{
					ShortDescription = Localization.GetText("DataIntegrity.RepairedThoughtNameShortDescription", thought.Name),
					LongDescription = Localization.GetText("DataIntegrity.RepairedThoughtNameLongDescription"),
					Entity = thought
				});
			}
		}
	}
}
