/*
 * Creates and deletes type entities and reads link entities, each method checking the caller's
 * rights before touching any data. Create and delete work through the session's connection and
 * record undo and redo steps in the session's current group, closing the group to end the action.
 * The read methods open their own connection for each call and dispose it on return. For callers
 * in the public-reader role, a link is returned only when both of its thoughts are visible.
 * Exceptions are logged and turned into failure results, or rethrown while a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Diagnostics;
using WelreLio.Core.Results;
using WelreLio.Core.Data;
using WelreLio.Core.Messages;
using WelreLio.Core.Model;

namespace WelreLio.Core;

public partial class BrainService

{

    public EntityResult CreateType(

        BrainSession session, string name)

    {

        // Edit rights are checked first, so a read-only caller gets access denied even when the
        // types feature is also missing.
        if (!session.Access.CanEdit) return ResultFactory<EntityResult>.AccessDenied();

        // A missing types feature is reported before the failure result is returned.
        if (!session.Access.CanUseTypesAndTags)

        {

            _x_xxx_x_xxx__x__x__xxx.ReportMissingFeature(LicensedFeature.TypesAndTags);

            return ResultFactory<EntityResult>.FeatureUnavailable();

        }

        try

        {

            var typeEntity = BrainEntity.Create();

            typeEntity.BrainId = session.BrainId;

            typeEntity.Kind = EntityKind.Type;

            typeEntity.Name = NameCleaner.Clean(name);

            session.TraceOperation("", Array.Empty<string>());

            // Undo deletes the new type and redo inserts it again, and closing the group makes the
            // pair one step.
            session.UndoRedo.AddUndo<BrainEntity>(typeEntity, UndoOperation.Delete);

            session.UndoRedo.AddRedo<BrainEntity>(typeEntity, UndoOperation.Insert);

            session.UndoRedo.Group.Close();

            session.Connection.Insert<BrainEntity>(typeEntity);

            LogModification(session, typeEntity, Modification.ModificationType.Created, null, typeEntity.Name);

            // Listeners are told only after the insert and the modification log succeed; an
            // exception skips this notification.
            session.Notifier.TypesChanged();

            return EntityResult.Success(typeEntity);

        }

        catch (Exception ex) {

            ___x___x____xxxxxx__x__x.Error(Logging.LogText.Format("", ex), 6918);

            // With a debugger attached the exception is rethrown unchanged instead of being turned
            // into a failure result.
            if (Debugger.IsAttached) throw;

            return ResultFactory<EntityResult>.Failure(ex.Message);

        }

    }





    /// <summary>
    /// Unlike CreateType, only edit rights are checked here.
    /// </summary>
    public ActionResult DeleteType(

        BrainSession session, Guid typeId)

    {

        var access = session.Access;

        if (!access.CanEdit) return ResultFactory<ActionResult>.AccessDenied();



        try

        {

            session.TraceOperation("", Array.Empty<string>());

            var typeEntity = session.Connection.Get<BrainEntity>(typeId);

            // An unknown id returns a failure without writing or recording anything.
            if (typeEntity == null) return ResultFactory<ActionResult>.Failure("" + typeId.ToString());



            // Every entity of this type is detached before the type is deleted, so no member keeps
            // pointing at the removed type.
            var members = session.Connection.GetEntitiesOfType(typeId);

            foreach (var member in members)

            {

                // The undo update is registered before TypeId is cleared, and the redo update is
                // registered after the change is saved and logged.
                session.UndoRedo.AddUndo<BrainEntity>(member, UndoOperation.Update);

                member.TypeId = Guid.Empty;

                session.Connection.Update<BrainEntity>(member, true, false);



                LogModification(session, member, Modification.ModificationType.SetType, typeEntity.Name, null);



                session.UndoRedo.AddRedo<BrainEntity>(member, UndoOperation.Update);

                // Each member's change message is added to the open group before it is closed.
                session.UndoRedo.Group.AddMessage(new EntityChanged(member.Id));



            }

            

            session.Connection.Delete<BrainEntity>(typeEntity);

            LogModification(session, typeEntity, Modification.ModificationType.Deleted, typeEntity.Name, null);



            // A tombstone row is written for the deleted type, so the delete leaves a stored
            // record.
            var tombstone = Tombstone.FromEntity(typeEntity);

            session.Connection.Insert<Tombstone>(tombstone);

            session.UndoRedo.AddUndo<Tombstone>(tombstone, UndoOperation.Delete);



            // Undo removes the tombstone and reinserts the type, and redo reverses both. Together
            // with the member updates these form one undo group.
            session.UndoRedo.AddUndo<BrainEntity>(typeEntity, UndoOperation.Insert);

            session.UndoRedo.AddRedo<Tombstone>(tombstone, UndoOperation.Insert);

            session.UndoRedo.AddRedo<BrainEntity>(typeEntity, UndoOperation.Delete);



            session.UndoRedo.Group.Close();



            // Notifications go out only after the group is closed: first the deleted id, then the
            // type list, then the ids of the detached members.
            session.Notifier.EntitiesDeleted(new[] { typeId });

            session.Notifier.TypesChanged();

            session.Notifier.EntitiesChanged(members.Select(item => item.Id).ToArray());



            return ActionResult.Success(null);



        }

        catch (Exception ex) {

            ___x___x____xxxxxx__x__x.Error(Logging.LogText.Format("", ex), 6974);

            if (Debugger.IsAttached) throw;

        }



        return ResultFactory<ActionResult>.Failure((List<string>)null);

    }



    // Read



    public EntityResult GetLink(

        BrainAccess access, Guid linkId)

    {

        // Each read opens its own connection, and the using declaration disposes it on every
        // return path.
        if (!access.CanRead) return ResultFactory<EntityResult>.AccessDenied();



        using var connection = ____xx_xx___x_xx_xxxxxx_.OpenConnection(access);

        try

        {

            var link = connection.Get<BrainEntity>(linkId);

            if (link == null) return ResultFactory<EntityResult>.Failure("" + linkId + "");



            // Public readers may see a link only when both endpoint thoughts come back from
            // GetVisibleThoughts.
            if (access.Role == AccessRole.PublicReader)

            {

                var check = GetVisibleThoughts(access, new HashSet<Guid>(new[] { link.ThoughtIdA, link.ThoughtIdB }), true);

                if (!check.IsOk())

                    return ResultFactory<EntityResult>.Failure(check.Errors);

                if (check.Thoughts.Count != 2)

                    return ResultFactory<EntityResult>.AccessDenied();

            }

            return EntityResult.Success(link);

        }

        catch (Exception ex) {

            ___x___x____xxxxxx__x__x.Error(Logging.LogText.Format("", ex), 7010);

            if (Debugger.IsAttached) throw;

            return ResultFactory<EntityResult>.Failure(ex.Message);

        }

    }



    public EntityListResult GetLinks(

        BrainAccess access, IEnumerable<Guid> linkIds)

    {

        if (!access.CanRead) return ResultFactory<EntityListResult>.AccessDenied();



        using var connection = ____xx_xx___x_xx_xxxxxx_.OpenConnection(access);

        try

        {

            // For other roles the links are returned as fetched, with no visibility check.
            var links = connection.GetMany<BrainEntity>(linkIds);

            if (access.Role == AccessRole.PublicReader)

            {

                // The endpoints are collected into a set, so shared thoughts are counted once. For
                // example, links A–B and B–C give {A, B, C}, a count of 3. If only 2 are visible,
                // the whole call is denied.
                var thoughtIds = new HashSet<Guid>();

                foreach (var link in links)

                {

                    thoughtIds.Add(link.ThoughtIdA);

                    thoughtIds.Add(link.ThoughtIdB);

                }

                // With no links there is nothing to check, and an empty list is returned as
                // success.
                if (thoughtIds.Count > 0)

                {

                    var check = GetVisibleThoughts(access, thoughtIds, true);

                    if (!check.IsOk())

                        return ResultFactory<EntityListResult>.Failure(check.Errors);

                    if (check.Thoughts.Count != thoughtIds.Count)

                        return ResultFactory<EntityListResult>.AccessDenied();

                }

            }

            return EntityListResult.Success(links);

        }

        catch (Exception ex) {

            ___x___x____xxxxxx__x__x.Error(Logging.LogText.Format("", ex), 7035);

            if (Debugger.IsAttached) throw;

            return ResultFactory<EntityListResult>.Failure((List<string>)null);

        }

    }





   // Edge



    public EntityResult GetLinkBetween(

        BrainAccess access, Guid thoughtIdA, Guid thoughtIdB, out bool reversed)

    {

        // The out value is set before any early return, so it is false whenever no link was found.
        reversed = false;

        if (!access.CanRead) return ResultFactory<EntityResult>.AccessDenied();



        using var connection = ____xx_xx___x_xx_xxxxxx_.OpenConnection(access);

        try

        {

            // The visibility check runs before any lookup, so a public reader learns nothing about
            // links between hidden thoughts.
            if (access.Role == AccessRole.PublicReader)

            {

                var check = GetVisibleThoughts(access, new HashSet<Guid>(new[] { thoughtIdA, thoughtIdB }), true);

                if (!check.IsOk())

                    return ResultFactory<EntityResult>.Failure(check.Errors);

                if (check.Thoughts.Count != 2)

                    return ResultFactory<EntityResult>.AccessDenied();

            }



            // The stored direction A→B is tried first. Only if that finds nothing is B→A tried,
            // and then reversed reports whether that second lookup found a link. For example, a
            // link stored X→Y, asked for as (Y, X), gives reversed = true.
            var link = connection.FindLink(thoughtIdA, thoughtIdB);

            if (link == null)

            {

                link = connection.FindLink(thoughtIdB, thoughtIdA);

                reversed = link != null;

            }



            // When neither direction exists, the result is still a success but carries a null
            // link.
            return EntityResult.Success(link);

        }

        catch (Exception ex) {

            ___x___x____xxxxxx__x__x.Error(Logging.LogText.Format("", ex), 7075);

            if (Debugger.IsAttached) throw;

            return ResultFactory<EntityResult>.Failure(ex.Message);

        }

    }



}
