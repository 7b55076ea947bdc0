/*
 * Wraps an item for search indexing and builds, in StrToSearchInAi, the text that search receives
 * according to SearchableIndexType. The private constructor fixes Id and index type, and each
 * factory then fills the fields for one source: an ISearchableEntity, a task-by-sentence with or
 * without text, an extra string, or a stored SearchableEntityBase. Because the index type is set
 * in the constructor, setters inside the factories' object initializers already see the final
 * type. TheEndOfFile acts as the separator between extractor output, the fallback text and
 * StrOfGuid.
 */
using System;
using WelreLio.cloud.Types;

namespace WelreLio.cloud
{

    public class SearchableEntity
    {
        private string _nameForSearch;
        private string _summaryForSearch;
        private string _strToSearchInAi;
        
        public Guid Id { get; set; }

        public ISearchableEntity EntityItem { get; set; }

        public string Summary { get; set; }
        public SearchIndexType SearchableIndexType { get; set; }
        public bool IsOutputTextProvidedByExtractor { get; set; }
        public string StrOfGuid { get; set; }
        public Guid BrainId { get; private set; }
        public string OutputTextProvidedByExtractor { get; set; }
        public Guid SearchableEntityBaseId { get; set; }
        public SearchableEntityType SearchableEntityType { get; private set; }
        public BrainUpdater.TaskBySentences TaskBySentences { get; private set; }
        public SearchableEntitySubType SearchableEntitySubType { get; set; }

        public string NameForSearch
        {
            get
            {
                return _nameForSearch;
            }
            set
            {
                // Writes are silently dropped unless the index type is Extra, so the getter
                // returns null for every other type.
                if (SearchableIndexType == SearchIndexType.Extra)
                {
                    _nameForSearch = value;
                }
            }
        }

        public string SummaryForSearch
        {
            get
            {
                return _summaryForSearch;
            }
            set
            {
                if (SearchableIndexType == SearchIndexType.Extra)
                {
                    _summaryForSearch = value;
                }
            }
        }

