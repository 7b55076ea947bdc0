/*
 * Packages one item change (brain and item ids, change kind, version, item kind, position and
 * state) as event data whose properties are set once and then only read.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Enums;

namespace WelreLio.Client.Events {
    public class ItemChangedEventArgs : EventArgs {

        public Guid BrainId { get; }
        public Guid ItemId { get; }
        public ItemChangeKind ChangeKind { get; }

        public int Version { get; }

        public ItemKind ItemKind { get; }

        public int Position { get; }

        public Model.ItemState State { get; }

        /// <summary>
        /// Stores each argument unchanged in its get-only property, with no validation.
        /// </summary>
        public ItemChangedEventArgs(
            Guid brainId,
            Guid itemId,
            ItemChangeKind changeKind,
            int version,
            ItemKind itemKind,
            int position,
            Model.ItemState state) {
            this.BrainId = brainId;
            this.ItemId = itemId;
            this.ChangeKind = changeKind;
            this.Version = version;
            this.ItemKind = itemKind;
            this.Position = position;
            this.State = state;
        }
    }
}
