/*
 * Returns searchable entities under the serialized name data. The single-entity constructor and
 * its Create overload wrap one entity in a new one-item list, while the list overload stores the
 * caller's list as given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class SearchableEntitiesResult : ResultBase<SearchableEntitiesResult>
  {
    [DataMember(Name = "data")]
    public List<WelreLio.Core.Model.ISearchableEntity> SearchableEntities { get; set; }

    /// <summary>
    /// Leaves SearchableEntities null until it is assigned, unlike the single-entity constructor.
    /// </summary>
    public SearchableEntitiesResult()
    {
    }

    public SearchableEntitiesResult(
      WelreLio.Core.Model.ISearchableEntity searchableEntity)
    {
      this.SearchableEntities = new List<WelreLio.Core.Model.ISearchableEntity>();
      this.SearchableEntities.Add(searchableEntity);
    }

    public static SearchableEntitiesResult Create(
      List<WelreLio.Core.Model.ISearchableEntity> searchableEntities)
    {
      return new SearchableEntitiesResult()
      {
        SearchableEntities = searchableEntities
      };
    }

    public static SearchableEntitiesResult Create(
      WelreLio.Core.Model.ISearchableEntity searchableEntity)
    {
      return new SearchableEntitiesResult(searchableEntity);
    }
  }
}
