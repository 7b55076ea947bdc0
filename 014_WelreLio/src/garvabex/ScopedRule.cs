/*
 * Models a rule bound to a scope: everything, a brain, a brain group, a user, or one item for one
 * user. AppliesTo checks a rule against a user, an optional brain, an optional item and an
 * optional scope filter. Factory methods set the scope fields, then call Initialize, which assigns
 * a fresh Id, the name, the category and the priority. Setting the priority also fixes
 * PriorityWeight.
 */
using System;
using _xx_xxxx_x_x__xxxxx_;
namespace WelreLio.garvabex
{
    public class ScopedRule
    {
        public enum PriorityLevel
        {
            Lowest = 0,
            Low = 1,
            Normal = 2,
            High = 3,
            Highest = 4
        }
        /// <summary>
        /// Write-only backing for Priority; nothing in this class reads it back.
        /// </summary>
        private PriorityLevel priority;
        public Guid Id { get; set; }
        public Guid ScopeId { get; set; }
        public Guid ItemId { get; set; }
        public Guid UserId { get; set; }
        public _xx____xx_x__xx_x__xx Scope { get; set; }
        public string Name { get; set; }
        public int Progress { get; set; }
        /// <summary>
        /// Priority has only a setter. Assigning it is the only way PriorityWeight changes, and
        /// PriorityWeight stays 0 until Priority is set.
        /// </summary>
        public PriorityLevel Priority
        {
            set
            {
                priority = value;
                // The weights are deliberately uneven: Normal is 500 and High is 2000. Any value
                // outside the enum gets the same weight, 1, as Low.
                int weight = priority switch
                {
                    PriorityLevel.Lowest => 0,
                    PriorityLevel.Low => 1,
                    PriorityLevel.Normal => 500,
                    PriorityLevel.High => 2000,
                    PriorityLevel.Highest => 3000,
                    _ => 1,
                };
                PriorityWeight = weight;
            }
        }
        public int PriorityWeight { get; private set; }
        /// <summary>
        /// A progress of -1 (the constructor default) or 100 counts as not in progress. For
        /// example, 0 through 99 return true.
        /// </summary>
        public bool IsInProgress => Progress > -1 && Progress < 100;
        public ScopedRule()
        {
            Progress = -1;
        }
        public __xx_x_____xx_x__xx__x Category { get; set; }
        public int Count { get; set; }
        public __xx_x_____xx_x__xx__x AlternateCategory { get; set; }
        /// <summary>
        /// Delegates to the static overload with this rule.
        /// </summary>
        public bool AppliesTo(Guid userId, Guid? brainId, Guid? itemId, _xx____xx_x__xx_x__xx? scope)
        {
            return AppliesTo(this, userId, brainId, itemId, scope);
        }
        public static bool AppliesTo(ScopedRule rule, Guid userId, Guid? brainId, Guid? itemId, _xx____xx_x__xx_x__xx? scope)
        {
            // A non-null scope argument acts as a filter: a rule of any other scope is rejected
            // before the scope-specific tests.
            if (scope.HasValue && rule.Scope != scope.Value)
            {
                return false;
            }
            // Rules created by CreateGlobal match every user, brain and item.
            if (rule.Scope == _xx____xx_x__xx_x__xx.____xx_x__x_x___xxx____x)
            {
                return true;
            }
            // Brain rules and brain-group rules run the same test: ScopeId must equal the given
            // brainId, and a null brainId never matches.
            if (rule.Scope == _xx____xx_x__xx_x__xx.__x_xx_xx_x__xx_x_xx__x_ && brainId.HasValue && rule.ScopeId == brainId.Value)
            {
                return true;
            }
            // User-item rules need both the item and the user to match; user rules, in the next
            // test, need only the user. Any other scope value returns false.
            if (rule.Scope == _xx____xx_x__xx_x__xx._xxx_x__x_x_xx_xx__xx_x && itemId.HasValue && rule.ItemId == itemId.Value && rule.UserId == userId)
            {
                return true;
            }
            if (rule.Scope == _xx____xx_x__xx_x__xx._x_x_xxx_xx_x_x_x___x__x && rule.UserId == userId)
            {
                return true;
            }
            if (rule.Scope == _xx____xx_x__xx_x__xx._xxxxx_xxx__x_xx_x___x && brainId.HasValue && rule.ScopeId == brainId.Value)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each factory sets only the fields its scope needs. Count and AlternateCategory are left
        /// at their defaults.
        /// </summary>
        public static ScopedRule CreateGlobal(string name, ScopedRule.PriorityLevel priority, __xx_x_____xx_x__xx__x category)
        {
            return Initialize(new ScopedRule
            {
                Scope = _xx____xx_x__xx_x__xx.____xx_x__x_x___xxx____x
            }, name, priority, category);
        }
        public static ScopedRule CreateForBrain(string name, Guid brainId, ScopedRule.PriorityLevel priority, __xx_x_____xx_x__xx__x category)
        {
            return Initialize(new ScopedRule
            {
                Scope = _xx____xx_x__xx_x__xx.__x_xx_xx_x__xx_x_xx__x_,
                ScopeId = brainId
            }, name, priority, category);
        }
        public static ScopedRule CreateForBrainGroup(string name, Guid brainId, ScopedRule.PriorityLevel priority, __xx_x_____xx_x__xx__x category)
        {
            return Initialize(new ScopedRule
            {
                Scope = _xx____xx_x__xx_x__xx._xxxxx_xxx__x_xx_x___x,
                ScopeId = brainId
            }, name, priority, category);
        }
        public static ScopedRule CreateForUserItem(string name, Guid itemId, Guid userId, ScopedRule.PriorityLevel priority, __xx_x_____xx_x__xx__x category)
        {
            return Initialize(new ScopedRule
            {
                Scope = _xx____xx_x__xx_x__xx._xxx_x__x_x_xx_xx__xx_x,
                ItemId = itemId,
                UserId = userId
            }, name, priority, category);
        }
        public static ScopedRule CreateForUser(string name, Guid userId, ScopedRule.PriorityLevel priority, __xx_x_____xx_x__xx__x category)
        {
            return Initialize(new ScopedRule
            {
                Scope = _xx____xx_x__xx_x__xx._x_x_xxx_xx_x_x_x___x__x,
                UserId = userId
            }, name, priority, category);
        }
        private static ScopedRule Initialize(ScopedRule rule, string name, ScopedRule.PriorityLevel priority, __xx_x_____xx_x__xx__x category)
        {
            // Every factory-made rule gets a new random Id.
            rule.Id = Guid.NewGuid();
            rule.Name = name;
            // Priority is assigned through the property so that PriorityWeight is derived here.
            rule.Priority = priority;
            rule.Category = category;
            return rule;
        }
    }
}
