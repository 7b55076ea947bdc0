/*
 * Wraps the repository's thought and attachment operations for the current brain and source, and
 * keeps a cache of loaded thoughts and thought types. GetOrderedThoughts and
 * GetOrderedRootThoughts take their ids from the tracker or loader, call LoadThoughts, sort the
 * result and pass it through PrepareThoughts. LoadThoughts checks the cache first and asks the
 * repository only for the ids it lacks. Thought types are fetched once under syncLock and kept in
 * ThoughtLoader.
 */
namespace WelreLio.Licensing
{
  using System;
  using System.Diagnostics;
  using System.Collections.Generic;
  using System.Linq;

  using Models = WelreLio.ThoughtNode.ConnectionStatus;
  using Results = WelreLio.ThoughtNode.Maybe;

  public abstract partial class AttachmentProviderBase
  {
    public Results.BrainDocument AddAttachment(Guid thoughtId, Models.Account.ChangeAction action, string name, string location) { Results.DocumentResult result = Repository.
            CreateAttachment(BrainId, action, thoughtId, name,
            location, Models.AttachmentLocation.Web,
            false, false, Models.LayoutTypes.AttachmentKind.None);

            // Success is accepted only if a document came back; an existing attachment gets its
            // own failure message, and any other outcome gets a generic one.
            if (result.IsSuccess() && result.Data.Document != null)
                return Results.BrainDocument.FromDocument(result.Data.Document);
            else if (result.Data != null && result.Data.AlreadyExists)
                return Results.AsyncLoadHandle<Results.BrainDocument>.Failure(new string[] { DecodeString("ZV]QTV()=.A\t\u0003\u0004\u0018åïë¹ÅßÇÆÈ°", "ÛXpvC\u0014+IAú_") });
            else
                return Results.AsyncLoadHandle<Results.BrainDocument>.Failure(new string[] { DecodeString("", "") }); }

    /// <summary>
    /// Results are sorted by each id's position in recentIds, so the most-recent order is kept, for
    /// example ids [C, A] give C then A. On a failed load the caller gets an empty list, not an
    /// error.
    /// </summary>
    public List<Models.Thought2> GetOrderedThoughts() { List<Guid> recentIds = ThoughtTracker.GetRecentThoughtIds( ); Results.ThoughtGroup loaded = LoadThoughts( recentIds, IncludeArchived); if (loaded.IsSuccess()) { List<Models.Thought2> ordered = loaded.Thoughts.OrderBy(thought => recentIds.IndexOf(thought.Id)).ToList(); PrepareThoughts(ordered); return ordered; } return new List<Models.Thought2>(); }

    /// <summary>
    /// Same as GetOrderedThoughts, but the order comes from the loader's root id list.
    /// </summary>
    public List<Models.Thought2> GetOrderedRootThoughts() { Results.ThoughtGroup loaded = LoadThoughts( ThoughtLoader.RootThoughtIds, IncludeArchived); if (loaded.IsSuccess()) { List<Models.Thought2> ordered = loaded.Thoughts.OrderBy(thought => ThoughtLoader.RootThoughtIds.IndexOf(thought.Id)).ToList(); PrepareThoughts(ordered); return ordered; } return new List<Models.Thought2>(); }

    /// <summary>
    /// The HashSet removes duplicate ids before the cache lookup. Each cache hit is then removed
    /// from the set, so the repository is asked only for what is left. If every id was cached,
    /// those thoughts are returned at once.
    /// </summary>
    public Results.ThoughtGroup LoadThoughts(IEnumerable<Guid> thoughtIds, bool includeArchived) { HashSet<Guid> missingIds = new HashSet<Guid>( thoughtIds ); List<Models.Thought2> found = new List<Models.Thought2>( ); found.AddRange( ThoughtLoader.GetCachedThoughts(missingIds, includeArchived) ); foreach ( Models.Thought2 cached in found) missingIds.Remove(cached.Id); if (missingIds.Count == 0) return Results.ThoughtGroup.FromThoughts(found); Results.ThoughtGroup loaded = Repository.GetThoughts(Source.Id, missingIds, includeArchived);

      // A failed fetch returns the repository result as it is, and the thoughts found in the cache
      // are not returned.
      if (!loaded.IsSuccess()) return loaded;

      // Thought types and tags are made ready before the fetched thoughts are added to the cache.
      EnsureThoughtTypesLoaded();
      // The final pass walks the caller's id list and skips ids that matched nothing. The result
      // follows the input order, and a repeated input id appears twice. SingleOrDefault throws if
      // two found thoughts share an Id.
      EnsureTagsLoaded(); ThoughtLoader.AddThoughts(loaded.Thoughts); found.AddRange(loaded.Thoughts); List<Models.Thought2> ordered = new List<Models.Thought2>( ); foreach ( Guid thtId in thoughtIds) { Models.Thought2 match = found.SingleOrDefault(thought => thought.Id == thtId); if ( match != null ) ordered.Add(match); } return Results.ThoughtGroup.FromThoughts(ordered); }

