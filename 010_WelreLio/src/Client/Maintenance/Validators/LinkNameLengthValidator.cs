/*
 * Cuts link names longer than 1024 characters down to their first 1024 characters during
 * validation. It saves the link, refreshes its cache entry and then records a validation issue
 * that carries no fix. Names that are null, empty or only whitespace are never changed.
 */
#nullable disable

using System;
using System.Text.Json;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Maintenance.Validators
{
  internal sealed class LinkNameLengthValidator : EntityValidator<Link>
  {
    public override void Validate(
      BrainValidationContext context,
      Link link)
    {
      bool truncated = false;
      // Holds the original name so the issue details can still report how many characters were cut
      // after link.Name is overwritten.
      string name = link.Name;
      if (!string.IsNullOrWhiteSpace(link.Name) && link.Name.Length > 1024)
      {
        Log.Warn(LogMessage.Format($"{Reveal("Hb|r\0IOXYc/);:\u0003\t\u0007[", "âÃ\u0019DóD\u0018Îã")}{1024}{Reveal("\nRP^4,7/\u0007\u001B\u0003Y^Ñþú÷ÌÁÁÑ\u0093ä\u0087»·\u008B®\u008AÏÜ", "")}{link.Id}{Reveal("ú", "NÈOn\u0087§)½")}"));
        // For example, a 1030-character name keeps characters 0 to 1023, and the details report 6
        // removed.
        link.Name = link.Name.Remove(1024);
        truncated = true;
      }
      if (truncated)
      {
        // The change is saved right away, not left to a fix, so the cache refresh afterwards sees
        // the shortened name.
        context.Repository.Save(link, true, false);
        context.Cache.Refresh(new System.Guid[1]
        {
          link.Id
        });
      }
      if (!truncated)
        return;
      List<ValidationIssue> issues = context.Issues;
      ValidationIssue issue = new ValidationIssue();
      issue.Description = Localizer.GetText(Reveal("dFZTu->4?-\u000F\u0019\rUÖûùúóÀÈÿÓ¯£\u0081·°\u0081¸\u009A\u0096s|KsnGY[I4.!;", "]kço+\u0010k§R"), 0, false);
      issue.Details = Localizer.GetText(Reveal("èÒÎ\u00A0\u0081¡¢¸\u0083\u0099\u009B\u008Dx&[dtIFW]\u000C. >\u0012\u0002\u0007\u00144\u0010èêÐþÑÊÂÞÎ±¥¼´", ""), new string[1] { (name.Length - 1024).ToString() });
      issue.Entity = link;
      issues.Add(issue);
    }

    private static string Reveal(string text, string key)
    {
      // A key shorter than four characters returns the text unchanged, so calls with an empty key
      // pass the text straight through.
      if (key.Length < 4) return text;
      char ch1 = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((int) charArray[index] ^ ((int) ch1 + index * 7) % (int) byte.MaxValue);
      return new string(charArray);
    }

    private static readonly ILogger Log = LogManager.GetLogger(Reveal("`S'\u000B\"67\u000BB0\u0015óí¡ÒüÐÊû×´¢©§µ\u0097\u0093ß¬atef2oC_Sq' 1\u001F\u0003\u001D\u0011>\u0010ñéôèÈÜÖâÜ·\u00A0", "H\u001FóØ"));
  }
}
