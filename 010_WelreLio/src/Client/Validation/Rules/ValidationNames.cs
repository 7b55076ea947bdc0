using System;
using System.Collections.Generic;

namespace WelreLio.Client.Validation.Rules
{
    // Gap types of the thought-name validator in this folder (declared nowhere in the tree), written from its use:
    // a validator mends one entity, tracks the change, marks the entity's index entry stale and reports issues.
    internal abstract class EntityValidator<T> where T : class
    {
        public abstract void Validate(ValidationContext context, T entity);
    }

    internal sealed class ValidationContext
    {
        public ValidationChanges Changes { get; } = new ValidationChanges();
        public ValidationIndex Index { get; } = new ValidationIndex();
        public List<ValidationIssue> Issues { get; } = new List<ValidationIssue>();
    }

    internal sealed class ValidationIssue
    {
        public string Summary { get; set; }
        public string Details { get; set; }
        public object Entity { get; set; }
    }

    // The entities a validator changed, to be saved.
    internal sealed class ValidationChanges
    {
        public List<object> Tracked { get; } = new List<object>();

        public void Track<T>(T entity, bool updateDates, bool notify) => Tracked.Add(entity);
    }

    // Ids of the entities whose index entries are stale after a change.
    internal sealed class ValidationIndex
    {
        public HashSet<Guid> Stale { get; } = new HashSet<Guid>();

        public void Invalidate(Guid[] ids) => Stale.UnionWith(ids);
    }

    // The texts of the issues, looked up by key in the app's translations.
    internal static class Texts
    {
        public static string Localize(string key, string[] args) => Localizer.GetText(key, args);

        public static string Localize(string key, int index, bool useFallback) => Localizer.GetText(key, index, useFallback);
    }
}
