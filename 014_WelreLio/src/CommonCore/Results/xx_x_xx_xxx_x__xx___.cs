/*
 * Defines concrete result types that each pair the inherited status and error list with one
 * payload. Their Create factories and constructors set only the payload, so what they return
 * counts as success. Failures come from the inherited Failure factories instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio.CommonCore.Model;
using WelreLio.CommonCore.Operations;
namespace WelreLio.CommonCore.Results
{
    /// <summary>
    /// Carries either a list of entities or one entity wrapped in a list, both under the data key.
    /// </summary>
    public class SearchableEntitiesResult : ResultBase<SearchableEntitiesResult>
    {
        [DataMember(Name = "data")]
        public List<ISearchableEntity> SearchableEntities { get; set; }
        /// <summary>
        /// Leaves SearchableEntities null; only the single-entity constructor creates a list.
        /// </summary>
        public SearchableEntitiesResult()
        {
        }
        public SearchableEntitiesResult(ISearchableEntity entity)
        {
            SearchableEntities = new List<ISearchableEntity>();
            SearchableEntities.Add(entity);
        }
        public static SearchableEntitiesResult Create(List<ISearchableEntity> entities)
        {
            // Stores the given list directly, so later changes by the caller show in the result,
            // and a null list stays null.
            return new SearchableEntitiesResult(){SearchableEntities = entities};
        }
        public static SearchableEntitiesResult Create(ISearchableEntity entity)
        {
            return new SearchableEntitiesResult(entity);
        }
    }
    public class StringResult : ResultBase<StringResult> {
        public static StringResult Create(string value) { return new StringResult(){String =  value}; }
        [DataMember(Name = "s")]
        public string String { get; set; }
    }
    public class CanSyncResult : ResultBase<CanSyncResult> {
        
        [DataMember(Name = "CanSync")]
        public bool CanSync { get; set; }
        [DataMember(Name = "FailReason")]
        public SyncFailReason FailReason { get; set; }
        public static CanSyncResult Allowed() { return new CanSyncResult(){CanSync = true}; }
        /// <summary>
        /// A denial is carried only in CanSync and FailReason. Errors stays empty and Status stays
        /// Ok, so IsSuccess still returns true.
        /// </summary>
        public static CanSyncResult Denied(SyncFailReason reason) { return new CanSyncResult(){CanSync = false, FailReason = reason}; }
    }
    /// <summary>
    /// Has no factory and no DataMember attributes; callers fill its properties by assignment.
    /// </summary>
    public sealed class SyncPreparationResult : ResultBase<SyncPreparationResult> {
        public SyncKind Kind { get ; set; }
        public SyncSession Session { get ; set; }
        public bool IsFullSync { get ; set; }
        public SyncScope Scope { get ; set; }
        public List<Guid> EntityIds { get ; set; }
        public bool HasChanges { get ; set; }
    }
    public class SyncPointsResult : ResultBase<SyncPointsResult> {
        [DataMember(Name = "p")]
        public List<SyncPointInfo> SyncPoints { get; set; }
        public static SyncPointsResult Create(List<SyncPointInfo> syncPoints) { return new SyncPointsResult(){SyncPoints = syncPoints}; }
        public SyncPointsResult() { }
    }
    public class SyncStatusResult : ResultBase<SyncStatusResult> {
        
        [DataMember(Name = "IsServerMergeSuccessful")]
        public bool IsServerMergeSuccessful { get; set; }
        [DataMember(Name = "IsDeltaReady")]
        public bool IsDeltaReady { get; set; }
        [DataMember(Name = "SyncHasFailed")]
        public bool SyncHasFailed { get; set; }
        [DataMember(Name = "DeltaCompressedLength")]
        public long DeltaCompressedLength { get; set; }
        [DataMember(Name = "DeltaUncompressedLength")]
        public long DeltaUncompressedLength { get; set; }
        /// <summary>
        /// Arguments are positional in this order, which differs from the property order. Swapping
        /// the two bools or the two lengths still compiles.
        /// </summary>
        public static SyncStatusResult Create(
            bool syncHasFailed,
            bool isDeltaReady, 
            long deltaCompressedLength, 
            long deltaUncompressedLength,
            bool isServerMergeSuccessful)
        {
            return new SyncStatusResult() {
                SyncHasFailed = syncHasFailed,
                IsDeltaReady = isDeltaReady,
                DeltaCompressedLength = deltaCompressedLength,
                DeltaUncompressedLength = deltaUncompressedLength,
                IsServerMergeSuccessful = isServerMergeSuccessful };
        }
    }    
    public class MetadataResult : ResultBase<MetadataResult> {
        [DataMember(Name = "data")]
        public Metadata.MetadataInfo Data { get; set; }
        public static MetadataResult Create(Metadata.MetadataInfo data) { 
            return new MetadataResult(){Data = data}; 
        }
    }
    public class IdListResult : ResultBase<IdListResult> {
        public List<Guid> Ids { get ; set; }
        public int TotalCount { get ; set; }
        /// <summary>
        /// totalCount is stored separately from ids, so it can differ from Ids.Count, for example
        /// 20 ids with a total of 135.
        /// </summary>
        public static IdListResult Create(List<Guid> ids, int totalCount) { 
            return new IdListResult(){Ids = ids, TotalCount = totalCount}; 
        }
    }
    public class ThoughtsResult : ResultBase<ThoughtsResult> {
        [DataMember(Name = "data")]
        public List<ThoughtInfo> Thoughts { get; set; }
        /// <summary>
        /// Leaves Thoughts null, as the parameterless SearchableEntitiesResult constructor does.
        /// </summary>
        public ThoughtsResult() {
        }
        /// <summary>
        /// Wraps one thought in a new one-element list.
        /// </summary>
        public ThoughtsResult(ThoughtInfo thought) {
            Thoughts = new List<ThoughtInfo>();
            Thoughts.Add(thought);
        }
        public static ThoughtsResult Create(List<ThoughtInfo> thoughts) { return new ThoughtsResult(){Thoughts = thoughts}; }
        public static ThoughtsResult Create(ThoughtInfo thought) { return new ThoughtsResult(thought); }
    }
    public class ThoughtResult : ResultBase<ThoughtResult> {
        [DataMember(Name = "data")]
        public ThoughtInfo Thought { get; set; }
        public static ThoughtResult Create(ThoughtInfo thought) { return new ThoughtResult(){Thought = thought}; }
    }
}
