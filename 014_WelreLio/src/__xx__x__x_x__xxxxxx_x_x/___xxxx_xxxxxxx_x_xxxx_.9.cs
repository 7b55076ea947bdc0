/*
 * Builds sets of thought ids for a brain and turns them into a final result, and separately
 * rewrites the ids inside a text stream. The stream method decodes the whole stream as UTF-8,
 * swaps source ids for target ids on pairs whose target has one of two types, then hands the text
 * to a brain-to-brain mapping step when the two brain ids differ. The private helpers each produce
 * one id set: recursive type descendants, link endpoints, tag intersections with exclusions, tag
 * unions, and date-range matches. The two public methods combine these sets, by union or by
 * intersection, and pass the outcome, with the active thought, limit, sort and filter text, to
 * ___x____xx____x______x_x. The try blocks log with a numeric code, rethrow only while a debugger
 * is attached, and otherwise return a fallback: null, an empty set or a failure result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
   public partial class ___xxxx_xxxxxxx_x_xxxx_
   {
      /// <summary>
      /// Rewrites the stream's text. It sizes a buffer to the stream's full Length, reads from the
      /// current position and decodes the bytes as UTF-8, then returns the rewritten text in a new
      /// stream; the input stream is not disposed here.
      /// </summary>
      private System.IO.Stream __x_xx_xxx_xx__xxx__xx(System.IO.Stream stream, System.Linq.IGrouping<System.Guid, System.Tuple<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>> idPairs, System.Guid sourceBrainId, System.Guid targetBrainId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_ options)
      {
         long length;
         length = stream.Length;
         byte[] buffer;
         buffer = new byte[length];
         stream.Read(buffer, 0, (int) length);
         string text;
         text = Encoding.UTF8.GetString(buffer);
         // Item1 of each pair is the target and Item2 is the source. Replacements run in the
         // group's order, so each pair works on text that earlier pairs may already have changed.
         foreach (Tuple<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx
         > pair in idPairs)
         {
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx target;
            target = pair.Item1;
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx source;
            source = pair.Item2;
            // Only pairs whose target Type is one of these two values are replaced; pairs of any
            // other type leave the text as it is.
            if (target.Type == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x______xxx_xxx__x__xx || target
                                                                                                                                           .Type ==
                WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._____x_x_xxx____xxxx___)
            {
               // Guid.ToString() gives the lowercase hyphenated form, so only ids written exactly
               // that way in the text are matched; a braced or uppercase copy of the same id is
               // left alone.
               text = text.Replace(source.Id.ToString(), target.Id.ToString());
            }
         }
         // When both brain ids are equal, no mapping object is built and the text keeps only the
         // per-pair replacements.
         if (sourceBrainId != targetBrainId)
         {
            _xx___xx__xxxx_xxx__x_x mapping;
            mapping = new _xx___xx__xxxx_xxx__x_x(sourceBrainId, targetBrainId);
            text = __x__x_xxxx______x_x__x._xxx__x__xx_x__x___x____(text, mapping, sourceBrainId, targetBrainId, options);
         }
         // The result is re-encoded as UTF-8 in a fresh MemoryStream whose position starts at
         // zero.
         return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(text));
      }
      /// <summary>
      /// Collects the non-type descendants of a type. It takes the set in Item of the child lookup
      /// for typeId, loads those thoughts, recurses into every child whose Kind is Type and adds
      /// every other child directly. Type thoughts themselves never enter the result. Example: type
      /// A has children B (a type) and x, and B has child y; the result is {x, y}.
      /// </summary>
      private HashSet<System.Guid> __xx___x_x____xx____xxx(_xxx____xx_____xx___x_ brain, System.Guid typeId)
      {
         HashSet<System.Guid> result;
         result = new HashSet<System.Guid>();
         HashSet<System.Guid> childIds;
         childIds = _xxxxxxxxx__x_______x__(brain, typeId, true, false, false)
             .Item;
         foreach (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought in
                  ___x__xx_x_xx_x_x__x_x__(brain, childIds, false)
                     .Thoughts)
         {
            if (thought.Kind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type)
            {
               result.UnionWith(__xx___x_x____xx____xxx(brain, thought.Id));
            }
            else
            {
               result.Add(thought.Id);
            }
         }
         return result;
      }
      private HashSet<System.Guid> __x____x___x____x__xxxxx(_xxx____xx_____xx___x_ brain)
      {
         // The connection is opened for this brain and disposed when the using block ends, on
         // success and on failure alike.
         using (__x_xx_xx_xxxxxx__xx___ connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(brain))
         {
            try
            {
               return connection.__xx_xxxxxxxxx_x_x_x();
            }
            catch (System.Exception ex)
            {
               // On failure the exception is logged with code 5889; outside a debugger the method
               // then returns null instead of a set.
               _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(
                  _xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("·ã§", "R\u0082\tî"),
                     new object[1] {ex}), 5889);
               if (Debugger.IsAttached)
               {
                  throw;
               }
               return null;
            }
         }
      }
      /// <summary>
      /// Returns both endpoints of every link that the connection yields for linkTypeId. Because
      /// the result is a set, a thought that sits on several such links appears only once.
      /// </summary>
      private HashSet<System.Guid> __x_x_x___xx__x___xxx_xx(_xxx____xx_____xx___x_ brain,
         System.Guid linkTypeId)
      {
         HashSet<System.Guid> result;
         result = new HashSet<System.Guid>();
         using (__x_xx_xx_xxxxxx__xx___ connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(brain))
         {
            foreach (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx link in
                     connection._xx_____x__x_x__xxxxxx_x(linkTypeId))
            {
               result.Add(link.ThoughtIdA);
               result.Add(link.ThoughtIdB);
            }
         }
         return result;
      }
      /// <summary>
      /// Tag filter. A thought must be under every included id and under none of the excluded ids,
      /// and forgotten thoughts are dropped at the end.
      /// </summary>
      private HashSet<System.Guid> _x_x___x_x_x_xxx_x__x_x(_xxx____xx_____xx___x_ brain,
         System.Collections.Generic.List<System.Guid> includedIds,
         System.Collections.Generic.List<System.Guid> excludedIds)
      {
         // With no included ids the work is handed to the union-based path, so only the excluded
         // ids matter there.
         if (includedIds.Count == 0)
         {
            return _x__xx_xxxxx__xx_xxxx__(brain, excludedIds);
         }
         HashSet<System.Guid> result;
         result = null;
         HashSet<System.Guid> childIds;
         // The first child set becomes the running result and each later set narrows it. Example:
         // children {1,2,3} and {2,3,4} leave {2,3}.
         foreach (System.Guid includedId in includedIds)
         {
            childIds = _xxxxxxxxx__x_______x__(brain, includedId, true, false, false)
                 .Item;
            if (result == null)
            {
               result = childIds;
            }
            else
            {
               result.IntersectWith(childIds);
            }
         }
         HashSet<System.Guid> excludedChildIds;
         // Each excluded id's children are removed in turn; the loop stops as soon as nothing is
         // left to remove from.
         foreach (System.Guid excludedId in excludedIds)
         {
            if (result == null)
            {
               break;
            }
            if (result.Count == 0)
            {
               break;
            }
            excludedChildIds = _xxxxxxxxx__x_______x__(brain, excludedId, true, false, false)
                     .Item;
            result.ExceptWith(excludedChildIds);
         }
         HashSet<System.Guid> forgottenIds;
         forgottenIds = new HashSet<System.Guid>();
         // The remaining thoughts are loaded with the flag set to true, and every one with a
         // ForgottenDateTime value is removed from the result.
         foreach (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought in
                  ___x__xx_x_xx_x_x__x_x__(brain, result, true).Thoughts)
         {
            if (thought.ForgottenDateTime.HasValue)
            {
               forgottenIds.Add(thought.Id);
            }
         }
         result.ExceptWith(forgottenIds);
         return result;
      }
      /// <summary>
      /// Unions the children of all given parents and passes that union on as the excluded set, so
      /// the returned set is whatever the connection gives for that exclusion.
      /// </summary>
      private HashSet<System.Guid> _x__xx_xxxxx__xx_xxxx__(_xxx____xx_____xx___x_ brain,
         System.Collections.Generic.List<System.Guid> parentIds)
      {
         HashSet<System.Guid> result;
         result = null;
         foreach (System.Guid parentId in parentIds)
         {
            HashSet<System.Guid> childIds;
            childIds = _xxxxxxxxx__x_______x__(brain, parentId, true, false, false)
                  .Item;
            if (result == null)
            {
               result = childIds;
            }
            else
            {
               result.UnionWith(childIds);
            }
         }
         // An empty parent list leaves result null; it becomes an empty set so that the exclusion
         // call still runs, then with nothing to exclude.
         if (result == null)
         {
            result = new HashSet<System.Guid>();
         }
         return __x_x_xxx__x____xxx____(brain, result);
      }
      /// <summary>
      /// Asks the connection for ids given an exclusion set. On failure it logs code 5973 and,
      /// outside a debugger, returns an empty set rather than null.
      /// </summary>
      private HashSet<System.Guid> __x_x_xxx__x____xxx____(_xxx____xx_____xx___x_ brain,
         HashSet<System.Guid> excludedIds)
      {
         using (__x_xx_xx_xxxxxx__xx___ connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(
                   brain))
         {
            try
            {
               return connection._xxx__xxxxxxxxx__x__xx_(excludedIds);
            }
            catch (System.Exception ex)
            {
               _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(
                  _xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("s?k", "\u009Dk¸FÁ§sD\u001E"),
                     new object[1] {ex}), 5973);
               if (Debugger.IsAttached)
               {
                  throw;
               }
               return new HashSet<System.Guid>();
            }
         }
      }
      /// <summary>
      /// Chooses the date query by dateFilter and always forwards from, to and forgottenFilter to
      /// it.
      /// </summary>
      private HashSet<System.Guid> _xx_x_xxxx__x___x_x_____(_xxx____xx_____xx___x_ brain,
         System.DateTime from, System.DateTime to,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx
            dateFilter,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx__x___xxx_x_xxx_xxx forgottenFilter,
         HashSet<System.Guid> additionalIds)
      {
         using (__x_xx_xx_xxxxxx__xx___ connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(
                   brain))
         {
            try
            {
               HashSet<System.Guid> result;
               result = null;
               // For this filter value the result is the union of two separate connection queries
               // over the same range.
               if (dateFilter ==
                   WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx
                      ._xxx__xxxx___xx__xx_____)
               {
                  result = connection.__x____x_xxxxxx__x___xx(from, to,
                     forgottenFilter);
                  HashSet<System.Guid> otherIds;
                  otherIds = connection._xx_x________xx_xx_x_x(from, to,
                     forgottenFilter);
                  result.UnionWith(otherIds);
               }
               else if (dateFilter ==
                        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx
                           ._x___x_x___x_____x__x_xx)
               {
                  result = connection.__xxx__x_xx_x_xxx_xx___x(from, to,
                     forgottenFilter);
               }
               else if (dateFilter ==
                        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx
                           ._xx__xx_xxxx_x_x_x_xx)
               {
                  // For this value the additionalIds are merged into the query result as well.
                  result = connection._x__xxxx__xx_x__xx__xx_(from, to,
                     forgottenFilter);
                  result.UnionWith(additionalIds);
               }
               else
               {
                  // Any other filter value throws with the value appended to the message. The
                  // throw sits inside the try, so the catch below logs it with code 6001 and,
                  // outside a debugger, the method returns null.
                  throw new System.Exception(
                     _xx_xx_xxxxxx_xxx___x("mQ58$+\r\u001B\u0004\u0012\u001A¥ÞöêÎÚÛâÔ©®\u0094°\u008C\u0093\u008B\u0087¨}{w#\0",
                        "p\u0018O`sgl±@XÆz9") + dateFilter);
               }
               return result;
            }
            catch (System.Exception ex)
            {
               _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(
                  _xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("Ô\u0086À", "3\u001B¦ºü"),
                     new object[1] {ex}), 6001);
               if (Debugger.IsAttached)
               {
                  throw;
               }
               return null;
            }
         }
      }
      /// <summary>
      /// Filters a brain by types, tags and dates, then builds the final result. Each stage either
      /// replaces result or intersects with it, depending on whether an earlier stage already
      /// produced a set.
      /// </summary>
      public WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ ___xx____xx_xxxxx__x_x_x(
         _xxx____xx_____xx___x_ brain,
         System.Guid activeThoughtId,
         List<System.Guid> typeIds,
         List<System.Guid> tagIds,
         List<System.Guid> excludedTagIds,
         System.DateTime from,
         System.DateTime to,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx
            dateFilter,
         int limit,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ sortField,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___ sortDirection,
         string filterText,
         HashSet<System.Guid> additionalIds)
      {
         // When this brain flag is false, the method returns the factory result at once and runs
         // no queries.
         if (!brain._______x_xxx_x_xx___x_x_)
         {
            return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
         }
         try
         {
            HashSet<System.Guid> result;
            result = new HashSet<System.Guid>();
            // Type ids are unioned. The special id _xxx__xx___xx_x_x_xxx__ takes its set from
            // __x____x___x____x__xxxxx. Any other id is first looked up as a thought; on success
            // with a non-null thought its recursive type descendants are used, and otherwise the
            // id is treated as a link type and the link endpoints are used.
            foreach (System.Guid typeId in typeIds)
            {
               if (typeId == _xxx__xx___xx_x_x_xxx__)
               {
                  HashSet<System.Guid> untypedIds;
                  untypedIds = __x____x___x____x__xxxxx(brain);
                  result.UnionWith(untypedIds);
               }
               else
               {
                  _x_x___x__x__xxxxx___xxx typeResult;
                  typeResult = __xx_____x_x_xx_xxxxxx_x(brain, typeId);
                  if (typeResult._xxx__xx__x____x_x_() && typeResult.Thought != null)
                  {
                     HashSet<System.Guid> typedIds;
                     typedIds = __xx___x_x____xx____xxx(brain, typeId);
                     result.UnionWith(typedIds);
                  }
                  else
                  {
                     HashSet<System.Guid> linkedIds;
                     linkedIds = __x_x_x___xx__x___xxx_xx(brain, typeId);
                     result.UnionWith(linkedIds);
                  }
               }
            }
            // The tag stage runs only when there are included or excluded tags.
            if (tagIds.Count > 0 || excludedTagIds.Count > 0)
            {
               // When the included tags contain _xx__xx_x_xxx_xx___x_xx, every tag in the brain is
               // fetched and passed as the parent list to the union-based path. All other included
               // and excluded tags are then ignored in this branch.
               if (tagIds.Contains(_xx__xx_x_xxx_xx___x_xx))
               {
                  WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.___xx_____x__x___x_xxx_x tagsResult;
                  tagsResult = _x___x_x_xxx___x___xxx(brain);
                  // A failed tag fetch logs only its first error under code 6044 and ends the
                  // whole call with a failure result.
                  if (!tagsResult._xxx__xx__x____x_x_())
                  {
                     _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(
                        _xx_xxxx__x_xxx__x______.FormatMessage(
                           _xx_xx_xxxxxx_xxx___x("pU4$+v3\u000B\u001FR\u001Eåó®áýÄÙ\u008B\u0098Äö°", ""),
                           new object[1] {tagsResult.Errors[0]}), 6044);
                     return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>
                        .___xxxx__x____x_x__xxx((List<string>) null);
                  }
                  List<System.Guid> allTagIds;
                  allTagIds = tagsResult.Thoughts.Select(
                        (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___
                            thought) => { return thought.Id; }
                     )
                     .ToList();
                  HashSet<System.Guid> untaggedIds;
                  untaggedIds = _x__xx_xxxxx__xx_xxxx__(brain, allTagIds);
                  // result starts empty, so intersecting it with no type filter would always give
                  // nothing; with no type ids the tag set replaces it instead. Example: no types
                  // and tag set {5,6} give {5,6}; types {4,5} and tag set {5,6} give {5}.
                  if (typeIds.Count == 0)
                  {
                     result = untaggedIds;
                  }
                  else
                  {
                     result.IntersectWith(untaggedIds);
                  }
               }
               else
               {
                  HashSet<System.Guid> taggedIds;
                  taggedIds = _x_x___x_x_x_xxx_x__x_x(brain, tagIds,
                     excludedTagIds);
                  if (typeIds.Count == 0)
                  {
                     result = taggedIds;
                  }
                  else
                  {
                     result.IntersectWith(taggedIds);
                  }
               }
            }
            // The date stage runs only when the filter is not OnlyForgotten and at least one of
            // from and to differs from DateTime.MinValue. It always asks for thoughts that are not
            // forgotten.
            if (dateFilter !=
                WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx.OnlyForgotten &&
                (!System.DateTime.MinValue.Equals(from) ||
                 !System.DateTime.MinValue.Equals(to)))
            {
               HashSet<System.Guid> datedIds;
               datedIds = _xx_x_xxxx__x___x_x_____(brain, from,
                  to, dateFilter,
                  WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx__x___xxx_x_xxx_xxx.OnlyNotForgotten,
                  additionalIds);
               // The same replace-or-intersect rule applies here: the date set replaces result
               // only when no type or tag stage ran.
               if (typeIds.Count == 0 && tagIds.Count == 0 &&
                   excludedTagIds.Count == 0)
               {
                  result = datedIds;
               }
               else
               {
                  result.IntersectWith(datedIds);
               }
            }
            else
            {
               // With no type, tag or date constraint, the base set comes from the exclusion query
               // with an empty exclusion set. OnlyForgotten with no types or tags also lands here.
               if (typeIds.Count == 0 && tagIds.Count == 0 &&
                   excludedTagIds.Count == 0)
               {
                  result = __x_x_xxx__x____xxx____(brain, new HashSet<System.Guid>());
               }
            }
            // The final id set, together with the active thought, limit, sort and filter text,
            // goes to the shared builder.
            return ___x____xx____x______x_x(brain, activeThoughtId,
               limit, sortField, sortDirection, filterText,
               result);
         }
         catch (System.Exception ex)
         {
            // Any exception is logged under code 6084; outside a debugger a failure result with a
            // null error list is returned.
            _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(
               _xx_xxxx__x_xxx__x______.FormatMessage(
                  _xx_xx_xxxxxx_xxx___x("å\u0095Ñ", ""),
                  new object[1] {ex}), 6084);
            if (Debugger.IsAttached)
            {
               throw;
            }
            return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>
               .___xxxx__x____x_x__xxx((List<string>) null);
         }
      }
      /// <summary>
      /// Returns the connection's id set. On failure it logs code 6098 and, outside a debugger,
      /// returns null.
      /// </summary>
      private HashSet<System.Guid> _x_xxxx_x_xxx_xxxxx____x(_xxx____xx_____xx___x_ brain)
      {
         using (__x_xx_xx_xxxxxx__xx___ connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(
                   brain))
         {
            try
            {
               return connection._xx____xx___xx___xxxx_();
            }
            catch (System.Exception ex)
            {
               _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(
                  _xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("ö¤æ", "ª¦\u001C \u00AD\u000FN"),
                     new object[1] {ex}), 6098);
               if (Debugger.IsAttached)
               {
                  throw;
               }
               return null;
            }
         }
      }
      /// <summary>
      /// Text search followed by optional date narrowing. The search result is always the base set,
      /// so the date set is intersected with it and never replaces it.
      /// </summary>
      public WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ _x___xxx_xx_____x____x(
         _xxx____xx_____xx___x_ brain,
         System.Guid activeThoughtId,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx_xx_x___x______x_x_ searchScope,
         string searchText,
         int maxMatches,
         System.DateTime from,
         System.DateTime to,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx                 dateFilter,
         int limit,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___          sortField,
         WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___       sortDirection,
         string filterText,
         HashSet<System.Guid> additionalIds)
      {
         // When this brain flag is false, the factory result is returned without opening a
         // connection.
         if (!brain._______x_xxx_x_xx___x_x_)
         {
            return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
         }
         try
         {
            HashSet<System.Guid> result;
            result = new HashSet<System.Guid>();
            using (__x_xx_xx_xxxxxx__xx___ connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(
                      brain))
            {
               // The search result replaces the empty set made just above; searchScope, searchText
               // and maxMatches go straight to the connection, which is disposed before any
               // filtering.
               result = connection._x_xx_xx_x_xxx_________(searchScope, searchText, maxMatches);
            }


            // Date narrowing is skipped for OnlyForgotten, and also when both from and to equal
            // DateTime.MinValue; only not-forgotten dated thoughts are kept.
            if (dateFilter !=
                __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx.OnlyForgotten)
            {
               if (!DateTime.MinValue.Equals(from) ||
                   !DateTime.MinValue.Equals(to))
               {
                  HashSet<System.Guid> datedIds;
                  datedIds = _xx_x_xxxx__x___x_x_____(brain, from, to,
                     dateFilter,
                     WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx__x___xxx_x_xxx_xxx.OnlyNotForgotten,
                     additionalIds);
                  result.IntersectWith(datedIds);
               }
            }
            // The searched and date-filtered set goes to the same builder as the type and tag
            // filter path.
            return ___x____xx____x______x_x(brain, activeThoughtId,
               limit, sortField, sortDirection, filterText, result);
         }
         catch (System.Exception ex)
         {
            // Any exception is logged under code 6129; outside a debugger a failure result with a
            // null error list is returned.
            _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(
               _xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u0011A\u0005", ""),
                  new object[1] {ex}), 6129);
            if (Debugger.IsAttached)
            {
               throw;
            }
            return WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>
               .___xxxx__x____x_x__xxx((List<string>) null);
         }
      }
   }
}
