/*
 * Id-keyed cache of challenge items and tasks, plus a record linking a brain blob id to a list of
 * task ids.
 */
using System.Collections.Generic;
using WelreLio.Core.Brains.Common;
using shortGuid = System.Guid;

namespace WelreLio.Core.DataStore
{
    public interface ICoreCache
    {
        void AddChallengeItem(BrainChallengeItem item);

        BrainChallengeItem GetChallengeItem(shortGuid itemId);

        void AddTask(BrainTask task);

        BrainTask GetValidTask(shortGuid taskId);

        /// <summary>
        /// Stores the task ids for a blob. GetAllTasksForBrainBlob reads that list back by the same
        /// blob id.
        /// </summary>
        void LogBrainBlob(shortGuid blobId, List<shortGuid> taskIds);

        List<shortGuid> GetAllTasksForBrainBlob(shortGuid blobId);
    }
}
