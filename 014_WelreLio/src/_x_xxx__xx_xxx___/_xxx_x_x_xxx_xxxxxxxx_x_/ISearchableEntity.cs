/*
 * Gives the read-only shape of anything search returns: its id, its brain, its entity type, and
 * one name to search on and another to sort by.
 */
using System;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public interface ISearchableEntity
    {
        Guid Id { get; }
        Guid BrainId { get; }
        SearchableEntityType SearchableEntityType { get; }
        string NameForSearch { get; }
        string NameForSearchSort { get; }
    }
}