        public string StrToSearchInAi
        {
            get
            {
                string rst = "";
                // Extractor output always leads the result and is followed by the separator.
                if (IsOutputTextProvidedByExtractor)
                {
                    rst = OutputTextProvidedByExtractor + TheEndOfFile;
                }

                // Fallback chain: a value set through this property's setter, else Summary, else
                // the wrapped entity's NameForSearch, except for calendar events, else empty.
                rst += !string.IsNullOrEmpty(_strToSearchInAi) ? _strToSearchInAi : (!string.IsNullOrEmpty(Summary) ? Summary : (EntityItem != null && EntityItem.SearchableEntityType != SearchableEntityType.CalendarEvent ? EntityItem.NameForSearch : ""));

                // NoIndex and NoParseDone return the text built so far without StrOfGuid.
                if (SearchableIndexType == SearchIndexType.NoIndex)
                {
                    return rst;
                }
                if (SearchableIndexType == SearchIndexType.NoParseDone)
                {
                    return rst;
                }
                if (SearchableIndexType == SearchIndexType.Guid || SearchableIndexType == SearchIndexType.Multimedia)
                {
                    // The separator is added only between non-empty text not already ending in it
                    // and StrOfGuid; "abc" gives "abc" + TheEndOfFile + StrOfGuid, while an empty
                    // rst gives only StrOfGuid.
                    return rst + (rst.Length > 0  &&! rst.EndsWith(TheEndOfFile) ? TheEndOfFile : "") + StrOfGuid;
                }
                if (SearchableIndexType == SearchIndexType.Extra)
                {
                    // Extra discards everything built above and uses StrOfGuid alone.
                    return StrOfGuid;
                }

                // Any index type not handled above goes to ErrorReporter.ReportError, and whatever
                // it returns becomes the property value.
                return ErrorReporter.ReportError(Decode("IDI]UU\u0016.!,\u000C\u0013@ \u0012èäþïñ\u0086ëÝ×§", ""), 0, false);
            }
            set
            {
                _strToSearchInAi = value;
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Being private, this forces creation through the factories below, which set the index
        /// type before any other property.
        /// </summary>
        private SearchableEntity(Guid searchableEntityId, SearchIndexType searchableIndexType)
        {
            this.Id = searchableEntityId;
            this.SearchableIndexType = searchableIndexType;
        }

        public static SearchableEntity FromSearchableEntity(ISearchableEntity searchableEntityItem)
        {
            // Calendar events are indexed as Guid, so their NameForSearch reaches the search
            // string through StrOfGuid rather than through the fallback chain.
            return new SearchableEntity(searchableEntityItem.Id, searchableEntityItem.SearchableEntityType == SearchableEntityType.CalendarEvent ? SearchIndexType.Guid : SearchIndexType.NoExtraOrGuidInfo
            )
            { EntityItem = searchableEntityItem, SearchableEntityType = searchableEntityItem.SearchableEntityType, StrOfGuid = searchableEntityItem.NameForSearch
            };
        }

        public static SearchableEntity NewTaskBySentence(Guid id, Guid brainId,
            BrainUpdater.TaskBySentences newTaskBySentences = BrainUpdater.TaskBySentences.DontMind)
        {
            
            // NoParseDone leaves StrOfGuid unset, so the search text comes only from Summary or a
            // value set later.
            return new SearchableEntity(id, SearchIndexType.NoParseDone)
            {
                BrainId = brainId,
                SearchableEntityType = SearchableEntityType.TaskBySentence,
                TaskBySentences = newTaskBySentences
            };
        }
        public static SearchableEntity NewTaskBySentenceWithText(Guid id, string strOfGuid, Guid brainId,
            BrainUpdater.TaskBySentences newTaskBySentences = BrainUpdater.TaskBySentences.DontMind)
        {
            return new SearchableEntity(id, SearchIndexType.Text)
            {
                StrOfGuid = strOfGuid,
                BrainId = brainId,
                SearchableEntityType = SearchableEntityType.TaskBySentence,
                TaskBySentences = newTaskBySentences
            };
        }
        public static SearchableEntity NewExtra(string strOfGuid)
        {
            // An Extra entry has no identity of its own, so its Id is Guid.Empty.
            return new SearchableEntity(Guid.Empty, SearchIndexType.Extra)
            {
                StrOfGuid = strOfGuid
            };
        }
        public static SearchableEntity FromSearchableEntityBase(SearchableEntityBase searchableEntityBase)
        {
            // Restores an entry from its stored base, keeping the stored index type; the base's
            // Data leads the search text as extractor output, and StrOfGuid takes the Sentence for
            // task-by-sentence entries or the Summary otherwise.
            return new SearchableEntity(searchableEntityBase.SearchableEntityId, searchableEntityBase.SearchableIndexType)
            {
                IsOutputTextProvidedByExtractor = true,
                OutputTextProvidedByExtractor = searchableEntityBase.Data,
                StrOfGuid = searchableEntityBase.SearchableEntityType == SearchableEntityType.TaskBySentence ? searchableEntityBase.Sentence : searchableEntityBase.Summary,
                SearchableEntityBaseId = searchableEntityBase.Id,
                SearchableEntityType = searchableEntityBase.SearchableEntityType,
                Summary = searchableEntityBase.Summary,
                TaskBySentences = searchableEntityBase.TaskBySentences,
                SearchableEntitySubType = searchableEntityBase.SearchableEntitySubType,
                BrainId = searchableEntityBase.BrainId
            };
        }

        /// <summary>
        /// Built when the type is initialized and used as the separator in StrToSearchInAi; only
        /// the first four chars of the key affect it.
        /// </summary>
        public static readonly string TheEndOfFile = Decode("K⁐Y", "³ñÈüö\u008Bò,\u0088");
    }
}
