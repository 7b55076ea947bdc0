/*
 * Joins a target thought to each thought in a list by updating an existing link or building a new
 * one, and collects the id of every link that results. It first checks two brain settings,
 * rejecting the whole call when one is off or when type or tag thoughts are involved and not
 * allowed. It then passes the brain one of three strings, chosen by target kind and join count,
 * and registers the target with the brain's _____x_xx_xx_____xx_xx__ member. Each joined thought
 * follows exactly one path: a self-join or an existing forward link is only reported, a reverse
 * link is updated when accepted, and otherwise a new link is built from a join helper's outputs.
 * Finally the link ids and the changed thoughts are handed to the brain's _x____x_____xxxx_xxxx__
 * member and the first link id is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public partial class _x_x__xx_xx_xxxx_xxx_xxx {
    /// <summary>
    /// The optional dictionaries are only read when linkAttachments is non-null and holds a link
    /// touching a joined thought, so plain joins can leave all of them null.
    /// </summary>
    private WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xxx____xxxx___xxxx__
      ____x__xxx__xxx_x(
        _x_x___xx__xx___x_x_xx_ brain,
        ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ targetThought,
        List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> thoughtsToJoin,
        ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ relation,
        bool acceptReverseLinks,
        Dictionary<
          ___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x,
          List<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>
        > linkAttachments = null,
        Dictionary<
          Guid,
          List<___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__>
        > linkEntries = null,
        Dictionary<
          Guid,
          string
        > linkTexts = null,
        Dictionary<
          Guid,
          List<string>
        > linkTextLists = null,
        Func<
          Guid,
          string
        > resolveText = null
      ) {
        // When this setting is off the call returns at once, through a static method of the
        // generic result type, before any brain state is touched.
        var isEnabled = brain._x_xxxx______________x._xx_x_x_xx____x_xx__xx__;
        if(!isEnabled) {
          return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx
            <WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xxx____xxxx___xxxx__>.
            ___x____xxx_x_x_x___xx();
        }

        // A single Type or Tag thought anywhere, as target or among the joined thoughts, cancels
        // the whole call, so no link is made even for the other thoughts in the list.
        var allowsTypesAndTags = brain._x_xxxx______________x.__xxx________x__x__xxx__;
        if(!allowsTypesAndTags) {
          if(
            targetThought.Kind==
              ___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type ||
            targetThought.Kind==
              ___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Tag ||
            thoughtsToJoin.Where(thought=>
              (thought.Kind==
                ___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type) ||
              (thought.Kind==
                ___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Tag)
            ).Count()>0
          ) {
            // The TypesAndTags value is passed on before the early return, so the refusal is not
            // silent.
            _x__valleren___xx_._x________xxxx__x___xx__(
              ___x___xxx_x_x__x_____x_.__xxxx____x_xx__xxxx__xx.TypesAndTags
            );
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx
              <WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xxx____xxxx___xxxx__>.
              __x_xxxxx___x__x____x_x_();
          }
        }

        // Captured once before any joins and used later only to gate the extra brain call made
        // after a single successful join.
        bool syncIsMissing = 
          brain._____x_xx_xx_____xx_xx__==null;

        // A Tag target wins over the count check. With zero or one joined thought and a non-Tag
        // target, the third string pair is used.
        if(targetThought.Kind==
            ___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Tag) {
          brain.
            __x__xxx_xxxxxxxx_x_x(
              _x__x___xxxx__xx___xx_xx("*èéûµñÌÄãß¢", "EBÂ5]\u008fÎ")
            );
        }
        else if(thoughtsToJoin.Count>1) {
          brain.
            __x__xxx_xxxxxxxx_x_x(
              _x__x___xxxx__xx___xx_xx("\u0082°\u0081\u0083Ý¶kg{D{IIPN('!", "")
            );
        }
        else {
          brain.
            __x__xxx_xxxxxxxx_x_x(
              _x__x___xxxx__xx___xx_xx("", "zÔ\u009d¬\u0090/Sl~")
            );
        }

        // The target id is registered before the loop, so it stays registered even when no join
        // produces a link.
        brain.
          _____x_xx_xx_____xx_xx__.
          ___x___xx_xxx_x______xx.
          __x_xxx____xx_xxx_x_x__x(
            _xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx.
              _xx_xx___x_xxxx_x_x(
                targetThought.Id
              )
          );

        // Hash sets keep each thought object once, even when the same object ends up in several
        // new links during this call.
        var changedThoughtsA = 
          new HashSet<
            ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_
          >();

        var changedThoughtsB = 
          new HashSet<
            ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_
          >();

        // Ids are appended in the order of thoughtsToJoin, and that order decides which id the
        // method returns.
        var resultLinkIds =
          new List<Guid>();

        // With an empty list the loop does nothing and the method returns Guid.Empty.
        foreach(var thought in thoughtsToJoin) {

          var joinedThought = thought;

          var newLink = 
            null as ___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x;

          // A thought joined to itself produces no link. The message carries the target id, and
          // the loop goes on with the remaining thoughts.
          if(targetThought.Id == joinedThought.Id) {
            _x__x____xxx__x_x_x___x_.
              __xxxx_x_xxxxxxx__x_x_x_(
                WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x.
                  _x___xx_x_x_x_xx__xxxxxx(
                    _x__x___xxxx__xx___xx_xx("¢\u0089\u0081Ñ\u0089%`ztJ\u0008[^R1,:-@", "»Âß\u0083#ÉHÉü\u000c") +
                      $"{targetThought.Id}" +
                      _x__x___xxxx__xx___xx_xx("Þrb4rVZU[X", "\u009dW<Í\u0015Ç×R")
                  )
              );
          }
          else {
            var existingLink = null as ___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x;

            // When this check passes, the link is looked up forward first and then in reverse, and
            // in both cases it is updated with the target and joined ids in that order.
            if(___x__x_xx_x___x_x___x__(
              brain,
              targetThought,
              joinedThought
            )) {
              var link = (
                  brain.
                    __x_x_x___xx_xxx_xx_xx_x.
                      _x_xxxx_xx__x_x__x_x__x_(
                        targetThought.Id,
                        joinedThought.Id
                      )
                  ??
                  brain.
                    __x_x_x___xx_xxx_xx_xx_x.
                      _x_xxxx_xx__x_x__x_x__x_(
                        joinedThought.Id,
                        targetThought.Id
                      )
                );

              var firstThought =
                targetThought;

              var secondThought =
                joinedThought;

              if(link.ThoughtIdA !=firstThought.Id) {
                var swapThought =secondThought;
                secondThought = firstThought;
                firstThought = swapThought;
              }

              // A failed update only produces a message carrying the link id. The link id is added
              // to the results only on success.
              if(!_x_x_xxxx__x__x__xx____x(
                  brain,
                  link.Id,
                  targetThought.Id,
                  joinedThought.Id,
                  relation
                )._xxx__x_xxxx__xxxxxx_xx()) {
                _x__x____xxx__x_x_x___x_.
                  __xxxx_x_xxxxxxx__x_x_x_(
                    WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x.
                      _x___xx_x_x_x_xx__xxxxxx(
                        _x__x___xxxx__xx___xx_xx("©\u0090\u0096's.xsUO\u0011TV(&t", "\u009711ð \"\n1\u000b¯m#Þ«") +
                          $"{link.Id}"
                      )
                  );
              }
              else {
                resultLinkIds.Add(link.Id);
              }
            }
            else if(
              (existingLink =
                brain.
                  __x_x_x___xx_xxx_xx_xx_x.
                    _x_xxxx_xx__x_x__x_x__x_(
                      targetThought.Id,
                      joinedThought.Id
                    )
              )!=null
            ) {
              // A forward link already exists and the check above did not pass, so nothing is
              // changed and the link id is not returned.
              _x__x____xxx__x_x_x___x_.
                __xxxx_x_xxxxxxx__x_x_x_(
                  WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x.
                    _x___xx_x_x_x_xx__xxxxxx(
                      _x__x___xxxx__xx___xx_xx("Bia1i\u0004F]])!7u9\u001b\u0003\u0002\u000c\u0016èê´÷ËÇÛ\u0097", "\u00883/\u0016å6åÏºuï\u0083]") +
                        $"{existingLink.Id}"
                    )
                );
            }
            else if(
              (existingLink =
                brain.
                  __x_x_x___xx_xxx_xx_xx_x.
                    _x_xxxx_xx__x_x__x_x__x_(
                      joinedThought.Id,
                      targetThought.Id
                    )
              )!=null
            ) {
              // Only a reverse link exists, and acceptReverseLinks decides whether it is updated
              // through the same helper or only reported with its id.
              if(acceptReverseLinks) {
                if(!_x_x_xxxx__x__x__xx____x(
                    brain,
                    existingLink.Id,
                    targetThought.Id,
                    joinedThought.Id,
                    relation
                  )._xxx__x_xxxx__xxxxxx_xx()) {
                  _x__x____xxx__x_x_x___x_.
                    __xxxx_x_xxxxxxx__x_x_x_(
                      WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x.
                        _x___xx_x_x_x_xx__xxxxxx(
                          _x__x___xxxx__xx___xx_xx("", "¥ü\u00ad\u000f¾6\u0091") +
                            $"{existingLink.Id}"
                        )
                    );
                }
                else {
                  resultLinkIds.Add(existingLink.Id);
                }
              }
              else {
                _x__x____xxx__x_x_x___x_.
                  __xxxx_x_xxxxxxx__x_x_x_(
                    WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x.
                      _x___xx_x_x_x_xx__xxxxxx(
                        _x__x___xxxx__xx___xx_xx("\u0080«¿ÿ«Æ\u0080\u009b\u009fjlh8mC[QI1,p;7\u000b\u0007S", "") +
                          $"{existingLink.Id}"
                      )
                  );
              }
            }
            else {
              // No link exists in either direction. The joined thought is registered before the
              // join helper can alter it.
              brain.
                _____x_xx_xx_____xx_xx__.
                ___x___xx_xxx_x______xx.
                __x_xxx____xx_xxx_x_x__x(
                  _xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx.
                    _xx_xx___x_xxxx_x_x(
                      joinedThought.Id
                    )
                );

              var meaning =
                ___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.
                  ___x_xx_xxxx__x_xxxxx__x;

              // Both type ids are saved before the helper runs because they are written back onto
              // thoughtA and thoughtB afterwards.
              var targetTypeId =
                targetThought.TypeId;

              var joinedTypeId =
                joinedThought.TypeId;
             
              // The final true is passed to the helper, which returns a result plus outputs: the
              // ordered pair thoughtA and thoughtB, the link relation, the meaning and a reversed
              // flag. The initial value of meaning is always overwritten by the out parameter.
              var joinResult =
                ___xx__x_xxxx__xx_xx__x_(
                  brain,
                  targetThought,
                  joinedThought,
                  relation,
                  out var thoughtA,
                  out var thoughtB,
                  out var linkRelation,
                  out meaning,
                  out var reversed,
                  true
                );

              // Only the first entry of Errors is put into the message, so a failed result is
              // expected to carry at least one error.
              if(!joinResult._xxx__x_xxxx__xxxxxx_xx()) {
                _x__x____xxx__x_x_x___x_.
                  __xxxx_x_xxxxxxx__x_x_x_(
                    WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x.
                      _x___xx_x_x_x_xx__xxxxxx(
                        _x__x___xxxx__xx___xx_xx("", "")+
                          joinResult.Errors[0]
                      )
                  );
              }
              else {
                //Valid
                thoughtA.TypeId = 
                  reversed? joinedTypeId: 
                    targetTypeId;

                // Each thought keeps the type id it had before the join, whichever end it lands
                // on. For example, with target type T, joined type J and reversed true, thoughtA
                // gets J and thoughtB gets T.
                thoughtB.TypeId = 
                  reversed? targetTypeId:
                    joinedTypeId;

                // The extra call happens only when the brain had no _____x_xx_xx_____xx_xx__
                // member at the start, exactly one thought is being joined, and the meaning is one
                // of the two listed values.
                if(syncIsMissing && thoughtsToJoin.Count==1) {
                  if(
                    meaning==
                      ___x___xxx_x_x__x_____x_.
                        __xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx
                    ||
                    meaning==
                      ___x___xxx_x_x__x_____x_.
                        __xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x
                  ) {
                    brain.
                      ____xx_xxx_xxx_x_x_xxxx_(
                        _x__x___xxxx__xx___xx_xx("¼vtànC¬¿»>AÝ£¼fµ", ""));
                  }
                }

                // Both sets are passed on separately after the loop, set A first.
                changedThoughtsA.Add(
                  thoughtA
                );

                changedThoughtsB.Add(
                  thoughtB
                );

                // The link relation comes from the helper's output, not straight from the relation
                // argument, since the helper may reorder the pair.
                newLink = 
                  ___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x._x_x_____xxxx_x___xx_x_x(
                  );

                newLink.BrainId = brain._x__xxx_xx_x_x_x__x;
                newLink.ThoughtIdA = thoughtA.Id;
                newLink.ThoughtIdB = thoughtB.Id;
                newLink.Relation = linkRelation;
                newLink.Meaning = meaning;

                if(linkAttachments!=null) {
                  // The previous link is the first key that has the current thought at either end.
                  // When there is no match, nothing is copied and the link keeps its defaults.
                  var previousLink =
                    linkAttachments.Keys.FirstOrDefault(link=>
                      link.ThoughtIdA==thought.Id ||
                      link.ThoughtIdB==thought.Id
                    );

                  if(previousLink!=null) {
                    newLink.Name = previousLink.Name;
                    newLink.TypeId = previousLink.TypeId;
                    newLink.Thickness = previousLink.Thickness;
                    newLink.___xx_xxx_xx___xx__xxx_ = previousLink.___xx_xxx_xx___xx__xxx_;

                    // The new link's attachment collection is fetched first so that the copy below
                    // has somewhere to write to.
                    var newLinkAttachments =
                      __xx__x_x_x____xxxx_xx_(
                        brain._x_xxxx______________x,
                        newLink.Id,
                        newLink._x_xx__xxxx_xxxx____x__
                      ).Data.Attachments;

                    // linkEntries, linkTexts and linkTextLists are indexed by previousLink.Id, so
                    // whenever linkAttachments yields a match they must be non-null and hold that
                    // key, or the indexer throws.
                    ___x_x____xx_x_xxxxx_xx_(
                      brain,
                      previousLink.Id,
                      newLink.Id,
                      previousLink._x_xx__xxxx_xxxx____x__,
                      newLink._x_xx__xxxx_xxxx____x__,
                      linkAttachments[previousLink],
                      linkEntries[previousLink.Id],
                      newLinkAttachments,
                      resolveText,
                      linkTexts[previousLink.Id],
                      linkTextLists[previousLink.Id],
                      true
                    );
                  }
                }

                // These two calls, with Delete and Insert, are made before the link is added to
                // the brain's link store.
                brain.
                  _____x_xx_xx_____xx_xx__.
                  __x__x_xx_x_xx_xxxxx_(
                    newLink,
                    ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Delete
                  );

                brain.
                    _____x_xx_xx_____xx_xx__.
                    __xx___xx_x_x_x___x_x__x(
                      newLink,
                      ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Insert
                    );

                // The link is stored before the Created record is made, and that record uses the
                // name, which may have been copied from the previous link.
                brain.
                  __x_x_x___xx_xxx_xx_xx_x.
                    _____x____xxxx_x__xxxxx_(newLink);

                // The fourth argument is null here, and the fifth is the link's name.
                ____xx__x____xxx__xx__x(brain, 
                  newLink,
                  ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.Created,
                  null,
                  newLink.Name
                );

                resultLinkIds.Add(
                  newLink.Id
                );

                // This overrides the type id written above: for these two meanings a Type thoughtA
                // becomes thoughtB's type.
                if(thoughtA.Kind==___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type) {
                  if(
                    meaning==
                      ___x___xxx_x_x__x_____x_.
                        __xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx
                    ||
                    meaning==
                      ___x___xxx_x_x__x_____x_.
                        __xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x
                  ) {
                    // thoughtB is passed with Update before its TypeId changes, and again after
                    // the change and the save below.
                    brain.
                      _____x_xx_xx_____xx_xx__.
                      __x__x_xx_x_xx_xxxxx_
                        <WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(
                      thoughtB,
                      ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update
                    );

                    thoughtB.TypeId = 
                      thoughtA.Id;

                    // thoughtB is saved with both flags true, then a SetType record is made that
                    // names thoughtA.
                    brain.
                      __x_x_x___xx_xxx_xx_xx_x.
                      _xxx_x_xx__xxxx_x_xx__(
                        thoughtB,
                        true,
                        true
                      );

                    ____xx__x____xxx__xx__x(brain, 
                      thoughtB,
                      ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.SetType,
                      null,
                      thoughtA.Name
                    );

                    brain.
                      _____x_xx_xx_____xx_xx__.
                      __xx___xx_x_x_x___x_x__x(
                        thoughtB,
                        ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update
                    );

                    brain.
                      _____x_xx_xx_____xx_xx__.
                      ___x___xx_xxx_x______xx.
                      __x_xxx____xx_xxx_x_x__x(
                        _xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx.
                          _xx_xx___x_xxxx_x_x(
                            thoughtB.Id
                          )
                    );

                    // thoughtB's id is passed on right away here, and again with set B after the
                    // loop.
                    brain.
                      _x____x_____xxxx_xxxx__.
                      _x_xxxxxx____x____x_____(
                        new[] { thoughtB.Id }
                      );
                  }
                }

                // This meaning is also one of the two values checked above, so a Type join with it
                // runs both blocks.
                if(
                  meaning==
                    ___x___xxx_x_x__x_____x_.
                      __xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x
                ) {
                  brain.
                    _x____x_____xxxx_xxxx__.
                    __x_x_x__x__xx__xxx___x();

                  brain.
                      _____x_xx_xx_____xx_xx__.
                      ___x___xx_xxx_x______xx.
                      _xxxxxxxx_xxxxx_xxx_xx_();
                }

                // This meaning triggers a separate pair of calls on the same two brain members.
                if(
                  meaning==
                    ___x___xxx_x_x__x_____x_.
                      __xxx_xxx_xxx_x_xxx_x_x_._xxxx_xxxx_x_xx_xx__xxx_
                ) {
                  brain.
                    _x____x_____xxxx_xxxx__.
                    _xxxx___xxxxx__xx__x__();

                  brain.
                      _____x_xx_xx_____xx_xx__.
                      ___x___xx_xxx_x______xx.
                      ____xxx___x___x_xx_xx_xx();
                }
              }
            }
          }
        }

        // The order is link ids first, then set A, then set B. A thought found in both sets is
        // passed twice.
        brain.
          _x____x_____xxxx_xxxx__.
          __x_x_xx__xxxx_xxxx__xx(resultLinkIds.ToArray());

        brain._x____x_____xxxx_xxxx__.
          _x_xxxxxx____x____x_____(
            changedThoughtsA.Select(changedThought=>
              changedThought.Id
            ).ToArray()
          );

        brain._x____x_____xxxx_xxxx__.
          _x_xxxxxx____x____x_____(
            changedThoughtsB.Select(changedThought=>
              changedThought.Id
            ).ToArray()
          );

        // Only the first link id is returned, although all of them were passed on above.
        if(resultLinkIds.Count()>0) {
          return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xxx____xxxx___xxxx__.
            _x_x______xx_x_x___x___x(
              resultLinkIds[0],
              true
            );
        }
        
        // The flag is true in both returns, so only Guid.Empty marks that no link was made or
        // updated.
        return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xxx____xxxx___xxxx__.
          _x_x______xx_x_x___x___x(
            Guid.Empty,
            true
          );
      }

    /// <summary>
    /// Overload that needs only the brain and a thought id.
    /// </summary>
    private WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxx_x_xxx__x__xx_____xx
      ___xxxxxxx__xxx__xx_xxx(
        _x_x___xx__xx___x_x_xx_ brain,
        Guid thoughtId
      ) {
      // Forwards two of the brain's members together with the id to the three-argument overload.
      return ___xxxxxxx__xxx__xx_xxx(
          brain._x_xxxx______________x,
          brain.__x_x_x___xx_xxx_xx_xx_x,
          thoughtId
        );
    }
  }
}
