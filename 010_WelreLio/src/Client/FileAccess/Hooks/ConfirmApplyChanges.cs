/*
 * Hooks that run before a command on attachments, file entries and syncable entities. The
 * attachment and file-source hooks inspect the item and either call a store or log errors. The
 * invalid-name hook acts only on linked files: it first aligns the entry's name with its location,
 * then, if the name still needs sanitizing, queues a confirmation offering two rename actions. The
 * restore hook brings back an entity that is absent from the store but has a tombstone, and queues
 * a confirmation about it. Confirmations go into the shared CommandContext.Confirmations list, so
 * they are presented after the hooks run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Paths;
using WelreLio.Core.Storage;
using WelreLio.Core.Validation;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.FileAccess.Hooks
{
  /// <summary>
  /// Before a command runs on an attachment, asks the blob store to remove the blob keyed by the
  /// attachment's Id when that Id is Guid.Empty.
  /// </summary>
  internal sealed class AttachmentBlobHook : ItemCommandHook<Attachment>
  {
    public AttachmentBlobHook(ICoreBlobStore blobStore)
    {
      _blobStore = blobStore;
    }

    public override void BeforeRunCommand(CommandContext context, Attachment item)
    {
      // The base hook runs first, so its processing happens before any blob removal.
      base.BeforeRunCommand(context, item);
      if (((IEntity)item).Id == Guid.Empty)
      {
        _blobStore.RemoveBlob(context.TokenContext, ((IEntity)item).Id);
      }
    }

    private readonly ICoreBlobStore _blobStore;
  }

  internal sealed class FileSourceValidationHook : ItemCommandHook<FileEntry>
  {
    public FileSourceValidationHook(IBrainFileAccess fileAccess)
    {
      _fileAccess = fileAccess;
    }

    /// <summary>
    /// Rewrites each character by XOR with a mask. The seed is the sum of the key's first four
    /// characters, truncated to a char. The mask at position i is (seed + i * 7) % 255, because %
    /// binds tighter than ^. For example, position 2 uses (seed + 14) % 255. The key must have at
    /// least four characters, otherwise key[3] throws.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++)
      {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }

      return new string(chars);
    }

    /// <summary>
    /// Acts only when the entry has no SourceId. The method only logs, so an invalid lookup does
    /// not stop the command.
    /// </summary>
    public override void BeforeRunCommand(CommandContext context, FileEntry item)
    {
      base.BeforeRunCommand(context, item);
      bool flag = item.SourceId == Guid.Empty;
      if (flag)
      {
        // The lookup is keyed by the entry's own Id, with the third argument set to true, and runs
        // under the owner context.
        IValidationResponse<SourceDefinition> response = _fileAccess.GetSourceById(context.OwnerContext, ((IEntity)item).Id, true);
        bool flag2 = !response.IsValid();
        // Every error in the response is joined into one logged message, together with the item's
        // Id.
        if (flag2)
        {
          Logger.Error(LogFormatter.Format(string.Concat(DecodeString("", "÷æ\u0091\u0087Dô"), $"{((IEntity)item).Id}", DecodeString("", "\u009F\t\n\u0010ÃÌ"), string.Join(DecodeString("À\u009BÎ", "úuqþ\u0008ÁJp"), response.Errors)), Array.Empty<object>()), 86);
        }
      }
    }

    private static readonly ILogger Logger = LoggerManager.GetLogger(DecodeString("", "æ¯@jÉ§\u0098"));

    private readonly IBrainFileAccess _fileAccess;
  }

  /// <summary>
  /// Handles linked files whose names need attention. Unlike the two hooks above, it does not call
  /// the base BeforeRunCommand.
  /// </summary>
  internal sealed class InvalidFileNameHook : CommandHook<FileEntry>
  {
    public InvalidFileNameHook(IDependencyResolver dependencyResolver, ICommandJobAccess jobAccess, IBrainFileAccess fileAccess, IBrainFilePathResolverFactory pathResolverFactory)
    {
      _dependencyResolver = dependencyResolver;
      _jobAccess = jobAccess;
      _fileAccess = fileAccess;
      _pathResolverFactory = pathResolverFactory;
    }

    public override void BeforeRunCommand(CommandContext context, FileEntry item)
    {
      // Non-linked files pass through untouched.
      bool isLinkedFile = item.IsLinkedFile();
      if (isLinkedFile)
      {
        Logger.Info(LogFormatter.Format(string.Concat(DecodeString("", "±Pí1ºo.âö³\u001C\u00921î\u000C"), $"{((IEntity)item).Id}", DecodeString("\u008BÚØ³ç§¹°\u0086\u008D\u0090\u0094 dftnBIE]M5m=5B\0\u0004\u0004^ëíþÿ\u009B\u0088", ""), item.Location), Array.Empty<object>()), 33);
        // Runs before the validity check, so the name tested below is the one taken from Location.
        SyncNameWithLocation(context, item);
        // A name counts as invalid when MakeValidFileName (with flags false, true) would change
        // it.
        if (item.Name != FileNameHelper.MakeValidFileName(item.Name, false, true))
        {
          // The replacement target is a full path: the directory of the resolved full path of the
          // item, joined with the sanitized name.
          string newPath = PathHelper.Combine(Path.GetDirectoryName(_pathResolverFactory.Create(context.TokenContext).GetFullPath(item)), FileNameHelper.MakeValidFileName(item.Name, false, true));
          List<ChangeConfirmation> confirmations = context.Confirmations;
          // The primary action passes an empty name, so it accepts the incoming name. The
          // secondary action renames the item to the sanitized path.
          ChangeConfirmation confirmation = new ChangeConfirmation
          {
            Title = Localization.GetText(DecodeString("ÝÁÓÏüÒ·¯¶ª¶\u0092\u0094Ú²oft\u007F~Jn\\Z0(3#;\u0017\u001F:\u0014Àüû÷þÌÆ××´\u0094¦º®\u0097", ""), new string[] { item.Name }),
            Message = Localization.GetText(DecodeString("", "s)Ê[ø\u001E\u0007"), new string[] { item.Name, newPath }),
            Item = item,
            PrimaryAction = new RenameFileAction(_jobAccess, _dependencyResolver, context.FileStorage, ((IEntity)item).Id, ""),
            SecondaryAction = new RenameFileAction(_jobAccess, _dependencyResolver, context.FileStorage, ((IEntity)item).Id, newPath)
          };
          confirmations.Add(confirmation);
        }
      }
    }

    /// <summary>
    /// Makes item.Name equal the last '/'-separated segment of Location. It renames through file
    /// access and also updates the in-memory entity, so later checks see the new name.
    /// </summary>
    private void SyncNameWithLocation(CommandContext context, FileEntry item)
    {
      // When Location has no '/', LastIndexOf returns -1 and Substring(0) yields the whole
      // location. For example, "a/b/report.txt" gives "report.txt".
      int separatorIndex = item.Location.LastIndexOf('/');
      string locationName = item.Location.Substring(separatorIndex + 1);
      if (item.Name == locationName)
      {
        return;
      }

      Logger.Info(LogFormatter.Format(string.Concat(new string[] { DecodeString("", "Óù¿Â\u0085Ñ"), $"{((IEntity)item).Id}", DecodeString("", "ÃÅ\u0093@èg\u00AD\u0094må"), item.Name, DecodeString("ùÂ\u009D\u009F×Ü", "\u0084Ï7PN"), locationName, DecodeString("\u0087", "\u0010%þq¿\r") }), Array.Empty<object>()), 67);
      // The stored file is renamed before the entity's Name changes.
      _fileAccess.RenameFile(context.OwnerContext, ((IEntity)item).Id, locationName, false);
      item.Name = locationName;
    }

    private static string DecodeString(string text, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++)
      {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }

      return new string(chars);
    }

    private readonly IDependencyResolver _dependencyResolver;

    private readonly ICommandJobAccess _jobAccess;

    private readonly IBrainFileAccess _fileAccess;

    private readonly IBrainFilePathResolverFactory _pathResolverFactory;

    private static readonly ILogger Logger = LoggerManager.GetLogger(DecodeString("ÅðúäßÕÒ¬ç\u0093¸¬\u0080Â·\u009BvhYyj@KAS51a\u0002<\u0017\0\u0001WÉëâðûÂÆðÌË§®¼¶\u0087\u0087\u0084¹\u009FkhPzVHyYJ +!3\u0015\u0011;\u0017\u000Eï", "Î]\u0093Ñ\""));

    /// <summary>
    /// A confirmation choice that applies a rename through a sync operation. An empty name means
    /// accept the incoming name; otherwise the name is used as the rename target.
    /// </summary>
    private sealed class RenameFileAction : ConfirmationAction
    {
      public RenameFileAction(ICommandJobAccess jobAccess, IDependencyResolver dependencyResolver, IFileStorage fileStorage, Guid itemId, string newName) : base(jobAccess)
      {
        _jobAccess = jobAccess;
        _dependencyResolver = dependencyResolver;
        _fileStorage = fileStorage;
        _itemId = itemId;
        _newName = newName;
      }

      public override string Caption
      {
        get
        {
          // Chooses between two localized captions, depending on whether a target name was
          // supplied.
          bool flag = string.IsNullOrEmpty(_newName);
          string result;
          if (flag)
          {
            result = Localization.GetText(DecodeActionString("ÔöêÄåÝÎ¤¯½¿©\u009DÅ¶\u009Cmm{s", "Z\u0017r¬·\u00AD\u009A"), 0, false);
          }
          else
          {
            result = Localization.GetText(DecodeActionString("eI[Wt*?7>\u0012\u000E\u001A\u000CRÑïÿùòÃ", "\u0094\u0088Ì7.:Ð®"), 0, false);
          }

          return result;
        }
      }

      /// <summary>
      /// Same transform as DecodeString above: XOR each character with (seed + i * 7) % 255, where
      /// seed is the sum of the key's first four characters.
      /// </summary>
      private static string DecodeActionString(string text, string key)
      {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
          chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }

        return new string(chars);
      }

      protected override void Execute()
      {
        // A fresh sync operation access is resolved for each execution. It must be initialized
        // with the file storage before any rename or accept call.
        ISyncOperationAccess syncOperationAccess = _dependencyResolver.GetSyncOperationAccess<ISyncOperationAccess>();
        syncOperationAccess.Initialize(_fileStorage, null, false);
        bool flag = string.IsNullOrEmpty(_newName);
        // Both branches commit with true before the notification is shown. The notification
        // therefore follows the committed change.
        if (flag)
        {
          syncOperationAccess.AcceptIncomingName(_itemId, true);
          syncOperationAccess.Commit(true);
          _jobAccess.ShowNotification(Localization.GetText(DecodeActionString("Bl`zkGDRY7%'#O)\u001B\u0002\u001CçãÿüÎÓêÐÐ¦¾´¼", "\"Ô~\u0090\\7"), 0, false), Localization.GetText(DecodeActionString("Hrn@aABX#9;-\u0019I/\u0001\u0008âéùõúÈÙðÞ®¬¤²º¡\u0089\u0080\u0099p``cwJB", "vF'(óÖ7ÓÑä1-Pl"), 0, false));
        }
        else
        {
          // Here _newName is the full path built by the hook, not just a file name.
          syncOperationAccess.RenameItem(_newName, _itemId);
          syncOperationAccess.Commit(true);
          _jobAccess.ShowNotification(Localization.GetText(DecodeActionString("´\u0096\u008AgDzoGNB^J<b\u0012.\u0015\t\u000C\u001E\u0010áåæËÅÉÏØÙ§", "\u0010/þ²\u008DCÜÂß"), 1, false), Localization.GetText(DecodeActionString("@jfxiIZP[1#%!q'\u0019\0\u001AááýòðÑþÖÔ\u00A0¥ª²\u0099\u0081\u0098\u0091\u008Bhx{\u007FrJ", ""), 0, false));
        }
      }

      private readonly ICommandJobAccess _jobAccess;

      private readonly IDependencyResolver _dependencyResolver;

      private readonly IFileStorage _fileStorage;

      private readonly Guid _itemId;

      private readonly string _newName = "";
    }
  }

  /// <summary>
  /// Base for hooks that bring a deleted entity back. The hook acts only when the entity is missing
  /// from the store and a tombstone exists under the same Id.
  /// </summary>
  internal abstract class RestoreDeletedItemHook<T> : CommandHook<T> where T : SyncableEntity
  {
    /// <summary>
    /// Supplies the second argument for the confirmation title. Subclasses define how the entity is
    /// described.
    /// </summary>
    protected abstract string GetItemDescription(CommandContext context, T entity);

    public override void BeforeRunCommand(CommandContext context, T entity)
    {
      // Entities that already exist, and missing ones with no tombstone, pass through unchanged.
      bool flag = context.Store.Exists<T>(((IEntity)entity).Id);
      if (!flag)
      {
        Tombstone tombstone = context.Store.Get<Tombstone>(((IEntity)entity).Id);
        bool flag2 = tombstone == null;
        if (!flag2)
        {
          Logger.Info(LogFormatter.Format(string.Concat(typeof(T).Name, DecodeString("G", "±àv^^yr5K)"), $"{((IEntity)entity).Id}", DecodeString("ñ°¾\u0095Í\u0095ÛWe|zlRBZ^", "\rÜëû\u0013i")), Array.Empty<object>()), 31);
          // The sync update time is stamped with the current UTC time, so the restored entity
          // carries a fresh modification time.
          entity.SyncUpdateDateTime = new DateTime?(DateTime.UtcNow);
          // The entity is saved before its tombstone is deleted. If Save throws, the tombstone
          // therefore remains in place.
          context.Store.Save<T>(entity, false, false);
          context.Store.Delete<Tombstone>(tombstone);
          List<ChangeConfirmation> confirmations = context.Confirmations;
          // The title uses the type name and the subclass description. The message uses only the
          // type name.
          ChangeConfirmation item = new ChangeConfirmation
          {
            Title = Localization.GetText(DecodeString("5\u0019\u000BçÄúïÇÎÂÞÊ¼â\u009A´\u0097\u0089\u0083\u009F\u0099Qc~xR\\@XX\u0017#=+\u0014#\u000B\u0006\u001FñãáìöÉÃ", "[Ë\u0081ÈåDKÙáÔ\""), new string[] { typeof(T).Name, GetItemDescription(context, entity) }),
            Message = Localization.GetText(DecodeString("ÁíçûèÆÛÓÚ¶¢¦\u00A0Î®\u0080\u0083\u009DhbvMOJLFH,$4\u00140\u0008\n0\u001EñêâþîÑÅÜÔ", ""), new string[] { typeof(T).Name }),
            Item = entity
          };
          confirmations.Add(item);
        }
      }
    }

    /// <summary>
    /// XOR transform shared in form with the other hooks, keyed by the sum of the key's first four
    /// characters.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++)
      {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }

      return new string(chars);
    }

    protected RestoreDeletedItemHook()
    {
    }

    private static readonly ILogger Logger = LoggerManager.GetLogger(DecodeString("!\u0014æÈãùöÈ\u0083÷Ô°¬þ\u0093¿\u0091\u008Dº\u0094vlwewQU\u001Dn ;$%s-\u0005\u0004\u0018ìîêÁóÎÈÂÌÐ¨¨\u0090º\u0096\u0088¹\u0099\u008AcjfrVPdVM.", "g!\u0015×u"));
  }
}
