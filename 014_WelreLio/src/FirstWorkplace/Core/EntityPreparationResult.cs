/*
 * Builds search result records for entities, events, calendar items, knowledge text and prepared
 * entities, and formats the text shown for each. A private constructor fixes Id and ResultType, so
 * instances come only from the static factories, which fill the other properties through object
 * initializers; OwnerId, EntityType and MatchSource can only be set that way. ResultType drives
 * later behaviour: it decides whether Content and KnowledgeContent accept values and how
 * DisplayText combines Prefix, Separator, name and Text.
 */
using System;
using WelreLio.FirstWorkplace.Core.Models;

namespace WelreLio.FirstWorkplace.Core
{
    public class EntityPreparationResult
    {
        /// <summary>
        /// Written only through the Content setter, and only while ResultType is Knowledge.
        /// </summary>
        private string _content;
        private string _knowledgeContent;
        /// <summary>
        /// Set through the DisplayText setter; when non-empty it takes precedence over Name and the
        /// entity name in the getter.
        /// </summary>
        private string _displayText;

        public Guid Id { get; set; }
        public ISearchableEntity? Entity { get; set; }

        // XOR-based obfuscation for sensitive strings
        private static string Decode(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least four
            // characters and any beyond the fourth have no effect.
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            var chars = encoded.ToCharArray();
            // Each character is XORed with (seed + i * 7) % 255, so the mask shifts with position;
            // running the result through the same key again restores the input.
            for (var i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        public string Name { get; set; }
        public ResultType ResultType { get; set; }
        public bool HasPrefix { get; set; }

        public string Text { get; set; }
        public Guid OwnerId { get; private set; }
        public string Prefix { get; set; }

        /// <summary>
        /// Computed once at type initialization; DisplayText inserts it after the prefix and tests
        /// for it with EndsWith.
        /// </summary>
        public static readonly string Separator = Decode("\r‖\u001B", ">VÙ¾Kð\u0087");
        public Guid LinkedId { get; set; }
        public SearchableEntityType EntityType { get; private set; }
        public MatchInfo.MatchSource MatchSource { get; private set; }
        public EntityDetails Details { get; set; }

        // Public property that returns the appropriate content based on result type
        public string Content
        {
            get => _content;
            set
            {
                // Assignments are silently dropped unless ResultType is already Knowledge, so
                // ResultType has to be set before Content.
                if (ResultType == ResultType.Knowledge)
                    _content = value;
            }
        }

        // Knowledge-specific content property
        public string KnowledgeContent
        {
            get => _knowledgeContent;
            set
            {
                // Same gate as Content: any other result type ignores the assignment.
                if (ResultType == ResultType.Knowledge)
                    _knowledgeContent = value;
            }
        }

        // Display formatting combines name and content
        public string DisplayText
        {
            get
            {
                var text = "";
                if (HasPrefix)
                    text = Prefix + Separator;

                // Name source order: explicit display text, then Name, then the entity's search
                // name (skipped for calendar events), otherwise empty.
                text += 
                    !string.IsNullOrEmpty(_displayText) ? _displayText :
                    !string.IsNullOrEmpty(Name) ? Name :
                    Entity != null && Entity.SearchableEntityType != SearchableEntityType.CalendarEvent ? Entity.NameForSearch : "";

                if (ResultType == ResultType.Entity)
                    return text;
                if (ResultType == ResultType.Event)
                    return text;
                // Example: Prefix "A", Name "B", Text "C" gives A, Separator, B, Separator, C;
                // with no name the text is A plus Separator, which already ends in it, so only C
                // is appended.
                if (ResultType is ResultType.CalendarItem or ResultType.CalendarEntity)
                    return text + (text.Length > 0 && !text.EndsWith(Separator) ? Separator : "") + Text;
                // Knowledge results discard the prefix and name built above and show Text alone.
                if (ResultType == ResultType.Knowledge)
                    return Text;

                // Any other ResultType value falls through to a localized text looked up by a
                // decoded key.
                return Localizer.GetText(Decode(";\n\u0017\u000FçãÀüÓÒÂÁ\u0092\u0096¤º¶°\u0091\u0083Ô½jft", "£Òúö\u000EñæVä³"), 0, false);
            }
            set => _displayText = value;
        }

        /// <summary>
        /// Setting Id and ResultType here, before a factory's initializer runs, lets the Content
        /// and KnowledgeContent gates see the final type.
        /// </summary>
        private EntityPreparationResult(Guid id, ResultType resultType) =>
            (Id, ResultType) = (id, resultType);

        // Factory pattern methods

        public static EntityPreparationResult FromEntity(ISearchableEntity entity)
        {
            // Calendar event entities become CalendarEntity results, so DisplayText appends Text
            // to them; all others become Entity results.
            return new EntityPreparationResult(entity.Id,
                entity.SearchableEntityType == SearchableEntityType.CalendarEvent
                    ? ResultType.CalendarEntity
                    : ResultType.Entity)
            {
                Entity = entity,
                EntityType = entity.SearchableEntityType,
                Text = entity.NameForSearch
            };
        }

        public static EntityPreparationResult ForEvent(
            Guid id,
            Guid ownerId,
            MatchInfo.MatchSource matchSource =
                MatchInfo.MatchSource.Direct)
        {
            // No Text or Name is set, so DisplayText is empty here unless Name, DisplayText or a
            // prefix is assigned afterwards.
            return new EntityPreparationResult(id, ResultType.Event)
            {
                OwnerId = ownerId,
                EntityType = SearchableEntityType.Event,
                MatchSource = matchSource
            };
        }

        public static EntityPreparationResult ForCalendarItem(
            Guid id,
            string text,
            Guid ownerId,
            MatchInfo.MatchSource matchSource =
                MatchInfo.MatchSource.Direct)
        {
            // EntityType is Event even though ResultType is CalendarItem.
            return new EntityPreparationResult(id, ResultType.CalendarItem)
            {
                Text = text,
                OwnerId = ownerId,
                EntityType = SearchableEntityType.Event,
                MatchSource = matchSource
            };
        }

        public static EntityPreparationResult ForKnowledge(string text)
        {
            // Knowledge results have no identity, so Id is Guid.Empty.
            return new EntityPreparationResult(Guid.Empty, ResultType.Knowledge)
            {
                Text = text
            };
        }

        public static EntityPreparationResult FromPrepared(PreparedEntity prepared)
        {
            // HasPrefix is always true, so DisplayText starts with Prefix and Separator even when
            // Prefix is null or empty; Text takes EventText for events and Name otherwise.
            return new EntityPreparationResult(prepared.Id,
                prepared.ResultType)
            {
                HasPrefix = true,
                Prefix = prepared.Prefix,
                Text = (prepared.EntityType ==
                        SearchableEntityType.Event)
                    ? prepared.EventText
                    : prepared.Name,
                LinkedId = prepared.LinkedId,
                EntityType = prepared.EntityType,
                Name = prepared.Name,
                MatchSource = prepared.MatchSource,
                Details = prepared.Details,
                OwnerId = prepared.OwnerId
            };
        }
    }
}
