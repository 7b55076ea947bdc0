/*
 * Reads entities through the generic accessor _x_x__x__x___x_x_xxx__xx<T>() and filters them with
 * LINQ queries. One method picks the ids of entities changed after a sync window opened. Others
 * filter _x__xx_x_x_x_xxx_x______ entries by source, name, type or location. One of these also
 * merges in unsaved changes reported by _______x__x_x______. The last two fetch a field value by
 * source and definition, and the links that point at a thought, chosen by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.EntityFrameworkCore;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____
{
    public sealed partial class __xx_xxxxxx__xx_x_x____ : IDisposable
    {
        /// <summary>
        /// Returns ids of entities modified strictly after WindowOpenDateTime whose received and
        /// sent sync ids are both outside the window's excluded list; an entity with both sync ids
        /// null also qualifies.
        /// </summary>
        public List<Guid> _____xx__x___x__xx_x_x_x<T>(_xxx_x_x_xxx_x__x___x.___x____x_xxx_x__xxx_x__ syncWindow) where T:__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx,new()
        {


            // The ids are cast to Guid? so that Contains can be compared with the nullable
            // SyncReceivedId and SyncSentId.
            var excludedSyncIds = syncWindow.______x__x__x_x___x__x_x.Select(id => (Guid?)id).ToArray();


            // Because && binds tighter than ||, the inner test reads (neither id excluded) ||
            // (both ids null). For example, an entity modified after the window opened whose
            // SyncSentId is in the excluded list is left out.
            var ids = _x_x__x__x___x_x_xxx__xx<T>().Where(entity => (entity.ModificationDateTime > syncWindow.WindowOpenDateTime && ( excludedSyncIds.Contains(entity.SyncReceivedId) == false && excludedSyncIds.Contains(entity.SyncSentId) == false
                     || (entity.SyncReceivedId == null && entity.SyncSentId == null))))
                .Select(entity => entity.Id)
                .ToList();
            return ids;
        }
        /// <summary>
        /// Returns every entry for the source, with no type filter.
        /// </summary>
        public List<_x__xx_x_x_x_xxx_x______> _xxx___x_xx_xxx____x_x_x(Guid sourceId)
        {
            return _x_x__x__x___x_x_xxx__xx<_x__xx_x_x_x_xxx_x______>()
                .Where(entry => entry.SourceId == sourceId)
                .ToList();
        }
        public List<_x__xx_x_x_x_xxx_x______> _xxxx_xxx__xx_x__xx_xx__(Guid sourceId)
        {
            // Only entries whose Type is one of these eleven values are returned.
            var types = new[] {_x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x, _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x, _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx , _x_xx__x___x_x_x_x____x_._xx____x_xxxx_x_xx_x_xx_ , _x_xx__x___x_x_x_x____x_.___x__x___x_x_xx_x__xxx, _x_xx__x___x_x_x_x____x_.__xxxx_xx_xx___x__xx_xxx , _x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__ , _x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__ , _x_xx__x___x_x_x_x____x_.__x_xx_x________x__x_x_,  _x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ , _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx  };
            return _x_x__x__x___x_x_xxx__xx<_x__xx_x_x_x_xxx_x______>()
                .Where(entry => entry.SourceId == sourceId && types.Contains(entry.Type)).ToList();
        }



        public List<_x__xx_x_x_x_xxx_x______> ____x_x_x_xxx__xxx_x__x_(Guid sourceId)
        {


            // Entries the change tracker reports as Added or Modified, and separately as Deleted,
            // so unsaved work is reflected in the result.
            IEnumerable<_x__xx_x_x_x_xxx_x______> pendingChanges = _______x__x_x______._xx____xxxx__x__xxx_xx<_x__xx_x_x_x_xxx_x______>(new[] { EntityState.Added, EntityState.Modified });
            IEnumerable<_x__xx_x_x_x_xxx_x______> pendingDeletes = _______x__x_x______._xx____xxxx__x__xxx_xx<_x__xx_x_x_x_xxx_x______>(new[] { EntityState.Deleted });
            
            // This list has eight types; it lacks __xxxx_xx_xx___x__xx_xxx,
            // _x__x__x_x_____xx_xx_x__ and __x_xx_x________x__x_x_, which the overload above
            // includes.
            var types = new[] {_x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x, _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x, _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx , _x_xx__x___x_x_x_x____x_._xx____x_xxxx_x_xx_x_xx_ , _x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__, _x_xx__x___x_x_x_x____x_.___x__x___x_x_xx_x__xxx, _x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ , _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx  };
       

            // Keyed by Id so that pending entries can replace or remove queried ones; ToDictionary
            // throws if two entries share an Id.
            var entriesById = _x_x__x__x___x_x_xxx__xx<_x__xx_x_x_x_xxx_x______>()
                .Where(entry => entry.SourceId == sourceId && types.Contains(entry.Type)).ToDictionary(entry => entry.Id);

            foreach (var changed in pendingChanges.Where(entry => entry.SourceId == sourceId && types.Contains(entry.Type)))
            {
                // The indexer adds new entries and overwrites queried ones, so the pending version
                // wins.
                entriesById[changed.Id] = changed;
            }
            foreach (var deleted in pendingDeletes.Where(entry => entry.SourceId == sourceId && types.Contains(entry.Type)))
            {
                // Remove on an absent key just returns false.
                entriesById.Remove(deleted.Id);
            }
            // Dictionary value order is not guaranteed, so callers should not rely on ordering.
            return entriesById.Values.ToList();
        }
        public List<_x__xx_x_x_x_xxx_x______> _xxxx_xxx__xx_x__xx_xx__(Guid sourceId, string name)
        {
            // The name match is plain string equality.
            return _x_x__x__x___x_x_xxx__xx<_x__xx_x_x_x_xxx_x______>()
                .Where(entry => entry.SourceId == sourceId && entry.Name == name)
                .ToList();
        }
        public List<_x__xx_x_x_x_xxx_x______> _xxxx_xxx__xx_x__xx_xx__(_x_xx__x___x_x_x_x____x_ type, string location)
        {
            var query = _x_x__x__x___x_x_xxx__xx<_x__xx_x_x_x_xxx_x______>()
                .Where(entry => entry.Type == type);

            // Only this type gets lenient location matching; all other types need an exact match.
            if (type == _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx)
            {
                // Lowercased, with trailing slashes removed; for example "Abc//" becomes "abc".
                var normalized = location.ToLower().TrimEnd(new char[] { '/' });

                // Replace removes every occurrence of the string, not just the leading one.
                if (normalized.StartsWith(_xxx__xxx_xx___xx_x___xx("\u009B\u008Evy*81", ""))) { normalized = normalized.Replace(_xxx__xxx_xx___xx_x___xx("0+\u0012\u001DNT\u00AD", "A ì\n|Å·\u0018"), ""); }
                else if (normalized.StartsWith(_xxx__xxx_xx___xx_x___xx("", "ú_\u0087þÛE\u007FÔ"))) { normalized = normalized.Replace(_xxx__xxx_xx___xx_x___xx("", ""), ""); }


                // Four variants are built by adding a prefix, and for two of them a suffix, to the
                // normalized location.
                var firstVariant = _xxx__xxx_xx___xx_x___xx("ÅÀÏ²ºêøñ", "G\u0008ãzË7ò") + normalized;
                var secondVariant = _xxx__xxx_xx___xx_x___xx("V18#)[G@", "3[\t¦Ù-ùb") + normalized  + _xxx__xxx_xx___xx_x___xx("=", "\u008E(É\u0091>");
                
                var thirdVariant    = _xxx__xxx_xx___xx_x___xx("", "jW{§³") + normalized;
                var fourthVariant = _xxx__xxx_xx___xx_x___xx("\u0005\0\u000Fò³¿¸", "" ) + normalized + _xxx__xxx_xx___xx_x___xx("\u008B", "Tu|^0(ð³ùÚ\u00826\u0084ÍÓ¾");


                // The untouched location is still compared without case. This catches stored
                // values the normalization would otherwise miss.
                query = query.Where(entry => entry.Location.ToLower() == location.ToLower() || entry.Location.ToLower() == firstVariant
                                                                                                                    || entry.Location.ToLower() == secondVariant || entry.Location.ToLower() == thirdVariant || entry.Location.ToLower() == fourthVariant );
            }
            else
            {
                query = query.Where(entry => entry.Location == location);
            }


            return query.ToList();
        }


        public _x_x_xxxx______xxxxxx__ ____xx__xx_xx_xx_xx(Guid sourceId, Guid fieldDefinitionId )
        {
            // Returns null when no value matches the source and field definition.
            return _x_x__x__x___x_x_xxx__xx<_x_x_xxxx______xxxxxx__>().FirstOrDefault(value => value.SourceId == sourceId && value.FieldDefinitionId == fieldDefinitionId);
        }
        public List<__x_xxxx__x_xx_x_xx___x> _____x__x_x___xx_xx_x_x(Guid thoughtId, _xxx_xxxxxx_x__xx_x_x_x kind )
        {
            // Links are matched on ThoughtIdB. Each kind accepts two Meaning values.
            if (kind == _xxx_xxxxxx_x__xx_x_x_x.Type)
            {
                return _x_x__x__x___x_x_xxx__xx<__x_xxxx__x_xx_x_xx___x>()
                .Where(link => link.ThoughtIdB == thoughtId && (link.Meaning == __xx_x_xxx___xxx___xx_._x_x_xxxxx_x_xx__xxx___x || link.Meaning == __xx_x_xxx___xxx___xx_._xx____x____xxxxx_xx_xx)).ToList();
            }
            
            if (kind == _xxx_xxxxxx_x__xx_x_x_x.Tag)
            {
                return _x_x__x__x___x_x_xxx__xx<__x_xxxx__x_xx_x_xx___x>()
                .Where(link => link.ThoughtIdB == thoughtId && (link.Meaning == __xx_x_xxx___xxx___xx_._x_xxx__x_xxx__xxxx || link.Meaning == __xx_x_xxx___xxx___xx_.__xx_x__xxx_x_xxx_x)).ToList();
            }
            // Any other kind throws, and the message ends with the kind's value.
            throw new Exception(_xxx__xxx_xx___xx_x___xx("", "\u0007µEM¿(\u0019üV£g") + String.Format("{0}", kind));
        }
    }
}
