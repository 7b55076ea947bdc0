using System.Collections.Generic;
using CalsaVia;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioUndoManagerTests
    {
        // A value store that records the inverse of each change it applies, as the editor's undo target does.
        private class ValueStore : UndoTarget
        {
            public readonly Dictionary<int, object> Values = new Dictionary<int, object>();
            public readonly List<string> Applied = new List<string>();
            public UndoManager Manager;
            public int GroupsCompleted;

            public void Set(int node, object value, UndoMode mode)
            {
                Values.TryGetValue(node, out object previous);
                Values[node] = value;
                Manager.Record(new UndoStep { Kind = UndoStepKind.ValueChange, TargetId = new NodeId(node), Value = previous }, mode);
            }

            public NodeId ApplyValueChange(NodeId id, object value, UndoMode mode, UndoContext context, out object previousValue, out bool changed, bool silent, bool force)
            {
                Values.TryGetValue(id.Index, out previousValue);
                Applied.Add(mode + " " + id.Index + "=" + value);
                Set(id.Index, value, mode);
                changed = true;
                return id;
            }

            public void ApplyStructureChange(NodeId id, object payload, UndoMode mode, UndoContext context, out bool changed)
            {
                changed = false;
            }

            public void OnGroupCompleted()
            {
                GroupsCompleted++;
            }
        }

        // Undo takes back a whole group of edits, last edit first, and redo applies the group again in the
        // order it was made; a new edit after an undo clears what could be redone.
        [Fact]
        public void UndoManager_UndoesAndRedoesAGroupOfEditsAsOneStep()
        {
            var store = new ValueStore();
            var manager = new UndoManager(store);
            store.Manager = manager;
            var context = new UndoContext();

            manager.BeginGroup(context, "typing");
            store.Set(1, "a", UndoMode.Normal);
            store.Set(2, "b", UndoMode.Normal);
            manager.EndGroup(context, "typing");

            manager.Undo(context, _ => { });
            Assert.Equal(new[] { "Undoing 2=", "Undoing 1=" }, store.Applied);
            Assert.Null(store.Values[1]);
            Assert.False(manager.CanUndo);
            Assert.True(manager.CanRedo);

            manager.Redo(context, _ => { });
            Assert.Equal("a", store.Values[1]);
            Assert.Equal("b", store.Values[2]);
            Assert.Equal(new[] { "Redoing 1=a", "Redoing 2=b" }, store.Applied.GetRange(2, 2));
            Assert.Equal(1, store.GroupsCompleted);

            manager.Undo(context, _ => { });
            store.Set(3, "c", UndoMode.Normal);
            Assert.False(manager.CanRedo);
        }
    }
}
