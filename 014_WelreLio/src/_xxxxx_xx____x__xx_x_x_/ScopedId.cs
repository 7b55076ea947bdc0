/*
 * Describes an identifier with a kind, owner, source and target ids, a name, a position and tag
 * sets, and decides whether it applies in a given context. Each static Create method sets the kind
 * and only the ids that kind needs, then goes through Initialize, which assigns a fresh Id and
 * sets Scope, whose setter derives Priority. Matches first filters on an optional kind, then
 * applies the test for the instance's own kind against the target, owner and source ids passed in.
 */
using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public class ScopedId
    {
        /// <summary>
        /// Backing value for the write-only Scope property; only the switch in the setter reads it.
        /// </summary>
        private ScopedId.ScopeLevel _scope;

        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
        public Guid SourceId { get; set; }
        public Guid TargetId { get; set; }
        public __x_x_xx___x___x__xxxxx_ Kind { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }

        public ScopedId.ScopeLevel Scope
        {
            // Setting Scope is the only way Priority changes: Transient gives 0, View 1, Low 500,
            // Medium 2000 and High 3000. Any undefined value, such as (ScopeLevel)9, falls back to
            // 1. An instance whose Scope is never set keeps Priority 0.
            set
            {
                _scope = value;
                switch (_scope)
                {
                    case ScopedId.ScopeLevel.Transient:
                        Priority = 0;
                        break;
                    case ScopedId.ScopeLevel.View:
                        Priority = 1;
                        break;
                    case ScopedId.ScopeLevel.Low:
                        Priority = 500;
                        break;
                    case ScopedId.ScopeLevel.Medium:
                        Priority = 2000;
                        break;
                    case ScopedId.ScopeLevel.High:
                        Priority = 3000;
                        break;
                    default:
                        Priority = 1;
                        break;
                }
            }

        }
        public int Priority { get; private set; }
        /// <summary>
        /// True only for positions 0 through 99; the constructor's -1 and any value of 100 or more
        /// count as unpositioned.
        /// </summary>
        public bool IsPositioned { get { return Position > -1 && Position < 100; } }

        /// <summary>
        /// Starting at -1 marks a fresh instance as unpositioned, so IsPositioned is false until a
        /// position is assigned.
        /// </summary>
        public ScopedId()
        {
            Position = -1;
        }

        public _xxxxx_x_xx_x__x__xx____ Tags { get; set; }
        /// <summary>
        /// No factory and not Initialize set SortIndex or SecondaryTags; callers assign them
        /// afterwards.
        /// </summary>
        public int SortIndex { get; set; }
        public _xxxxx_x_xx_x__x__xx____ SecondaryTags { get; set; }

        public enum ScopeLevel
        {
            Transient = 0,
            View = 1,
            Low = 2,
            Medium = 3,
            High = 4,
        }

        public bool Matches(Guid targetId, Guid? ownerId, Guid? sourceId, __x_x_xx___x___x__xxxxx_? kind)
        {
            return Matches(this, targetId, ownerId, sourceId, kind);
        }

        /// <summary>
        /// The factories differ only in the kind and ids they set. CreateForOwner and CreateOwned
        /// fill the same OwnerId field under different kinds, and Matches tests both kinds against
        /// ownerId in the same way.
        /// </summary>
        public static ScopedId CreateGlobal(string name, ScopeLevel scope, _xxxxx_x_xx_x__x__xx____ tags)
        {
            return Initialize(new ScopedId() { Kind = __x_x_xx___x___x__xxxxx_.___x_xx________xxxxxxx_ }, name, scope, tags);
        }

        public static ScopedId CreateForOwner(string name, Guid ownerId, ScopeLevel scope, _xxxxx_x_xx_x__x__xx____ tags)
        {
            return Initialize(new ScopedId() { Kind = __x_x_xx___x___x__xxxxx_._x___x___x__x__x__xxx_x_, OwnerId = ownerId }, name, scope, tags);
        }

        public static ScopedId CreateOwned(string name, Guid ownerId, ScopeLevel scope, _xxxxx_x_xx_x__x__xx____ tags)
        {
            return Initialize(new ScopedId() { Kind = __x_x_xx___x___x__xxxxx_._x___xxx_xx_xx__x_xx, OwnerId = ownerId }, name, scope, tags);
        }

        public static ScopedId CreateForLink(string name, Guid sourceId, Guid targetId, ScopeLevel scope, _xxxxx_x_xx_x__x__xx____ tags)
        {
            return Initialize(new ScopedId() { Kind = __x_x_xx___x___x__xxxxx_._x__xxxxx___xx_x_xxxxx_, SourceId = sourceId, TargetId = targetId }, name, scope, tags);
        }

        public static ScopedId CreateForTarget(string name, Guid targetId, ScopeLevel scope, _xxxxx_x_xx_x__x__xx____ tags)
        {
            return Initialize(new ScopedId() { Kind = __x_x_xx___x___x__xxxxx_._xxxx_x_xxx_xx__x__xxx, TargetId = targetId }, name, scope, tags);
        }

        /// <summary>
        /// Every factory goes through this method. Scope is assigned through its setter so that
        /// Priority is derived from it, and each call draws a new random Id, so two instances built
        /// from the same arguments still get different Ids.
        /// </summary>
        private static ScopedId Initialize(ScopedId scopedId, string name, ScopeLevel scope, _xxxxx_x_xx_x__x__xx____ tags)
        {
            scopedId.Id = Guid.NewGuid();
            scopedId.Name = name;
            scopedId.Scope = scope;
            scopedId.Tags = tags;
            return scopedId;
        }

        /// <summary>
        /// If the caller passes a kind, it must equal the instance's kind, otherwise the result is
        /// false at once; a null kind skips this filter. After that, targetId is compared only for
        /// the link and target kinds, and a null ownerId or sourceId never matches a kind that
        /// needs it. Example: an instance from CreateForLink with source S and target T matches (T,
        /// null, S, null) but not (T, null, null, null).
        /// </summary>
        public static bool Matches(ScopedId scopedId, Guid targetId, Guid? ownerId, Guid? sourceId, __x_x_xx___x___x__xxxxx_? kind)
        {
            if (kind.HasValue && scopedId.Kind != kind.Value)
            {
                return false;
            }

            // The kind set by CreateGlobal matches whatever ids are passed.
            if (scopedId.Kind == __x_x_xx___x___x__xxxxx_.___x_xx________xxxxxxx_)
            {
                return true;
            }

            if (scopedId.Kind == __x_x_xx___x___x__xxxxx_._x___x___x__x__x__xxx_x_ && ownerId.HasValue && scopedId.OwnerId == ownerId.Value)
            {
                return true;
            }

            if (scopedId.Kind == __x_x_xx___x___x__xxxxx_._x__xxxxx___xx_x_xxxxx_ && sourceId.HasValue && scopedId.SourceId == sourceId.Value && scopedId.TargetId == targetId)
            {
                return true;
            }

            // The kind set by CreateForTarget ignores owner and source and compares only the
            // target.
            if (scopedId.Kind == __x_x_xx___x___x__xxxxx_._xxxx_x_xxx_xx__x__xxx && scopedId.TargetId == targetId)
            {
                return true;
            }

            if (scopedId.Kind == __x_x_xx___x___x__xxxxx_._x___xxx_xx_xx__x_xx && ownerId.HasValue && scopedId.OwnerId == ownerId.Value)
            {
                return true;
            }

            return false;
        }
    }
}
