/*
 * Operations on thoughts identified by Guid: starting an import from one path, attaching a file or
 * folder under a source thought, removing links or thoughts, and telling the user whether a path
 * is a file or a folder. Most of the work goes to a static helper, called together with an
 * instance field, and the removal methods run that call inside a using scope opened with null. The
 * attach method has two routes. A path that passes a local check is attached here and then linked
 * thought by thought. Any other path goes to the helper. Both routes share the same activation and
 * selection step at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
  public abstract partial class ____x_____xx_x_x_xx___xx
  {
    /// <summary>
    /// Wraps the single path in one-element arrays and passes a factory lambda that builds its
    /// object from the target id resolved here. The lambda captures that local, so later changes to
    /// the active thought do not move the target.
    /// </summary>
    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ _xx______x_____x_xx__(
      _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xxxxxx____xx____xxx__ sourceKind,
      ___xxxxx____xx_x__xx_xx_ mode,
      string name,
      string path,
      bool option,
      Guid? targetThoughtId = default(Guid?))
    {
      // The explicit argument wins. If it is absent, the Id of the current member is used, and if
      // that member is null the other member is the last fallback. Example: a null argument with a
      // null current member resolves to the fallback member.
      var targetId = targetThoughtId ?? __xx__x_x___xxx_x__xxxx_.___x__x____xx_x___x___?.Id ?? __xx__x_x___xxx_x__xxxx_._x_____xxx_x____xxxx_x_;

      return _xxx_xx____x_x__x____xx_(
        new _xxxxx__x__x_xxxx___x__x._x____xxxxxxxxxxx___xx__(
          new string[] { path },
          __xx_xx__xx_xxx_x__x_xx_(sourceKind, new string[] { path }),
          mode,
          _xxxxxx__xx__x__xx____,
          _x__x___xxxxx_x_xx___xxx,
          () => new _xxxxx__x__x_xxxx___x__x._xxx____xxxxxx___xxxxxx_(targetId),
          default(_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.___xxx____xxxxxxx_xxx_xx),
          name,
          option));
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ __x____xx__x___x__xxx__x(string path)
    {
      // A null or empty path never reaches the helper and yields a failure result carrying a
      // single message.
      if (!string.IsNullOrEmpty(path))
      {
        return __xx_____xx______xx_x_._xx_x__x____x_x__xx___xx(
          __x___xxxx__x_x______x__,
          path
        );
      }
      return _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>.
        _xxx_______x____x_x_xxxx(
          new string[] { "The path must not be empty." }
        );
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ ____xx__xxxx_x_x_xx_x__x(Guid thoughtId)
    {
      // The result is taken before the two id properties are updated, and it is returned
      // unchanged.
      var result = __xx_____xx______xx_x_._x_xxx_xx______x__xx_xxx(
        __x___xxxx__x_x______x__,
        thoughtId
      );

      // Both assignments run whatever the result reports, so the two properties point at thoughtId
      // even after a failed call.
      __xxxx_x_x_______x_xx_x_._x_xx____x_xx__x_xxxxxxx.___x________xx____x_x_x = thoughtId;
      __xxxx_x_x_______x_xx_x_.__xx__x___xxx__x_xx___._xx__xx__xxx__x_x___xx_ = thoughtId;

      return result;
    }

    public void _______xxx_x_xxx____x__x(Guid thoughtId)
    {
      __xx__x_x___xxx_x__xxxx_._x_xx__x__x_xxx_____xxx(thoughtId);
    }

    public void __x______x_xxx_x_xxx___x(bool flag)
    {
      // The message joins decoded fragments with two field values and is sent with a fixed numeric
      // argument.
      _x__xx__x_xx___xxx__xxxx.
        _x_____xx______xx_x__x_x(
          _x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
            string.Concat(
              _____x_x__x__x_x__x__xxx("", "%xÙS\u0019%Ñ"),
              $"{_x_xx__x_xx__x_xx_xxxx_}",
              _____x_x__x__x_x__x__xxx("ÌÌ±\u0088c`~^z\r", "ý\u0084\u0002aÇý\""),
              $"{__x___xxxx__x_x______x__}",
              _____x_x__x__x_x__x__xxx("\"", "")
            )
          ),
          2332
        );

      // After the message, the code refreshes first, then makes the static call with this instance
      // and the flag, then makes the optional call, and last raises the event with
      // EventArgs.Empty.
      __xxxx_x_x_______x_xx_x_.___x_xxxxxxx_xxx__x_();

      _xxxx_xxxxxx__xx__xxxx.__xx___x_xx____xxxx_xxxx(this, flag);

      __xx__x_x___xxx_x__xxxx_?._xx_x_x_x__xx___x_xx_x__();

      ____xx_xx_xxx___x_x_xxxx(EventArgs.Empty);
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___ __xxx_x____x_xxxxx_(
      Guid sourceThoughtId,
      _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_ relation,
      string path,
      _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x importKind,
      Guid? typeId,
      bool firstOption,
      bool secondOption,
      bool activateFirst)
    {
      // The result starts empty. It is only filled by the local attach route, or replaced outright
      // by the helper's result.
      var result = new _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___();

      // A decoded substring is removed before the emptiness and path checks. The helper route
      // further down still receives the original path.
      var cleanedPath = path.Replace(_____x_x__x__x_x__x__xxx("\u001E", "Ãs\u007Fnxb\u0097"), "");

      // The local route needs a non-empty cleaned path that the static check accepts when called
      // with false. A path that fails either test goes to the helper together with every option
      // flag.
      if (!string.IsNullOrEmpty(cleanedPath) && _x_x_xxx__x____x_xx_xx._x___xx_xxx_xxx_xx_x__x.______x_xxx_xxx________(cleanedPath, false))
      {
        // The third argument is true only when relation holds its default value.
        var attachResult = _x__x__x_x_xxxx_xx___x_(
          __xx_xx__xx_xxx_x__x_xx_(
            default(_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xxxxxx____xx____xxx__),
            new string[] { cleanedPath }
          ),
          ___xxxxx____xx_x__xx_xx_.___x___xx_x_xxxx_xxxx_x_,
          relation == default(_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_),
          false,
          new string[] { cleanedPath }
        );

        // On failure only the errors are copied, and no thoughts are added.
        if (attachResult.___xxxxx___x___xx__xx_x())
        {
          result.Errors.AddRange(attachResult.Errors);
        }
        else
        {
          var thoughts = new List<_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>();

          foreach (var attachment in attachResult.Data.Attachments)
          {
            // Each attachment is resolved through its SourceId. Attachments with no thought are
            // skipped and never reach the returned list.
            var thought = ____x__xxxxxx___x_xxx(attachment.SourceId).Thought;

            if (thought is not null)
            {
              // When a type is given, the thought takes it and is linked as a Child of that type
              // id.
              if (typeId.HasValue)
              {
                thought.TypeId = typeId;
                __x_xxx_x___xxx_xxx_x___(typeId.Value, thought.Id, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.Child);
              }

              // The active id is read again for each attachment, since the calls made in earlier
              // passes may change it.
              var activeId = __xx__x_x___xxx_x__xxxx_.___x__x____xx_x___x___?.Id ?? __xx__x_x___xxx_x__xxxx_._x_____xxx_x____xxxx_x_;

              // This call runs only when the active thought is not the source.
              if (activeId != sourceThoughtId)
              {
                _xx__xx_x_____x__xx_x_x(thought.Id, sourceThoughtId);
              }

              if (relation != default(_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_))
              {
                // A Child relation is skipped here only when the active thought is already the
                // source. Example: with relation Child and the source active, no link call is
                // made. With relation Child and another thought active, both this call and the
                // earlier one run.
                if (relation != _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.Child || activeId != sourceThoughtId)
                {
                  __x_xxx_x___xxx_xxx_x___(sourceThoughtId, thought.Id, relation);
                }
              }

              thoughts.Add(thought);
            }
          }

          // The list is rebuilt from the non-null thoughts, in attachment order.
          result.Thoughts = new List<_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>();
          result.Thoughts.AddRange(thoughts);
        }
      }
      else
      {
        result = __xx_____xx______xx_x_.__x__x__xx_xxx____x_x_(
          __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
          path,
          relation,
          importKind,
          sourceThoughtId,
          typeId,
          firstOption,
          secondOption
        );
      }

      if (!result.___xxxxx___x___xx__xx_x())
      {
        // With activateFirst set, only the first returned thought is activated. Otherwise each
        // thought passes through three calls, and the previous selection is then reapplied.
        if (activateFirst && result.Thoughts.Any())
        {
          ___xxxx_x_x__xx__x____(result.Thoughts.First().Id, true, null);
        }
        else
        {
          // The selection is read before the loop, because the loop calls the same member for
          // every new thought.
          var selectedId = __xx__x_x__xx_x_xx____.__x_x__x___x_xxxx_____x_();

          foreach (var item in result.Thoughts)
          {
            __xxxx_x_x_______x_xx_x_._xxx___x_x_x_x__x___xx_._x_xx_xx__x_____x____x(item.Id);
            __xx__x_x__xx_x_xx____._x_xx_xx__x_____x____x(item.Id);
            __xxx_xx_xxx__xxxxx__x.__xx__x_x__xx___x_xx_x_(item.Id);
          }

          // Replaying the saved id after the loop makes it the last id passed to those two calls.
          if (selectedId.HasValue)
          {
            __xx__x_x__xx_x_xx____._x_xx_xx__x_____x____x(selectedId.Value);
            __xxx_xx_xxx__xxxxx__x.__xx__x_x__xx___x_xx_x_(selectedId.Value);
          }

          __xxxx_x_x_______x_xx_x_.___x_xxxxxxx_xxx__x_();
        }
      }

      return result;
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ ___xxxxxx_xxx_xx_xx_xx(
      List<Guid> linkIds
    )
    {
      // The helper's return value is discarded. After the parameterless call, the method returns a
      // fresh result built from a null Hashtable, whatever the helper did.
      __xx_____xx______xx_x_.__xxxxxx_x_xx_____xx__xx(
        __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
        linkIds
      );
      _x__xx__x_xx_xx_x_x_xx__();

      return _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__.__xx__xx__x__xx_x_xx_x__((System.Collections.Hashtable)null);
    }

    protected _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__ _x_x_xxx__xx___x___xxxx(
      string path,
      bool detailed,
      bool notify = true
    )
    {
      // Kind stays Invalid when the path is neither an existing file nor an existing directory.
      // File.Exists is tested first, so a file path never reaches the directory branch.
      _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__ kind =
        _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__.Invalid;

      var resolvedPath = "";

      if (System.IO.File.Exists(path))
      {
        kind = _xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx._xx__x__xx_xxx_xxx_x__(path);
      }
      else if (System.IO.Directory.Exists(path))
      {
        kind = _xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx._xxx_xx__xx___xxxx__x_x_(
          path,
          out resolvedPath
        );
      }
      // The operator is a non-short-circuit &, but both operands are plain bools, so the result
      // matches &&. A message is shown only for a valid kind with notify set.
      if (!(kind == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__.Invalid) &
          notify
      )
      {
        // A directory classification can yield a resolved path, and that path replaces the input
        // for display.
        path =
          string.IsNullOrEmpty(resolvedPath)
          ?
            path
          :
            resolvedPath;

        // Path.GetFileName returns the last segment. For a path ending in a separator it returns
        // an empty string, which then goes into the formatted text.
        var fileName = System.IO.Path.GetFileName(path);

        // The detailed flag picks a second set of texts. Inside each set, File, Folder and any
        // other valid kind each have their own text pair. In each pair, GetText is called with 1
        // for the first text and 0 for the format string.
        if (detailed)
        {
          if (kind == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__.File)
          {
            _x__x___xxxxx_x_xx___xxx.
              _xxxxxxxx__x_x_x_x___x_x(
                _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                  _____x_x__x__x_x__x__xxx("âÀüÙÇÇÉØÒú÷ÛçÝßÕë´·°µæèÒµ", "%ÈEßrc\u0087ðèñIp\u0095\u000C"),
                  1,
                  false
                ),
                System.String.Format(
                  _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    _____x_x__x__x_x__x__xxx("VsM^TVK\u0010$1,L/\u0019\u001B\u001BÉãðñÄÌ", "\u0017gã²\u0092©\tÍ\u00AD"),
                    0,
                    false
                  ),
                  fileName
                )
              );
          }
          else if (kind == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__.Folder)
          {
            _x__x___xxxxx_x_xx___xxx.
              _xxxxxxxx__x_x_x_x___x_x(
                _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                  _____x_x__x__x_x__x__xxx("Lm|e|CN\u001Cx43/64\u000E\u000F\u001F\u000CQËââþäÀÜÒ÷«\u0083¦®£\u009A\u008E\u009F\u0093", "ådgOÃ3\u0083>"),
                  1,
                  false
                ),
                string.Format(
                  _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    _____x_x__x__x_x__x__xxx("Gd|mEIZcU&=\u007F\n:\u0007\t;\u0015îðÖþòÀ", "ÞÂÑ¥¸¿¤§×Õ"),
                    0,
                    false
                  ),
                  fileName
                )
              );
          }
          else
          {
              _x__x___xxxxx_x_xx___xxx.
                _xxxxxxxx__x_x_x_x___x_x(
                  _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    _____x_x__x__x_x__x__xxx("âÓÎ·ªµ¼Î¦\u009A\u0081\u009Dgc\u007F|NS\0xS5/\u001713\u0003$\u001A4÷ýÒåÿÌÂ", "\u0083\u000Fp¬ùø·A¶Â\u0015=ª"),
                    1,
                    false
                  ),
                  string.Format(
                    _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                      _____x_x__x__x_x__x__xxx("ÛðÈÙÑÕ¶\u009F¹²©Ë¹\u009D\u0091lfgyXL@Vi5);3", "üÆ¿®©¼¿ùÕøìÕóÒ´"),
                      0,
                      false
                    ),
                    fileName
                  )
                );
          }
        }
        else
        {
          if (kind == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__.File)
          {
            _x__x___xxxxx_x_xx___xxx.
              _xxxxxxxx__x_x_x_x___x_x(
                _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                  _____x_x__x__x_x__x__xxx("âÀüÙÇÇÉØÒú÷ÛçÝßÕë´·°µæèÒµ", "æ\u009B2Ì-Çzô\u0017ñ!\u000F\\|"),
                  1,
                  false
                ),
                System.String.Format(
                  _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    _____x_x__x__x_x__x__xxx("\u0085¢º¯\u0087\u0087\u0084¡\u0097cz:]KEU{Q&'6>", "ÑÉÂ×¹Å"),
                    0,
                    false
                  ),
                  fileName
                )
              );
          }
          else if (kind == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__.Folder)
          {
            _x__x___xxxxx_x_xx___xxx.
              _xxxxxxxx__x_x_x_x___x_x(
                _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                  _____x_x__x__x_x__x__xxx("ü°ÙÏÊÐÖÑàøØÛí½²´·²°²¶¦¸¯¯¹­º¨«­®´ãåÏâ", "f\u00ADìT°"),
                  1,
                  false
                ),
                string.Format(
                  _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    _____x_x__x__x_x__x__xxx("\u0083úß\u0083{æø¨³º¬¬®¼ÉýçýÔ®¯½·ÍÇÆÃ®»°ÔÄÉÄÁÌÆ¯¨¦?¦¡¡ª¤ÍÏ×ÑÅÍËÇÅ¨´ª¶¦¤¨¢ÈÊÒÌÀÈÆÂÀ£ÅÐÂÍÇÂ", "ÜD3\u0085Û\u0002ò"),
                    0,
                    false
                  ),
                  fileName
                ));
          }
          else
          {
            _x__x___xxxxx_x_xx___xxx.
              _xxxxxxxx__x_x_x_x___x_x(
                _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                  _____x_x__x__x_x__x__xxx(
                    "[pHYQU6\u001F92)K(\u0016\u0016äüê",
                    "a\u0019EX)zÁ¾YÃON\u001A"
                  ),
                  1,
                  false
                ),
                string.Format(
                    _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    _____x_x__x__x_x__x__xxx(
                      "»oizprW|X]Hh\u0018:0\u000C\u0006\u0007\u00198ìàöÉÕÉÛÓ",
                      "\u008CXÜ7â\u0090¡"
                    ),
                    0,
                    false
                  ),
                  fileName
                )
              );
          }
        }
      }
      // The kind is returned even when no message was shown, so callers can classify silently with
      // notify false.
      return kind;
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _________x_xxxxx__x_xxxx(
      Guid thoughtId
    )
    {
      // The single id is wrapped in a one-element list so it uses the same helper call as the list
      // overload.
      using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
      {
        return __xx_____xx______xx_x_._xxx___x__x_x___xx_x___(
          __x___xxxx__x_x______x__,
          new List<Guid> { thoughtId }
        );
      }
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _xx__xx_x_____x__xx_x_x(
      Guid thoughtId,
      Guid excludedId
    )
    {
      // Both false flags are passed to the neighborhood lookup. Only its Data collections are used
      // below.
      _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_x_xxx_xxx_xxx__xxxxx_ neighborhood = __xx___xxx______x____x_(thoughtId, false, false);

      // These are the neighbor ids minus excludedId.
      List<Guid> otherIds = neighborhood.Data.__________xxx_x___xxxxx_

       . Select(r1 => r1.Id)
       . Where(r2 => r2 != excludedId)
       . ToList();

      // This keeps only links whose ThoughtIdA is a kept neighbor and whose ThoughtIdB is
      // thoughtId. Example: with neighbors A, B and X and excludedId X, a link A→thought is kept,
      // while X→thought and thought→A are not.
      List<Guid> linkIds = neighborhood.Data._xxxxxx___x_xxxx_x_x_xxx

        . Where(r1 => otherIds.Contains(r1.ThoughtIdA) && r1.ThoughtIdB == thoughtId)
        . Select(r2 => r2.Id)
        . ToList()
      ;
      
      // The link ids go to the list method below, which opens its own scope, so two scopes are
      // nested for this call.
      using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
      {
        return _xx_xx__x__xx__xxx_x__x_(linkIds);
      }
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _xx_xx__x__xx__xxx_x__x_(
      List<Guid> thoughtIds
    )
    {
      // The whole list goes to the helper in one call, inside the scope.
      using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
      {
        return __xx_____xx______xx_x_._xxx___x__x_x___xx_x___(
          __x___xxxx__x_x______x__,
          thoughtIds
        );
      }
    }

    public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _xx____xx_xxx___x__x_(
      Guid thoughtId
    )
    {
      using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
      {
        // The single id and the instance field are forwarded to a different helper method, inside
        // the same kind of scope.
        return __xx_____xx______xx_x_.___xx_xx__x___xx__x_xx(
          __x___xxxx__x_x______x__,
          thoughtId
        );
      }
    }
  }
}
