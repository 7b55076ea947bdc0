/*
 * Holds a single notification: its message, urgency, optional progress and the ids that decide who
 * may see it. Each static Create method sets one scope together with the ids that scope needs. All
 * of them finish in Initialize, which assigns a fresh Id, the message, the urgency and the
 * context. Setting Urgency also computes UrgencyWeight, so callers can rank items by a number.
 * IsVisibleTo first applies an optional scope filter and then compares the ids that belong to the
 * item's own scope.
 */
using System;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class NotificationItem
    {
        public Guid Id { get; set; }
        public Guid TargetId { get; set; }
        public Guid ParentId { get; set; }
        public Guid UserId { get; set; }
        /// <summary>
        /// The scope decides which of TargetId, ParentId and UserId IsVisibleTo compares. Ids that
        /// don't belong to the scope are ignored.
        /// </summary>
        public ____x_x__xx____x_xxxx__ Scope { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// A value of -1, set by the constructor, means the item has no progress.
        /// </summary>
        public int Progress { get; set; }

        public enum UrgencyLevel
        {
            None = 0,
            Minimal = 1,
            Low = 2,
            Medium = 3,
            High = 4
        }
        private UrgencyLevel urgency;
        public UrgencyLevel Urgency
        {
            // The enum value is stored only in the private field. Readers see urgency through
            // UrgencyWeight, which this setter derives.
            set
            {
                urgency = value;
                // The weights grow unevenly (0, 1, 500, 2000, 3000), so each level outranks any
                // lower one by a wide margin. A value outside the enum keeps the default weight of
                // 1.
                int weight = 1;
                switch (urgency)
                {
                    case UrgencyLevel.None:
                        weight = 0;
                        break;
                    case UrgencyLevel.Minimal:
                        weight = 1;
                        break;
                    case UrgencyLevel.Low:
                        weight = 500;
                        break;
                    case UrgencyLevel.Medium:
                        weight = 2000;
                        break;
                    case UrgencyLevel.High:
                        weight = 3000;
                        break;
                }
                UrgencyWeight = weight;
            }
        }

        public int UrgencyWeight { get; private set; }

        /// <summary>
        /// Progress counts as shown only from 0 to 99. The default -1 and a finished value of 100
        /// both return false.
        /// </summary>
        public bool HasProgress { get { return Progress > -1 && Progress < 100; } }

        public NotificationItem ()
        {
            Progress = -1;
        }

        public _xx_xx__xxx__xx____xxxx_ Context { get; set; }
        public int ContextIndex { get; set; }
        public _xx_xx__xxx__xx____xxxx_ RelatedContext { get; set; }

        /// <summary>
        /// Passing null for scope accepts an item of any scope. The null ids are compared as they
        /// are, so a null targetId never matches a target-scoped item.
        /// </summary>
        public bool IsVisibleTo(Guid userId, Guid? targetId, Guid? parentId, ____x_x__xx____x_xxxx__? scope)
        {
            return IsVisibleTo(this,
            userId,
            targetId,
            parentId,
            scope);
        }

        public static NotificationItem CreateGlobal(string message,
            UrgencyLevel urgency,
            _xx_xx__xxx__xx____xxxx_ context)
        {
            return Initialize(new NotificationItem()
            {
                Scope = ____x_x__xx____x_xxxx__._x_xxxx_xx____xx__xx_x_x
            },
            message,
            urgency,
            context);
        }

        public static NotificationItem CreateForTarget(string message,
            Guid targetId,
            UrgencyLevel urgency,
            _xx_xx__xxx__xx____xxxx_ context)
        {
            return Initialize(new NotificationItem()
            {
                Scope = ____x_x__xx____x_xxxx__._xx____x_x_x__xx_xx_x___,
                TargetId = targetId
            },
            message,
            urgency,
            context);
        }
        public static NotificationItem CreateForRelatedTarget(string message,
            Guid targetId,
            UrgencyLevel urgency,
            _xx_xx__xxx__xx____xxxx_ context)
        {
            // This scope uses the same TargetId test as CreateForTarget, but it is a separate
            // scope value, so the scope filter in IsVisibleTo tells the two apart.
            return Initialize(new NotificationItem()
            {
                Scope = ____x_x__xx____x_xxxx__._x__xx__xxxxxxx________x,
                TargetId = targetId
            },
            message,
            urgency,
            context);
        }

        public static NotificationItem CreateForUserInParent(string message,
           Guid parentId,
            Guid userId,
            UrgencyLevel urgency,
            _xx_xx__xxx__xx____xxxx_ context)
        {
            return Initialize(new NotificationItem()
            {
                Scope = ____x_x__xx____x_xxxx__.__x_xx__xx___x___xxx___x,
                ParentId = parentId,
                UserId = userId
            },
            message,
            urgency,
            context);
        }

        public static NotificationItem CreateForUser(string message,
            Guid userId,
            UrgencyLevel urgency,
            _xx_xx__xxx__xx____xxxx_ context)
        {
            return Initialize(new NotificationItem()
            {
                Scope = ____x_x__xx____x_xxxx__.____xxx_xxx_____xx_x_xx,
                UserId = userId
            },
            message,
            urgency,
            context);
        }
        private static NotificationItem Initialize(
            NotificationItem item,
            string message,
            UrgencyLevel urgency,
            _xx_xx__xxx__xx____xxxx_ context)
        {
            // Every factory call gets a new random Id. Progress stays at the constructor's -1, and
            // ContextIndex and RelatedContext are not set.
            item.Id = Guid.NewGuid();
            item.Message = message;
            // The value goes through the Urgency setter rather than the field, so UrgencyWeight is
            // always in step with the chosen level.
            item.Urgency = urgency;
            item.Context = context;

            return item;
        }

        public static bool IsVisibleTo(NotificationItem item, Guid userId, Guid? targetId, Guid? parentId, ____x_x__xx____x_xxxx__? scope)
        {
            bool result = false;

            // A given scope must equal the item's scope exactly. For example, a user-scoped item
            // checked with the global scope returns false here, even for the right user.
            if (scope != null && item.Scope != scope)
            {
                return result;
            }

            // A global item is visible to everyone, and none of the passed ids are checked.
            if (item.Scope == ____x_x__xx____x_xxxx__._x_xxxx_xx____xx__xx_x_x)
            {
                result = true;
            }
            else if (item.Scope == ____x_x__xx____x_xxxx__._xx____x_x_x__xx_xx_x___ && item.TargetId == targetId)
            {
                result = true;
            }
            else if (item.Scope == ____x_x__xx____x_xxxx__.__x_xx__xx___x___xxx___x && item.ParentId == parentId && item.UserId == userId)
            {
                result = true;
            }
            else if (item.Scope == ____x_x__xx____x_xxxx__.____xxx_xxx_____xx_x_xx && item.UserId == userId)
            {
                result = true;
            }
            else if (item.Scope == ____x_x__xx____x_xxxx__._x__xx__xxxxxxx________x && item.TargetId == targetId)
            {
                result = true;
            }
            return result;
        }

    }
}
