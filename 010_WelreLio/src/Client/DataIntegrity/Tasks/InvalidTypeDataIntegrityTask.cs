/*
 * Repairs a thought's TypeId during a data integrity run. Thoughts without a TypeId are skipped.
 * The reference is cleared when the thought's Kind is neither Normal nor Type, or when no thought
 * with that id exists. If the type exists but no link joins it to the thought, a link is created
 * through BrainLogic. Any successful repair evicts the thought, refreshes the cached types and
 * adds one localized message to the run context.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
    internal sealed class InvalidTypeDataIntegrityTask : EntityDataIntegrityTask<Thought>
    {
        private static readonly ILogger logger = LogManager
            .GetLogger("WelreLio.Core.DataIntegrity.Tasks.InvalidTypeDataIntegrityTask");

        private readonly BrainLogic brainLogic;

        public InvalidTypeDataIntegrityTask(BrainLogic brainLogic)
        {
            this.brainLogic = brainLogic;
        }

        public override void Process(DataIntegrityRunContext runContext, Thought thought)
        {
            if (!thought.TypeId.HasValue)
            {
                return;
            }

            var typeId = thought.TypeId.Value;

            // isTypeDirty triggers the evictions and the message. isThoughtDirty also saves the
            // thought. The two differ only when a link was created and the thought itself was left
            // as it was.
            bool isTypeDirty = false;
            bool isThoughtDirty = false;

            if (thought.Kind != ThoughtKind.Normal && thought.Kind != ThoughtKind.Type)
            {
                logger.Warn(LogMessage.Create($"Thought {thought.Id} has Type ID {typeId}, but it is not of Kind Normal or Type. Type ID will be set to null."));
                thought.TypeId = null;
                isTypeDirty = true;
                isThoughtDirty = true;
            }
            else if (runContext.DataConnection.Get<Thought>(typeId) == null)
            {
                logger.Warn(LogMessage.Create($"Thought {thought.Id} has Type ID {typeId}, but the Type cannot be found. Type ID will be set to null."));
                thought.TypeId = null;
                isTypeDirty = true;
                isThoughtDirty = true;
            }
            else if (runContext.DataConnection.GetLinkBetweenThoughts(typeId, thought.Id) == null)
            {
                logger.Warn(LogMessage.Create($"Thought {thought.Id} has Type ID {typeId}, but there is no Link to the Type. A Link to the Type will be created."));
                // Asks for a Child-relation link with the type as the only source id and the
                // thought as the target, inside the run's brain transaction.
                var linkResult = brainLogic.CreateOrMoveLinks(runContext.BrainTransaction, new List<Guid> { typeId }, thought.Id, LinkRelation.Child);

                if (linkResult.IsSuccess())
                {
                    isTypeDirty = true;
                    isThoughtDirty = false;
                }
                else
                {
                    // On failure neither flag is set, so the thought keeps its TypeId and nothing
                    // is evicted, saved or reported.
                    logger.Error(LogMessage.Create($"Link creation failed for Thought {thought.Id} and Type {typeId}. Error: {string.Join(" | ", linkResult.Errors)}"));
                }
            }
            if (isTypeDirty)
            {
                if (isThoughtDirty)
                {
                    runContext.DataConnection.UpdateSyncable(thought);
                }
                runContext.Evictor.WithThoughts(thought.Id);
                runContext.Evictor.WithTypesRefresh();
                runContext.Messages.Add(Localization.GetText("DataIntegrity.InvalidThoughtType"));
            }
        }
    }
}
