using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Client.Maintenance.Validators
{
    // Gap types of the validators in this folder (declared nowhere in the tree), written from their use:
    // a validator runs over the brain's entities of its type, mends them through the repository and reports issues.
    internal abstract class EntityValidator<T> where T : class
    {
        public abstract void Validate(BrainValidationContext context, T entity);

        public void Run(BrainValidationContext context)
        {
            foreach (T entity in context.Repository.All<T>().ToList())
                Validate(context, entity);
        }
    }

    internal sealed class BrainValidationContext
    {
        public ValidationRepository Repository { get; } = new ValidationRepository();
        public ValidationCache Cache { get; } = new ValidationCache();
        public List<ValidationIssue> Issues { get; } = new List<ValidationIssue>();
    }

    internal sealed class ValidationIssue
    {
        public string Description { get; set; }
        public string Details { get; set; }
        public object Entity { get; set; }
    }

    // The brain's entities the validators run over, by id.
    internal sealed class ValidationRepository
    {
        readonly Dictionary<Guid, object> entities = new Dictionary<Guid, object>();

        public IEnumerable<T> All<T>() => entities.Values.OfType<T>();

        public void Save(WelreLio.Core.Model.Link link, bool updateDates, bool track) => entities[link.Id] = link;
    }

    // Ids of the entities a validator changed, whose cached copies are to be refreshed.
    internal sealed class ValidationCache
    {
        public HashSet<Guid> Stale { get; } = new HashSet<Guid>();

        public void Refresh(Guid[] ids) => Stale.UnionWith(ids);
    }
}
