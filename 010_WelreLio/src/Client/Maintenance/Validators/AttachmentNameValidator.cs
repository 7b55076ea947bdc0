/*
 * Finds file attachments whose name has leading or trailing whitespace and, for each one, logs a
 * warning and adds a validation issue to the context that carries a rename fix. The target path
 * keeps the file's current directory, resolved from the brain location, and joins it with the
 * trimmed name. When the fix is applied, it opens an attachment store on the brain, renames the
 * file by attachment id, closes the store and shows a message. Log, issue and message text comes
 * from encoded strings passed through Reveal.
 */
#nullable disable

using System;
using System.Text.Json;
using System.IO;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Maintenance.Validators
{
  internal sealed class AttachmentNameValidator : EntityValidator<Attachment>
  {
    private readonly IDependencyResolver _resolver;
    private readonly UserNotifier _notifier;
    private readonly ThoughtTypeService _thoughtTypeService;
    private readonly IBrainFilePathResolverFactory _pathResolverFactory;

    public AttachmentNameValidator(
      IDependencyResolver resolver,
      UserNotifier notifier,
      ThoughtTypeService thoughtTypeService,
      IBrainFilePathResolverFactory pathResolverFactory)
    {
      this._resolver = resolver;
      this._notifier = notifier;
      this._thoughtTypeService = thoughtTypeService;
      this._pathResolverFactory = pathResolverFactory;
    }

    /// <summary>
    /// Sums the first four key chars into one char, truncated to 16 bits by the cast, then XORs
    /// each text char with (sum + 7 × index) mod 255; for example, a sum of 100 gives a mask of 114
    /// at index 2. The mask never exceeds 254, so only the low byte of each char changes, and
    /// applying the same key again restores the input.
    /// </summary>
    private static string Reveal(string text, string key)
    {
      char ch1 = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((int) charArray[index] ^ ((int) ch1 + index * 7) % (int) byte.MaxValue);
      return new string(charArray);
    }

    public override void Validate(
      BrainValidationContext context,
      Attachment attachment)
    {
      // Attachments that are not files are not checked.
      if (!attachment.IsFile)
        return;
      // A null name trims to null, which compares equal, so no issue is raised; " a.txt " becomes
      // "a.txt", differs, and raises one.
      string trimmedName = attachment.Name?.Trim();
      if (attachment.Name != trimmedName)
      {
        Log.Warn(LogMessage.Format($"{Reveal("", "")}{attachment.Id}{Reveal("ªùùì\u0086ÄÚÍ£¥¹³þ\u0092\u0084\u009A\u008Egz`v}@_\u0013S/h&\".D\u0005\u0013\u0014å½®", "r,£H\u001B+!¦²2")}{attachment.Name}"));
        // The new path is the directory of the current file path plus the trimmed name, so only
        // the name part changes.
        string newPath = PathHelper.Combine(Path.GetDirectoryName(this._pathResolverFactory.Create(context.BrainLocation).GetFilePath(attachment)), trimmedName);
        List<ValidationIssue> issues = context.Issues;
        ValidationIssue issue = new ValidationIssue();
        // The description gets the original name; the details get both the original name and the
        // proposed path.
        issue.Description = Localizer.GetText(Reveal("¸e\u007FsPNSKRN*>(v\u0016\n\u0001\u0011\u001CãåÓÿÿ×ÍÐÎ¤º¼\u009F³¥\u009F\u0086\u0098b`bssPxZV23", "Ýûü&\u0083Ä.A\t\u0082I"), new string[1] { attachment.Name });
        issue.Details = Localizer.GetText(Reveal("8âþðÑñÒÈÓÉ«½©ù\u0097\u0089\u0080\u0096\u009DceS\u007F\u007FWMPN$:<\u001F3%\u001F\u0006\u0018ãïãðò×æÞÖØ", "\u001BF¿[\u0014]\u0091÷"), new string[2] { attachment.Name, newPath });
        issue.Entity = attachment;
        // The fix keeps the brain handle and attachment id rather than the attachment object, and
        // uses them to reopen the store when it is applied.
        issue.Fix = new RenameFileFix(this._notifier, this._resolver, context.Brain, attachment.Id, newPath);
        issues.Add(issue);
      }
    }

    private static readonly ILogger Log = LogManager.GetLogger(Reveal("\u0096¡µ\u0095¬\u0084\u0085\u009DÔAfbr0aMG[\u0008&;3:\u0016\u0002\u0006\0®Óïæ÷Ð\u0084øÖÉ§¡½¿µ\u0081\u0099\u0083\u009Bu}uxGjXVL$/'?\u0013\u001B+\u0017\tåÂüíÅÀÜÜÈº\u009E°«´", "ÆLXWc"));

    private sealed class RenameFileFix : IssueFix
    {
      private readonly UserNotifier _notifier;
      private readonly IDependencyResolver _resolver;
      private readonly BrainHandle _brain;
      private readonly Guid _attachmentId;
      private readonly string _newPath = "";

      public override string Title
      {
        get
        {
          return Localizer.GetText(Reveal("", "XÁ\u0015¨\u0098§\ròîê"), 0, false);
        }
      }

      public RenameFileFix(
      UserNotifier notifier,
      IDependencyResolver resolver,
      BrainHandle brain,
      Guid attachmentId,
      string newPath)
    : base(notifier)
      {
        this._notifier = notifier;
        this._resolver = resolver;
        this._brain = brain;
        this._attachmentId = attachmentId;
        this._newPath = newPath;
      }

      /// <summary>
      /// Resolves a store on each apply, and the rename happens between Open and Close on that same
      /// store instance.
      /// </summary>
      protected override void Apply()
      {
        AttachmentStore store = this._resolver.Resolve<AttachmentStore>();
        store.Open(this._brain, null, false);
        store.RenameFile(this._newPath, this._attachmentId);
        store.Close(true);
        // The user message is shown only after the store has been closed.
        this._notifier.ShowMessage(Localizer.GetText(Reveal("ÃïáýêÄÅÝØ´¤\u00A0¢Ì¨\u0084\u0083\u009Feey~L]bRP$!6>", "ÃU%Id\u0082\nOOj\u008D~"), 0, false), Localizer.GetText(Reveal("~ <.\u001F3\u0010\u000E\u0015\u000Béó÷»Ý×ÞÐÛ×«¨º¯°\u008C\u009E\u0096\u0093ciP~QJB^N1%<4", "[ÕÂF\u0080\u0017b"), 0, false));
      }

      private static string Reveal(string text, string key)
      {
        char ch1 = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
        char[] charArray = text.ToCharArray();
        for (int index = 0; index < charArray.Length; ++index)
          charArray[index] = (char) ((int) charArray[index] ^ ((int) ch1 + index * 7) % (int) byte.MaxValue);
        return new string(charArray);
      }
    }
  }
}
