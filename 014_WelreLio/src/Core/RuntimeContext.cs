/*
 * Holds one scoped context, which is global or tied to a range, section, link or target, together
 * with a name, an importance-derived weight, a priority and a confidence. Instances come from the
 * Create* factories. Each factory fills the ids that Matches compares for its kind, then passes
 * through Initialize for a fresh Id, the name, the importance and the priority. Matches decides
 * whether a context applies to a given target, range and parent, looking only at the fields that
 * its kind uses.
 */
using System;

namespace WelreLio.Core
{
    public class RuntimeContext
    {
        /// <summary>
        /// Importance has no getter, so the value set is kept here while the property turns it into
        /// Weight.
        /// </summary>
        private RuntimeContext.ImportanceLevel importance;
        public Guid Id { get; set; }
        public Guid SourceRangeId { get; set; }
        public Guid ParentId { get; set; }
        public Guid TargetId { get; set; }
        public ContextKind Kind { get; set; }
        public string Name { get; set; }
        public int Confidence { get; set; }
        /// <summary>
        /// Maps the level to a weight: None 0, Low 1, Medium 500, High 2000, Critical 3000. A value
        /// outside the enum, e.g. (ImportanceLevel)7, keeps the starting value of 1.
        /// </summary>
        public RuntimeContext.ImportanceLevel Importance { set
            {
                importance = value;

                int w = 1;
                switch (importance)
                {
                    case RuntimeContext.ImportanceLevel.None:
                        w = 0; break;
                    case RuntimeContext.ImportanceLevel.Low:
                        w = 1; break;
                    case RuntimeContext.ImportanceLevel.Medium:
                        w = 500; break;
                    case RuntimeContext.ImportanceLevel.High:
                        w = 2000; break;
                    case RuntimeContext.ImportanceLevel.Critical:
                        w = 3000; break;
                }
                Weight = w;
            }
        }
        /// <summary>
        /// Only the Importance setter changes this, so a context built with new and never given an
        /// importance has a Weight of 0.
        /// </summary>
        public int Weight { get; private set; }
        /// <summary>
        /// True only for values from 0 to 99. The constructor's -1 means not set, and 100 also
        /// counts as invalid.
        /// </summary>
        public bool HasValidConfidence { get => Confidence > -1 && Confidence < 100; }
		public RuntimeContext() { Confidence = -1; }
		public PriorityLevel Priority { get; set; }
		public int Order { get; set; }
		public PriorityLevel InheritedPriority { get; set; }
        public bool Matches(Guid targetId, Guid? sourceRangeId, Guid? parentId, ContextKind? kind) => Matches(this, targetId, sourceRangeId, parentId, kind);
		/// <summary>
		/// Each factory sets Kind plus exactly the ids that Matches compares for that kind; the
		/// other ids stay Guid.Empty.
		/// </summary>
		public static RuntimeContext CreateGlobal(string name, RuntimeContext.ImportanceLevel importance, PriorityLevel priority) => Initialize(new RuntimeContext { Kind = ContextKind.Global },
			name, importance, priority);
		public static RuntimeContext CreateForRange(string name, Guid sourceRangeId, RuntimeContext.ImportanceLevel importance, PriorityLevel priority) => Initialize(new RuntimeContext
		{ Kind = ContextKind.Range,
			SourceRangeId = sourceRangeId }, name, importance, priority);
		public static RuntimeContext CreateForSection(string name, Guid sourceRangeId, RuntimeContext.ImportanceLevel importance, PriorityLevel priority) => Initialize(new RuntimeContext
		{ Kind = ContextKind.Section,
			SourceRangeId = sourceRangeId }, name, importance, priority);
		public static RuntimeContext CreateForLink(string name, Guid parentId, Guid targetId, RuntimeContext.ImportanceLevel importance, PriorityLevel priority) => Initialize(new RuntimeContext
		{ Kind = ContextKind.Link,
			ParentId = parentId,
			TargetId = targetId }, name, importance, priority);
		public static RuntimeContext CreateForTarget(string name, Guid targetId, RuntimeContext.ImportanceLevel importance, PriorityLevel priority) => Initialize(new RuntimeContext
		{ Kind = ContextKind.Target,
			TargetId = targetId }, name, importance, priority);

        /// <summary>
        /// Importance goes through the property so Weight is derived too. Id is a new Guid on every
        /// call, so contexts built with the same arguments still get different Ids.
        /// </summary>
        private static RuntimeContext Initialize(RuntimeContext context, string name, RuntimeContext.ImportanceLevel importance, PriorityLevel priority)
        {
            context.Id = Guid.NewGuid();
            context.Name = name;
            context.Importance = importance;
            context.Priority = priority;

            return context;
        }
        /// <summary>
        /// The ids are compared by lifted Guid equality, so a null sourceRangeId or parentId never
        /// matches. For example, a Range context with id R matches (t, R, null, null), but not when
        /// kind is Link. A Global context matches any ids unless the kind filter excludes it.
        /// </summary>
        public static bool Matches(RuntimeContext context,
			Guid targetId, Guid? sourceRangeId, Guid? parentId, ContextKind? kind)
		{
			bool w = false;

			// The trailing semicolon leaves this branch empty, so a kind mismatch skips every
			// later test and the method returns false.
			if (kind.HasValue && context.Kind != (ContextKind)kind);
			else if (context.Kind == ContextKind.Global) w = true;
			else if (context.Kind == ContextKind.Range && context.SourceRangeId == sourceRangeId) w = true;
			else if (context.Kind == ContextKind.Link && context.ParentId == parentId && context.TargetId == targetId) w = true;
			else if (context.Kind == ContextKind.Target && context.TargetId == targetId) w = true;
			else if (context.Kind == ContextKind.Section && context.SourceRangeId == sourceRangeId) w = true;
            return w;
        }
        /// <summary>
        /// These numbers are ranks, not weights; the Importance setter converts them.
        /// </summary>
        public enum ImportanceLevel
        {
            None = 0,
            Low = 1,
            Medium = 2,
            High = 3,
            Critical = 4,
        }
    }
}
