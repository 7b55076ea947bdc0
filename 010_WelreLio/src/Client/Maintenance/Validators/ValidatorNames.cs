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

        // The thought-type validator: the brain's store that the thought-type service writes its links into (the
        // same entities the repository holds), and the messages shown to the user after the run.
        public ValidationRepository Database => Repository;
        public List<string> Messages { get; } = new List<string>();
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

        // The thought-type validator: a thought saved, an entity of a type looked up by id, and the link between two
        // thoughts (either way round), or null.
        public void Save(WelreLio.Core.Model.Thought thought, bool updateDates, bool track) => entities[thought.Id] = thought;

        public bool Exists<T>(Guid id) => entities.TryGetValue(id, out var entity) && entity is T;

        public WelreLio.Core.Model.Link FindLink(Guid thoughtIdA, Guid thoughtIdB) =>
            All<WelreLio.Core.Model.Link>().FirstOrDefault(link =>
                (link.ThoughtIdA == thoughtIdA && link.ThoughtIdB == thoughtIdB) || (link.ThoughtIdA == thoughtIdB && link.ThoughtIdB == thoughtIdA));
    }

    // Ids of the entities a validator changed, whose cached copies are to be refreshed.
    internal sealed class ValidationCache
    {
        public HashSet<Guid> Stale { get; } = new HashSet<Guid>();

        // The thought-type validator drops the changed thoughts' cached copies, then has the cache rebuilt.
        public int Rebuilds { get; private set; }

        public void Remove(Guid[] ids) => Stale.UnionWith(ids);

        public void Rebuild() => Rebuilds++;
    }

    // Gap: how the thought-type service adds types to a thought (only Add is named).
    internal enum TypeLinkMode
    {
        Add
    }

    // Gap: the thought-type service the thought-type validator re-links a thought's missing type link with, declared
    // nowhere. Its twin check (Client/Integrity/Checks/ThoughtTypeCheck.cs) links the type to the thought as its child
    // at the same place; here each type thought is linked to the thought with a type link (LinkMeaning.TypeOf).
    internal sealed class ThoughtTypeService
    {
        public WelreLio.Core.Results.OperationResult<List<Guid>> AssignTypes(ValidationRepository database, List<Guid> typeIds, Guid thoughtId, TypeLinkMode mode)
        {
            var linkIds = new List<Guid>();
            foreach (Guid typeId in typeIds)
            {
                var link = database.FindLink(typeId, thoughtId);
                if (link == null)
                {
                    link = WelreLio.Core.Model.Link.CreateNew();
                    link.ThoughtIdA = typeId;
                    link.ThoughtIdB = thoughtId;
                    link.Meaning = WelreLio.Core.Model.LinkMeaning.TypeOf;
                    database.Save(link, true, true);
                }
                linkIds.Add(link.Id);
            }
            return new WelreLio.Core.Results.OperationResult<List<Guid>>(true, linkIds, null);
        }
    }
}

namespace WelreLio.Core.Results
{
    // Gap: the typed result the thought-type service answers with, asked IsSuccessful(): the built Result<T> under the
    // name that the validators call.
    public class OperationResult<T> : Result<T>
    {
        public OperationResult(bool succeeded, T item, IEnumerable<string> errors) : base(succeeded, item, errors)
        {
        }

        public bool IsSuccessful() => IsSuccess();
    }
}
