/*
 * Updates one property of a stored relation (name, color, thickness or kind) and lists recently
 * linked thought ids. Every setter runs the same sequence: check write access, load the relation,
 * call BeginOperation, register change keys and changed ids, call BeforeChange, capture the old
 * value as a string, assign, Save, AddHistory with old and new strings, then AfterChange. An
 * exception becomes a failed result carrying its message, unless a debugger is attached, in which
 * case it is rethrown. GetRecentlyLinkedThoughtIds collects the B-end thought ids of the brain's
 * relations and keeps only those that GetThoughts returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Common;
using WelreLio.Infrastructure.Logging;
using WelreLio.BrainDefinition.Data;
using WelreLio.BrainDefinition.Events;
using WelreLio.BrainDefinition.Model;
using WelreLio.BrainDefinition.Results;

namespace WelreLio.BrainDefinition
{
    public partial class BrainDataChangeService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);


        #region Relations

        public ValueResult<List<Guid>> GetRecentlyLinkedThoughtIds(BrainSession session)
        {
            // A disconnected session returns NotConnected before any connection is opened.
            if (!session.IsConnected) return ResultFactory<ValueResult<List<Guid>>>.NotConnected();
            // The using block disposes the connection on every return path, including the failure
            // return.
            using (IBrainDataConnection connection = __x___xxx_x_xx_x_x_x_xx_.Open(session))
            {
                // Only the B end of each relation is taken, ordered by modification time from
                // oldest to newest, and Distinct collapses repeats: relations whose B ids are X,
                // Y, X give X and Y.
                List<Guid> ids = connection.QueryRelations(RelationQuery.ForBrain(session.BrainId))
                    .OrderBy(relation => relation.ModificationDateTime)
                    .Select(relation => relation.ThoughtIdB)
                    .Distinct()
                    .ToList();
                ThoughtsResult thoughts = GetThoughts(session, new HashSet<Guid>(ids), true);
                // If the lookup fails, the whole call fails rather than returning the unfiltered
                // list.
                if (!thoughts.IsOk())
                {
                    ___x_xxxx_x___x_xxxxxxx.Error(LogText.Format(Unscramble("_ANBPXc>>x3\t\u000C\u0010[öáÿâùÍØÀ\u009Aµ§ï\u00A0¼\u0088\u0082\u0096\u0098um/ftJX", "\u0094\u0093ûôF"), Array.Empty<object>()), 6581);
                    return ResultFactory<ValueResult<List<Guid>>>.Failed(new string[] { Unscramble("", "") });
                }
                // Intersect keeps the order of ids and drops any id GetThoughts did not return:
                // ids X, Y, Z with returned thoughts Z and X give X, Z.
                ids = ids.Intersect(thoughts.Thoughts.Select(thought => thought.Id)).ToList();
                return ValueResult<List<Guid>>.Ok(ids);
            }
        }

        public ItemResult SetRelationName(BrainContext context, Guid relationId, string name)
        {
            if (!context.Access.CanWrite) return ResultFactory<ItemResult>.NotConnected();
            try
            {
                // The lookup sits inside the try, so an error while loading the relation also
                // becomes a failed result.
                BrainRelation relation = context.Store.Get<BrainRelation>(relationId);
                // Cleaning happens before anything is recorded, so both the stored name and the
                // history's new value are the cleaned text.
                name = TextSanitizer.Clean(name);
                context.BeginOperation(Unscramble("pBWUo\u001B*\"\u0011\r\u0005\u00197áêë", "\u0004\u0005â9Y5"), Array.Empty<string>());
                // Change keys and changed ids are registered before BeforeChange, so they are
                // already in place when the notifier's BeforeChange and AfterChange calls run.
                context.Notifier.PendingChanges.Add(new RelationChangeKey(relation.Id));
                context.ChangedThoughts.Add(new Guid[] { relationId });
                context.Notifier.BeforeChange(relation, ChangeKind.Update);
                // The old value is read before assignment so that the history entry holds both the
                // old and the new value.
                string oldValue = relation.Name;
                relation.Name = name;
                context.Store.Save(relation, true, false);
                // The new value is read back from the relation after Save, so history records what
                // was assigned.
                AddHistory(context, (BrainItem)relation, HistoryEntry.ActionType.ChangedName, oldValue, relation.Name);
                context.Notifier.AfterChange(relation, ChangeKind.Update);
                return ItemResult.FromItem(relation);
            }
            catch (Exception ex)
            {
                ___x_xxxx_x___x_xxxxxxx.Error(LogText.Format(Unscramble("#o\u001B", ""), new object[] { ex }), 6617);
                // With a debugger attached the exception is rethrown with its original stack;
                // otherwise only its message reaches the caller.
                if (Debugger.IsAttached) { throw; }
                return ResultFactory<ItemResult>.Failed(new string[] { ex.Message });
            }
        }

        public ItemResult SetRelationColor(BrainContext context, Guid relationId, BrainColor? color)
        {
            if (!context.Access.CanWrite) return ResultFactory<ItemResult>.NotConnected();
            try
            {
                BrainRelation relation = context.Store.Get<BrainRelation>(relationId);
                context.BeginOperation(Unscramble("\u001D!22J8\u0017\rÌîàþßÌÆÞÊ", ""), Array.Empty<string>());
                context.Notifier.PendingChanges.Add(new RelationChangeKey(relation.Id));
                context.ChangedThoughts.Add(new Guid[] { relationId });
                context.Notifier.BeforeChange(relation, ChangeKind.Update);
                // ColorToString formats both the old and the new color, including a null color, so
                // the history entry holds two strings in the same format.
                string oldValue = ColorToString(relation.Color);
                relation.Color = color;
                context.Store.Save(relation, true, false);
                AddHistory(context, (BrainItem)relation, HistoryEntry.ActionType.ChangedColor, oldValue, ColorToString(relation.Color));
                context.Notifier.AfterChange(relation, ChangeKind.Update);
                return ItemResult.FromItem(relation);
            }
            catch (Exception ex)
            {
                ___x_xxxx_x___x_xxxxxxx.Error(LogText.Format(Unscramble("Áñµ", "¼i§ì\u0002Ç©"), new object[] { ex }), 6652);
                if (Debugger.IsAttached) { throw; }
                return ResultFactory<ItemResult>.Failed(new string[] { ex.Message });
            }
        }

        /// <summary>
        /// No range check is made here, so any int, including zero or a negative value, is assigned
        /// and saved.
        /// </summary>
        public ItemResult SetRelationThickness(BrainContext context, Guid relationId, int thickness)
        {
            if (!context.Access.CanWrite) return ResultFactory<ItemResult>.NotConnected();
            try
            {
                BrainRelation relation = context.Store.Get<BrainRelation>(relationId);
                context.BeginOperation(Unscramble("", "T\u008B>ÆA¤Óì"), Array.Empty<string>());
                context.Notifier.PendingChanges.Add(new RelationChangeKey(relation.Id));
                context.ChangedThoughts.Add(new Guid[] { relationId });
                context.Notifier.BeforeChange(relation, ChangeKind.Update);
                // ToString gives the plain integer text for both the old and the new history
                // values.
                string oldValue = relation.Thickness.ToString();
                relation.Thickness = thickness;
                context.Store.Save(relation, true, false);
                AddHistory(context, (BrainItem)relation, HistoryEntry.ActionType.ChangedThickness, oldValue, relation.Thickness.ToString());
                context.Notifier.AfterChange(relation, ChangeKind.Update);
                return ItemResult.FromItem(relation);
            }
            catch (Exception ex)
            {
                ___x_xxxx_x___x_xxxxxxx.Error(LogText.Format(Unscramble("N\u000C>", "ô\u0013ëAú%¾ù"), new object[] { ex }), 6687);
                if (Debugger.IsAttached) { throw; }
                return ResultFactory<ItemResult>.Failed(new string[] { ex.Message });
            }
        }

        /// <summary>
        /// Unlike the other setters, this one also adds change keys for both endpoint thoughts and
        /// registers them as neighbours.
        /// </summary>
        private ItemResult SetRelationKind(BrainContext context, Guid relationId, RelationKind kind)
        {
            if (!context.Access.CanWrite) return ResultFactory<ItemResult>.NotConnected();
            try
            {
                BrainRelation relation = context.Store.Get<BrainRelation>(relationId);
                context.BeginOperation(Unscramble("øÚß\u00ADç\u0083²ª©\u0085\u009D\u0091Pl|vjLC]", ""), Array.Empty<string>());
                context.Notifier.PendingChanges.Add(new RelationChangeKey(relation.Id));
                // Both ends get a ThoughtChangeKey, so a kind change on relation A to B marks A
                // and B as well as the relation.
                context.Notifier.PendingChanges.AddKey(ThoughtChangeKey.For(relation.ThoughtIdA));
                context.Notifier.PendingChanges.AddKey(ThoughtChangeKey.For(relation.ThoughtIdB));
                context.ChangedThoughts.Add(new Guid[] { relationId });
                context.ChangedThoughts.AddNeighbours(new Guid[] { relation.ThoughtIdA, relation.ThoughtIdB });
                context.Notifier.BeforeChange(relation, ChangeKind.Update);
                // The kind is stored in history as its enum name text, before and after the
                // change.
                string oldValue = relation.Relation.ToString();
                relation.Relation = kind;
                context.Store.Save(relation, true, false);
                AddHistory(context, (BrainItem)relation, HistoryEntry.ActionType.ChangedRelation, oldValue, relation.Relation.ToString());
                context.Notifier.AfterChange(relation, ChangeKind.Update);
                return ItemResult.FromItem(relation);
            }
            catch (Exception ex)
            {
                ___x_xxxx_x___x_xxxxxxx.Error(LogText.Format(Unscramble("\rMù", "8â(3\u0005â¸é"), new object[] { ex }), 6725);
                if (Debugger.IsAttached) { throw; }
                return ResultFactory<ItemResult>.Failed(new string[] { ex.Message });
            }
        }

        #endregion Relations
    }
}
