/*
 * Creates a node in the current brain and returns it in a success result, or returns an error
 * result; non-local brains are refused. The change type decides the node's kind, label and
 * permanent link kind, and a given type node also supplies its ACType. Both optional ids are
 * looked up before anything is written, so a failed lookup returns before the node is stored. The
 * node is then added to the database list, queued as an insert, cached and tracked as created.
 * Last, it is related to the type node and to a separate friendly node as an instance, with a
 * child-change notice for each.
 */
using System;
using System.Collections.Generic;
using WelreLio.Sys.Data;
using WelreLio.Sys.Model;
using WelreLio.Sys.Results;


namespace WelreLio.
Sys {
  public
  partial class
  SPBrain {

    private ThoughtActionResult CreateNodeBase(Context context,
      string name, string extra, ThoughtRelationType relationType, BrainCollectionChangeType changeType, Guid? typeId = null,
      Guid? friendlyIdeaId = null)
      {
      var brain = context.CurrentBrain;
      if (!brain.IsLocal) { return BrainCollectionActionResult<ThoughtActionResult>.AccessDenied(); }

      var idea = Node.Create(name);
      idea.BrainId = context.CurrentBrainId;

      idea.Kind = changeType;

      if (changeType == BrainCollectionChangeType.Type) idea.Label = name;
      // A non-null extra replaces the name that Type nodes otherwise get as their label.
      if (extra != null) idea.Label = extra;

      // Only Tag gets a tag link; Type and every other kind get a type link.
      idea.PermanentLink = new PermanentLink.Info(
        changeType == BrainCollectionChangeType.Tag
          ? LinkKind.Tag
          : LinkKind.Type,
        "", 0, false, false, 0, null
        );

      Node? typeNode = null;
      // Guid.Empty counts as no id, so the lookup and relation steps are skipped.
      if (typeId == Guid.Empty) typeId = null;
      if (typeId != null)
        {
        var res = GetNodeBase(context, typeId.Value);
        if (!res.IsSuccess()) return res;

        typeNode = res.Thought;

        if (typeNode != null)
          {
          idea.ACType = typeNode.ACType;
          }
        }

      Node? existingNodeType = null;
      if (friendlyIdeaId == Guid.Empty) friendlyIdeaId = null;
      if (friendlyIdeaId != null)
        {
        var res = GetNodeBase(context, friendlyIdeaId.Value);
        if (!res.IsSuccess()) return res;

        existingNodeType = res.Thought;
        }

      // Types and tags clear their cache and reset their list so these pick up the new node.
      if (changeType == BrainCollectionChangeType.Type)
        {
        context.DebugLogFile(Secure("Scpt\u000CjBR_1)\u0007#\u0011\r", "±v\u0007Ö%Ú¢8"));
        context.DbPost.ClearTypeCache();
        context.Db.LicIdeas.ResetTypes();
        }
      else if (changeType == BrainCollectionChangeType.Tag)
        {
        context.DebugLogFile(Secure("Creating Idea", "Ø\u0093Ýq3Â<ï|î"));
        context.DbPost.ClearTagCache();
        context.Db.LicIdeas.ResetTags();
        }
      else
        {
        context.DebugLogFile(Secure("Creating Node", "çöÛÐÚ\u001E¹þAébåiËÏ"));
        }
      context.Db.LicIdeas.Add(LicIdeaApi.ToDb(idea.Id));

      // Any pending delete for this node is dropped first, leaving only the insert queued.
      context.Db.RemovePending(idea, ChangeOperation.Delete);
      context.Db.AddPending(idea, ChangeOperation.Insert);
      context.ThoughtCache.Put(idea);

      TrackReference(context, idea, BrainCollection.UpdateType.Created, null, idea.Name);

      // The notice fires even if the lookup gave no node and so no relation was made; relation
      // type None skips both.
      if (typeId != null && relationType != ThoughtRelationType.None)
        {
        if (typeNode != null)
          {
          ErrorCollection errors = ModifyThoughtRelation(context, typeNode, new List<Node> { idea },
            relationType, false
          );
          if (!errors.IsSuccess()) return BrainCollectionActionResult<ThoughtActionResult>.FromErrors(errors.Errors);
          }
        context.DbPost.FireChangedIdeaChildren(typeId.Value);
        }

      // If the friendly id equals the type id, the node is not related to that node a second time.
      if (friendlyIdeaId != null && friendlyIdeaId != typeId)
        {
        ErrorCollection errors = ModifyThoughtRelation(context, existingNodeType
      , new List<Node> { idea },
          ThoughtRelationType.Instance, false
        );
        if (!errors.IsSuccess()) return BrainCollectionActionResult<ThoughtActionResult>.FromErrors(errors.Errors);
        context.DbPost.FireChangedIdeaChildren(friendlyIdeaId.Value);
        }

      return ThoughtActionResult.Success(idea);
      }
    }
  }
