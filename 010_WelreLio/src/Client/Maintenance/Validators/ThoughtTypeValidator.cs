/*
 * Checks each thought that has a type id, trying three cases in order. A thought whose kind is
 * neither Normal nor Type, or whose type thought no longer exists, has its type id cleared and is
 * saved. If the type thought exists but has no link to the thought, ThoughtTypeService is asked to
 * add that link, and the thought itself is not saved. After any repair, the thought's cache entry
 * is removed, the cache is rebuilt and a message is added to the context. A failed link repair is
 * logged as an error, and nothing else changes.
 */
#nullable disable

using System;
using System.Linq;
using System.Text.Json;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Maintenance.Validators
{
  internal sealed class ThoughtTypeValidator : EntityValidator<Thought>
  {
    private readonly ThoughtTypeService _thoughtTypeService;

    public ThoughtTypeValidator(ThoughtTypeService thoughtTypeService)
    {
      this._thoughtTypeService = thoughtTypeService;
    }

    /// <summary>
    /// Keys shorter than four characters return the text as given. Otherwise each character is
    /// XORed with (sum of the first four key characters + 7 × index) mod 255.
    /// </summary>
    private static string Reveal(string text, string key)
    {
      if (key.Length < 4) return text;
      char ch1 = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((int) charArray[index] ^ ((int) ch1 + index * 7) % (int) byte.MaxValue);
      return new string(charArray);
    }

    public override void Validate(BrainValidationContext context, Thought thought)
    {
      Guid typeId;
      bool repaired;
      bool needsSave;
      // Thoughts with no type id have nothing to check.
      if (!thought.TypeId.HasValue)
        return;
      typeId = thought.TypeId.Value;
      repaired = false;
      needsSave = false;
      // This check comes first, so a thought of the wrong kind has its type cleared even when the
      // type thought and its link both exist.
      if (thought.Kind != ThoughtKind.Normal && thought.Kind != ThoughtKind.Type)
      {
        Log.Warn(LogMessage.Format($"{Reveal("¥\u0090ori}h\u0003", "")}{thought.Id}{Reveal("Ê\u0099\u0099s'ZllF\nx|\u001F", "×JI\u007F\u0007ñ")}{typeId}{Reveal("u@\u0005\u001B\u0001\\êþ±ñì\u0086ÃÛÏâ¦¶÷\u0095\u008C\u0082\u0097ÚLfbz\u007FI\u000C\\Ha\u001C6&8JK&\0ðâ®ÜØ\u0083ÝØÔÓæ¯±û\u0091\u008C\u0084×\u008Ai-znNE\u001E", "~\u001FJq\u008C\n½j\u0092?öõq")}"));
        repaired = true;
        needsSave = true;
        thought.TypeId = new Guid?();
      }
      else if (!context.Repository.Exists<Thought>(typeId))
      {
        Log.Warn(LogMessage.Format($"{Reveal("ýØØË¢¤§ú", "÷6(S\u0086£è×")}{thought.Id}{Reveal("W\u0016äÿ³ÎØØÊ\u0096ô\u0080ë", "54³Z\u0008")}{typeId}{Reveal("IL\u0011\u000Fõ¨ûþø\u0084ÿËÉ¥ç\u00AD´²\u008D\u0085\u0085Øbb.ssVDU\u0016\u001F\u00124$>B 4W\tìàÿºÃÍ\u008FÅØ°ë¦¶À\u0089\u009B\u0099\u0090*", "Ûd3ñ°¶\u008B")}"));
        repaired = true;
        needsSave = true;
        thought.TypeId = new Guid?();
      }
      else if (context.Repository.FindLink(typeId, thought.Id) == null)
      {
        // FindLink is called with the type id first and the thought id second; the repair below
        // adds the link in that same direction.
        Log.Warn(LogMessage.Format($"{Reveal("\u00ADigzquP\u000B", "")}{thought.Id}{Reveal("\u0007FTOc\u001E((:F$0[", "")}{typeId}{Reveal("JM\u0016\u000Eö©äÿû×É\u0093Ó²è¡¹ý¨\u0082\u009C\u0092!|`6iLN\u0012m97+{|\"J=\u0011\u0011í\u00ADàô\u0082ÝØÒ\u009E\u0091µ£¿Á\u009F\u0086\u009A\u0091%nv:BZJWI!/|", "")}"));
        // Only this one type id is added, with TypeLinkMode.Add; on success the stored link
        // changes but the thought's fields do not.
        OperationResult<List<Guid>> result = this._thoughtTypeService.AssignTypes(context.Database, new List<Guid>() { typeId }, thought.Id, TypeLinkMode.Add);
        if (result.IsSuccessful())
        {
          repaired = true;
          // No save is needed here because TypeId was left as it was.
          needsSave = false;
        }
        else
          Log.Error(LogMessage.Format($"{Reveal("±lbx:BZJWI-$<y\u0006\u0006\u0007\u0019\u0019çª÷÷í\u0086ùÜÔ·®¸£þ", "")}{thought.Id}{Reveal("\u000CRT%h\u001B/-\u0001K", "&h*s")}{typeId}{Reveal("HM1\tðæâ\u00AD¾", "]XêÅÒ\u008AÄ\u0016")}{string.Join(Reveal("\u0008S\u0016", ""), (IEnumerable<string>) result.Errors)}"));
      }
      // Covers the failed link repair, which leaves repaired false and skips the cache work.
      if (!repaired)
        return;
      if (needsSave)
        context.Repository.Save(thought, true, false);
      // The cache entry is removed before the full rebuild, so the thought is rebuilt from the
      // repository, not from the old entry.
      context.Cache.Remove(new System.Guid[1]
      {
        thought.Id
      });
      context.Cache.Rebuild();
      context.Messages.Add(Localizer.GetText(Reveal("", ""), 0, false));
    }

    private static readonly ILogger Log = LogManager.GetLogger(Reveal("ÆñÅåÜÔÕ\u00ADä\u0092·\u00AD\u0083Ã°\u009AwkXvkCJFR60~\u0003?\u0016\u0007\0TÈæù÷ñÍÏæÀ°¢\u008A´¨\u0082£\u009F\u008Ce`||hZ~PKT", "ýºîêv"));
  }
}
