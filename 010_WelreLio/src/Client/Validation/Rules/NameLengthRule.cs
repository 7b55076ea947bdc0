/*
 * Trims a thought's name to at most 1024 characters during validation; when it trims, it logs,
 * records the entity as changed, invalidates its index entry and adds a localized issue whose
 * detail carries the number of characters removed. Text for the logger, messages and keys passes
 * through Decrypt first.
 */
using System;
using WelreLio.Common.Logging;
using WelreLio.Model;
using WelreLio.Model.Entities;

namespace WelreLio.Client.Validation.Rules;

internal sealed class NameLengthRule : EntityValidator<Thought>
{
    public override void Validate(ValidationContext context, Thought entity)
    {
        var changed = false;
        var originalName = entity.Name;
        const int MaxNameLength = 1024;
        // Null or whitespace-only names are skipped; a 1500-character name becomes its first 1024
        // characters.
        if (!string.IsNullOrWhiteSpace(entity.Name) && entity.Name.Length > MaxNameLength) {Logger.Log(LogFormatter.Format(Decrypt("\u001E0\u000E\u000CN\u001B\u001Dîï±ýçÅÈÑß±é", "åDt³ÆHó;k\u0093") + $"{MaxNameLength}" + Decrypt("4\u0016\n\u0016ÈͱÚ¶¸Áª¼¬ÆÆÐÏÂÑ", "=¾ÔéC¨3Ú") + $"{entity.Id}" + Decrypt("\u009A", "Ü[Ç´7ýéJù\u0091 Z\u0092A"), Array.Empty<object>()), 22);entity.Name = entity.Name[..MaxNameLength];changed = true;}
        if (changed) {context.Changes.Track<Thought>(entity, true, false);context.Index.Invalidate(new[] { entity.Id });}
        // originalName still holds the untrimmed name, so for 1500 characters the detail argument
        // is 476.
        if (changed) {var list = context.Issues;var e = new ValidationIssue();e.Summary = Texts.Localize(Decrypt("4\u0016\näÅýîÄÏÝßÉ½å\u0086«\u0089\u008A\u0083\u0090\u0098Hb|rnFCPo+%#,\u001B\u0003\u001E\u0017\tëùäþñË", "ê\u0002^%"), 0, false);e.Details = Texts.Localize(Decrypt("%\t\u001B\u00174êÿ÷þÒÎÚÌ\u0092\u0097¸¸µ²\u0083\u0089¸\u0092ma_yrCa[U%\r5$=\u0017\u0005\u0003\u000Eèçá", "¹\u00160aè×uf×¥"), new[] { (originalName.Length - MaxNameLength).ToString() });e.Entity = entity;list.Add(e);
        }
    }

    private static string Decrypt(string value, string key)
    {
        // Keys shorter than four characters leave the value unchanged.
        if (key.Length < 4) return value;
        // Sums the first four key characters; only these four affect the result.
        char yekey = (char)(key[0] + key[1] + key[2] + key[3]);
        var charArr = value.ToCharArray();
        for (int i = 0; i < charArr.Length; i++)
            charArr[i] = (char)(charArr[i] ^ ((yekey + i * 7) % 255));
        return new string(charArr);
    }

    private static readonly ILogger Logger
        = LogManager.GetLogger(Decrypt("ùÜÞ\u0080»±¾°Ë¯\u009C\u0088g'TvjDe]N$/=?)\u001DE&\u0018óìý»ÐÊÄÚöÞ«¨\u0090º\u0096\u0088¹\u0099\u008AcjfrVPdVM.", ""));}
