/*
 * Validates and normalizes a proposed link between two thoughts, derives the link's meaning from
 * the thoughts' kinds and the relation, and tests an existing link for a Type-kind endpoint. The
 * validation method may swap the pair so that one relation is only handled in its mirrored form.
 * It then picks a meaning, rejects pairs that a database lookup flags, and, when replaceExisting
 * is set, removes a competing Type link on the second thought before reporting success. A
 * Guid-based overload looks up the thought and the linked thoughts in the database, then delegates
 * to an overload that takes thought objects. The last method finds a link in either direction and
 * reports whether the endpoint that matters for its relation is a Type thought.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx_x_xxxxx__xx_xxxxx_;
using WelreLio.__xx_x__x__xxxx_______;
using WelreLio.__xxxx_xx__xxx_xxxxx__;
using static WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using static WelreLio.__xx_x_xxxxx__xx_xxxxx_._xxxx_xx_xxxx_xx___xxx._xx___xx_x_x_xx_xx_xx_;
using static WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x._xx_x_xx__xxx__x_xx_x_x_;
using static WelreLio.__xxxx_xx__xxx_xxxxx__._xxx_x_xx_xx_______xxxx._x_____xx_xx_xxx_xx_xxx_;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
  public partial class ___xxxx_xxxxxxx_x_xxxx_ //_ROUTING
  {
    /// <summary>
    /// Each rejection returns a failure holding one message or error list, and acceptance returns
    /// success with a null value. The out parameters are set before the first check, so on failure
    /// they hold whatever stage was reached, and callers read the swapped pair, normalized relation
    /// and meaning from them.
    /// </summary>
    private _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x __x_xxxx_xxxxxx_xxxxx_
      (
        __x_xx_x__x_xx_x__x__xx_ database,
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thoughtA,
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thoughtB,
        __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ relation,
        out __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ resultThoughtA,
        out __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ resultThoughtB,
        out __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ resultRelation,
        out __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx meaning,
        out bool swapped,
        bool replaceExisting
      )
    {
      // Every out parameter is assigned up front so each early return compiles. meaning starts at
      // _x__xx_xxxxx__x___x_xxxx and changes only when a kind/relation branch below matches.
      meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._x__xx_xxxxx__x___x_xxxx;
      swapped = false;
      resultThoughtA = thoughtA;
      resultThoughtB = thoughtB;
      resultRelation = relation;

      // A thought may not link to itself; the check compares Ids, not references.
      if (resultThoughtA.Id == resultThoughtB.Id)
      {
        return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
          .___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("MXRYHXIPIr~>%!c|:haH\\~Y\u0004t\u001C", "©§\u0018º") });
      }

      // Rejects the _x_xx_________x___x___xx member as well as the enum's raw zero value.
      if
      (
         resultRelation == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__._x_xx_________x___x___xx
         || (int)resultRelation == 0
      )
      {
        return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
          .___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("\u000C73\n\u0004\u0006Yìîàþ¼", "\u0086¨\\Ã") });
      }

      // The mirrored relation is normalized here: A and B are exchanged and the relation becomes
      // ___x______x____xxx___x, so the rest of the method only handles that form. For example, (X,
      // Y, _xx__x_________xx_x__x) becomes (Y, X, ___x______x____xxx___x) with swapped set to
      // true.
      if (resultRelation == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__._xx__x_________xx_x__x)
      {
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ temp = resultThoughtA;
        resultThoughtA = resultThoughtB;
        resultThoughtB = temp;
        resultRelation = __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.___x______x____xxx___x;
        swapped = true;
      }

      // Kinds are read after any swap, so sourceKind belongs to whichever thought ends up first.
      __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x sourceKind = resultThoughtA.Kind;
      __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x
        targetKind = resultThoughtB.Kind;

      // An Event-kind thought on either side is rejected before any meaning is chosen.
      if (sourceKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Event
          || targetKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Event)
      {
        return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
          .___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("I\u001D,[+=*z&%%}rr~)Áø½\u001E", "¹_\u0004MU") });
      }

      // This is the default failure message for the zero-meaning check below; only the Type branch
      // replaces it.
      string errorMessage = _xx_xx_xxxxxx_xxx___x("s\u001B\u0003\u0015ZOo2*/-p-¼ñ»", "Øxr\u007F");

      // Normal and System sources get a fixed meaning whatever the relation or target kind. Tag
      // and Type sources get a meaning only for the ___x______x____xxx___x or
      // _xxx__x_x_x_x_x_____x___ relations.
      if (sourceKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Normal)
      {
        meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx.__xx_______xxxxx___x_x__;
      }

      else if (sourceKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.System)
      {
        meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx.__xx_xxxx_x__xxxx____x_;
      }

      else if (sourceKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Tag)
      {
        // A Tag source with ___x______x____xxx___x gives _x__x_xx__xx_xxxxx___ for a Normal or
        // Type target and _xx_x__xxx_____xx___x for a Tag target. Any other target kind, such as
        // System, leaves meaning as it was.
        if (resultRelation == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.___x______x____xxx___x)
        {
          if
            (
             targetKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Normal
             || targetKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type
            )
          {
            meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._x__x_xx__xx_xxxxx___;
          }

          else if (targetKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Tag)
          {
            meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._xx_x__xxx_____xx___x;
          }
        }

        else if
          (
           resultRelation == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__._xxx__x_x_x_x_x_____x___
          )
        {
          meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx.__xx_______xxxxx___x_x__;
        }
      }

      else if (sourceKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type)
      {
        // A Type source with ___x______x____xxx___x gives _xx__x_x__xxxxxxxx_x_x for a Normal
        // target and _x______x___xxxxxxx_xxxx for a Type target.
        if (resultRelation == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.___x______x____xxx___x)
        {
          if (targetKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Normal)
          {
            meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._xx__x_x__xxxxxxxx_x_x;
          }

          else if (targetKind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type)
          {
            meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._x______x___xxxxxxx_xxxx;
          }

          else
          {
            // Only this combination overrides the default error message, and meaning is left
            // untouched.
            errorMessage = _xx_xx_xxxxxx_xxx___x("", "");
          }
        }

        else if
          (
           resultRelation == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__._xxx__x_x_x_x_x_____x___
          )
        {
          meaning = __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx.__xx_______xxxxx___x_x__;
        }
      }

      // A meaning equal to the enum's zero value is rejected with errorMessage.
      if (meaning == 0)
      {
        return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
          .___xxxx__x____x_x__xxx(new string[] { errorMessage });
      }

      else if
        (
         meaning
         == __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._x______x___xxxxxxx_xxxx
         && _x_x_xxxx__xx__x_xxxxx_
           (
             database.___xx__x_xxxx____xx_xx,
             __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type
           )
           .Item._x_x__xxx_xxx__xxxx_xxx_
           (
             resultThoughtB.Id
           )
           .___xxx_x_x__xx_xx_x___x_
           (
             resultThoughtA.Id
           )
      )
      {
        // Reached when meaning is _x______x___xxxxxxx_xxxx (Type to Type) and the lookup built
        // from the database's Type data, queried with B's Id and then A's Id, returns true.
        return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
          .___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("^\u001E\u0004ECJh2\u000E\"<VB&;j1?!(rA`qY~í¿ÃÀÊÆÄî¶·»­¨©´¢", "õEÚ¬Zù") });
      }
      else if
         (
           meaning
           == __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._xx_x__xxx_____xx___x
           && _x_x_xxxx__xx__x_xxxxx_
           (
             database.___xx__x_xxxx____xx_xx,
             __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Tag
           )
           .Item._x_x__xxx_xxx__xxxx_xxx_
           (
             resultThoughtB.Id
           )
           .___xxx_x_x__xx_xx_x___x_
           (
             resultThoughtA.Id
           )
      )
      {
        // The same test for _xx_x__xxx_____xx___x (Tag to Tag), using the lookup built from Tag
        // data.
        return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
          .___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("\\J\u000BSM4\"#%(C\u001E\u001EX\u001CôèõïÇ\u0089ÙÙÈ¤\u00A0º¾Á\u0084\u0086\u0098\u0096%{ri\u0001ZJGH!8&<\u0004GCU\u001Fúéýñü\u0086ÙÕÜ±", "\u000Bx>[Áqé¶Xõ") });
      }
      else if (replaceExisting == true)
      {
        // Replacement applies only to the two meanings that come from a Type source with
        // ___x______x____xxx___x. For every other meaning replaceExisting has no effect.
        if
          (
            meaning
            == __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._x______x___xxxxxxx_xxxx
            || meaning
            == __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._xx__x_x__xxxxxxxx_x_x
          )
        {
          // Collects B's existing Type-kind links whose meaning is either of those two values.
          List<__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx>
            existingLinks =
            database
            .__x_x_______x_xxxx__x_x
            ._xx_xxx_xxx__x_x____x_x
            (
              resultThoughtB.Id,
              __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type
            )
            .Where
            (
              link
              =>
                link.Meaning
                == __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._xx__x_x__xxxxxxxx_x_x
                ||
                link.Meaning
                == __x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx._x______x___xxxxxxx_xxxx
            )
            .ToList();

          if (existingLinks.Count > 0)
          {
            // Only the first match is examined, so with several matches the rest stay in place.
            __x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx existingLink = existingLinks[0];

            // If that link already has A as its ThoughtIdA, nothing is removed and a failure is
            // returned.
            if (existingLink.ThoughtIdA == resultThoughtA.Id)
            {
              return
                _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
                .___xxxx__x____x_x__xxx
                (
                  new string[] { _xx_xx_xxxxxx_xxx___x("X{\u007F\u0001ZJGH!8&<\u0004G\u0002\u001C\u0012èªðôíÃÌÐÂâ¬¨¾\u00AD\u0091\u009F", "Ck =ú ïVÕ") }
                );
            }

            // Otherwise the existing link is removed by its Id before success is returned.
            _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x
              removeResult
                = __xxxx_x_xx_x_xx_xx_x_x
                (
                  database,
                  new List<Guid> { existingLink.Id }
                );

            // A failed removal passes its errors through unchanged and aborts the validation.
            if (!removeResult._xxx__xx__x____x_x_())
            {
              return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
                .___xxxx__x____x_x__xxx(removeResult.Errors);
            }
          }
        }
      }
      // Success carries no value; the results are in the out parameters.
      return _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);
    }


    /// <summary>
    /// Resolves Ids to thought objects, then delegates to the overload with the same name, passing
    /// option and the optional dictionaries and nameResolver through unchanged.
    /// </summary>
    private _x_xxx_x_x_x__xx_xx__xx_.__xxx_x_x__xxx_xxxxx__xx __x_x__xxx_xxxx_x___xxxx
      (
        __x_xx_x__x_xx_x__x__xx_ database,
        Guid thoughtId,
        List<Guid> linkedThoughtIds,
        __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ relation,
        bool option,
        Dictionary<__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx, List<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>>?
          linkDetails = null,
        Dictionary<Guid, List<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_>>?
          thoughtDetails = null,
        Dictionary<Guid, string>? thoughtNames = null,
        Dictionary<Guid, List<string>>? thoughtLabels = null,
        Func<Guid, string>? nameResolver = null
      )
    {
      // When this database flag is false, the method returns the parameterless failure result
      // without reading any thought data.
      if (!database.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
      {
        return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_x_x__xxx_xxxxx__xx>
          ._x_x__xxx_xxx_xxx_x__xxx();
      }

      // The property is read and the value discarded, so only evaluating its getter takes effect.
      _ = database._xx___xx_____xxxx_xxxx_;

      // The thought is looked up with one accessor and, if that returns null, with a second. If
      // both return null, null is passed on to the overload.
      __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought =
        database.__x_x_______x_xxxx__x_x
          ._xx_x___x__xx_x_xxxx_x_<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>(thoughtId);

      if (thought == null)
      {
        thought = database.__x_x_______x_xxxx__x_x
          ._x__x_x_xxxx_xx_x___xx_x<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>(thoughtId);
      }

      // All linked Ids are resolved in one call, with true as the second argument.
      List<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___> linkedThoughts =
        database.__x_x_______x_xxxx__x_x.___xx_xxxx_xx__xx__x__x(linkedThoughtIds, true);

      return __x_x__xxx_xxxx_x___xxxx
        (
          database,
          thought,
          linkedThoughts,
          relation,
          option,
          linkDetails,
          thoughtDetails,
          thoughtNames,
          thoughtLabels,
          nameResolver
        );
    }


    /// <summary>
    /// Returns false when no link joins the two thoughts. Otherwise the result depends on the
    /// link's relation and on which endpoint has the Type kind.
    /// </summary>
    private bool _x___x_xx___x__xxx_x_x
      (
        __x_xx_x__x_xx_x__x__xx_ database,
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thoughtA,
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thoughtB
      )
    {
      // The link is looked up stored as (A, B) first and only then as (B, A), so the first match
      // wins.
      __x_xx_xx__xx__x_x_xxx?
        link =
          database.__x_x_______x_xxxx__x_x
            ._x_xxxx_xxx___xx_x___xx
              (
                thoughtA.Id,
                thoughtB.Id
              )
          ??
          database.__x_x_______x_xxxx__x_x
            ._x_xxxx_xxx___xx_x___xx
              (
                thoughtB.Id,
                thoughtA.Id
              );

      if (link == null)
      {
        return false;
      }

      // Renames the pair so thoughtA is the link's ThoughtIdA, which makes the caller's argument
      // order irrelevant. For example, a call with (Y, X) for a stored link X→Y leaves the locals
      // as (X, Y).
      if (link.ThoughtIdA != thoughtA.Id)
      {
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ temp = thoughtB;
        thoughtB = thoughtA;
        thoughtA = temp;
      }

      // For _xxx__x_x_x_x_x_____x___ either endpoint being Type returns true, and if neither is,
      // control falls through to false. For ___x______x____xxx___x only B's kind is checked, and
      // for any other relation only A's.
      if
        (
         link.Relation ==
         __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__._xxx__x_x_x_x_x_____x___
        )
      {
        if
          (
            thoughtA.Kind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type
            ||
            thoughtB.Kind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type
          )
        {
          return true;
        }
      }
      else if
        (
         (link.Relation ==
          __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.___x______x____xxx___x
            ? thoughtB
            : thoughtA).Kind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Type
        )
      {
        return true;
      }

      return false;
    }
  }
}