    /// <summary>
    /// Keeps only the current attachments whose Type is TypeOne; GetTypeTwoItems does the same for
    /// TypeTwo.
    /// </summary>
    public Models.Account[] GetTypeOneItems() { return GetAttachments(BrainId, Models.Account.ChangeAction.Current, false) .Item.ToArray() .Where(attachment => attachment.Type == Models.AttachmentType.TypeOne).ToArray(); }

    public Models.Account[] GetTypeTwoItems() { return GetAttachments(BrainId, Models.Account.ChangeAction.Current, false) .Item.ToArray() .Where(attachment => attachment.Type == Models.AttachmentType.TypeTwo).ToArray(); }

    public Results.OperationResult DeleteThought(Guid thoughtId) { return Repository.DeleteThought(Source.Id, thoughtId); }

    public Results.ThoughtResult GetHomeThought() { return Repository.GetHomeThought(Source.Id); }

    public Results.ThoughtResult GetThought(Guid thoughtId) { return Repository.GetThought(Source.Id, thoughtId); }

    /// <summary>
    /// Single-id overloads wrap the id in a one-item list so they share the list-based repository
    /// call.
    /// </summary>
    public Results.OperationResult AddChild(Guid parentId, Guid childId) { return Repository.LinkChild(Source.Id, new List < Guid > ( ) {parentId}, childId); }

    public Results.OperationResult AddChildren(List<Guid> parentIds, Guid childId) { return Repository.LinkChild(Source.Id, parentIds, childId); }

    public Results.OperationResult AddChild(Guid parentId, string name, bool isPrivate)
    { List<Guid> parentIds = new List<Guid>();
      // Guid.Empty means no parent, so the named thought is created with an empty parent list.
      if (parentId != Guid.Empty) parentIds.Add(parentId);

      return Repository.LinkChild(Source.Id, parentIds, name, isPrivate); }

    public Results.OperationResult AddChildren(List<Guid> parentIds, string name, bool isPrivate) { return Repository.LinkChild(Source.Id, parentIds, name, isPrivate); }

    public Results.ThoughtResult AddJump(Guid thoughtId, Guid jumpId) { return Repository.LinkJump(Source.Id, new List < Guid > {thoughtId}, jumpId); }

    public Results.ThoughtResult AddJumps(List<Guid> thoughtIds, Guid jumpId) { return Repository.LinkJump(Source.Id, thoughtIds, jumpId); }

    public Results.OperationResult AddParents(List<Guid> childIds, Guid parentId) { return Repository.LinkParent(Source.Id, childIds, parentId); }

    public Results.OperationResult AddParent(Guid childId, Guid parentId) { return Repository.LinkParent(Source.Id, new List < Guid > ( ) {childId}, parentId); }

    /// <summary>
    /// As in AddChild, Guid.Empty gives an empty child list and no placeholder id.
    /// </summary>
    public Results.OperationResult AddParent(Guid childId, string name, bool isPrivate) { return Repository.LinkParent(Source.Id, childId != Guid.Empty ? new List < Guid > ( ) {childId} : new List < Guid > ( ), name, isPrivate); }

    public Results.OperationResult AddParents(List<Guid> childIds, string name, bool isPrivate) { return Repository.LinkParent(Source.Id, childIds, name, isPrivate); }

    public Results.ThoughtResult ForgetThought(Guid thoughtId) {  return Repository.ForgetThoughts(Source.Id, new List<Guid> { thoughtId } ); }

    public Results.ThoughtResult ForgetThoughts(List<Guid> thoughtIds) {  return Repository.ForgetThoughts(Source.Id, thoughtIds); }

    public Models.LayoutTypes.ThoughtTypeCollection GetThoughtTypes() { EnsureThoughtTypesLoaded(); return ThoughtLoader.ThoughtTypes; }

    /// <summary>
    /// Checking IsLoaded inside the lock means only the first of several concurrent callers fetches
    /// the types. The others wait for it and then find them loaded.
    /// </summary>
    private void EnsureThoughtTypesLoaded()
    { lock (syncLock) {
        if (!ThoughtLoader.ThoughtTypes.IsLoaded)
        { Stopwatch sw = Stopwatch.StartNew();
          Results.ApiResult<Logging.Entry<Models.Thought2, Guid>> types = Repository.GetThoughtTypes(BrainId);
          // Logs the active source id and the time the fetch took in milliseconds.
          Logger.Info(Logging.LogMessages.Text.Format(string.Concat(DecodeString("±jmw\u007FE\u0008[^R1,:-@\u0013\u0017\u0005\u0019£þãýú\u0086ËÛÉâ", "ô\u0080`(ÞQ\tp§§"), $"{ThoughtLoader.ActiveSource.Id}", DecodeString("\u009A¨¦ï", "paà\u0008¯jä"), $"{sw.ElapsedMilliseconds}"), Array.Empty<object>()), 1768);
          // When the fetch fails, nothing is stored and IsLoaded stays false, so the next call
          // tries again.
          if ( types.IsSuccess() )
           ThoughtLoader.SetThoughtTypes( types.Item );
        }
      }
    }

    /// <summary>
    /// Same pattern as GetThoughtTypes, for link types.
    /// </summary>
    public Models.LayoutTypes.LinkTypeCollection GetLinkTypes() { EnsureLinkTypesLoaded(); return ThoughtLoader.LinkTypes; } } }
