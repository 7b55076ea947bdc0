/*
 * Defines note-editor commands, most of which hand straight off to the NoteEditor, plus a base
 * class that rewrites a note through an AI client. AiNoteCommand runs one generation at a time
 * through RunGeneration. It builds a client, locks the note and snapshots its serialized text,
 * then awaits the subclass's GenerateAsync. EndGeneration then releases the lock and merges the
 * snapshot with the newly serialized text before writing it back. AiSession holds the cancellation
 * source and active command for the run in progress. Shown and sent text is rebuilt at runtime by
 * a private XOR routine.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Editing;
using WelreLio.Services;

namespace WelreLio.Desktop.Commands;

/// <summary>
/// Shows or Hides the note word counter.
/// </summary>
[CommandId("Notes.ToggleShowWordCount")]
public class ToggleWordCountCommand : NoteCommand {
	public override void Execute(NoteEditor editor) {
		editor.View.ToggleWordCount();
	}

	/// <summary>
	/// The checked state comes from the stored ShowWordCount setting, not from the view that
	/// Execute toggles.
	/// </summary>
	public override bool IsChecked(CommandContext context) {
		return App.Settings.ShowWordCount;
	}
}
/// <summary>
/// Open the current note in the web browser.
/// </summary>
[CommandId("Notes.OpenInBrowser")]
public class OpenInBrowserCommand : NoteViewCommand {
	public override void Execute(NoteEditor editor) {
		// The note is saved, with false passed to Save, before it is opened in the browser.
		editor.Save(false);
        editor.OpenInBrowser();
	}
}
/// <summary>
/// Create a new document note.
/// </summary>
[CommandId("Notes.CreateDocument")]
public class CreateDocumentCommand : NoteCommand {
	public override void Execute(NoteEditor editor) {
		editor.Save(false);

        // CreateDocumentAction takes a list of ids; here it holds only the current editor's
        // ThoughtId, and the new document gets a title built for today.
        List<Guid> iList = new List<Guid>();
        iList.Add(editor.ThoughtId);

    new CreateDocumentAction(Workspace.Brain, iList, Workspace.Titles.CreateTodayTitle()).Run(Workspace.MainWindow);
	}
}
/// <summary>
/// Prints a document
/// </summary>
[CommandId("Notes.Print")]
public class PrintCommand : NoteCommand {
	public override void Execute(NoteEditor editor) {
		editor.Print();
	}
}
/// <summary>
/// Shows a dialog with information on using Markdown syntax
/// </summary>
[CommandId("Notes.MarkdownReference")]
public class MarkdownReferenceCommand : NoteCommand {
	public override void Execute(NoteEditor editor) {
		// The help topic name is produced by Decode at call time, and true is passed as the second
		// argument to HelpViewer.Show.
		HelpViewer.Show(Decode("", "v\u0092yY\u00A0Sä\u0019¹Ó"),
							true);
	}
	
	/// <summary>
	/// Builds one mask seed by adding the first four characters of key and casting the sum to char.
	/// Each character i of data is then XORed with (seed + 7*i) % 255, so masks stay in 0..254. For
	/// example, key "abcd" gives 97+98+99+100 = 394, so position 0 uses 394 % 255 = 139 and
	/// position 1 uses 401 % 255 = 146. Running it again with the same key restores the input.
	/// </summary>
	private static string Decode(string data,
            string key) {
		char tempKey = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] aData = data.ToCharArray();
		
		for (int i = 0; i < aData.Length; i++) {
			aData[i] = (char) (aData[i] ^ (tempKey + i * 7) % 255);
		}
		return new string(aData);
	}
}

/// <summary>
/// Base class used for manipulating notes via AI.
/// </summary>
public abstract class AiNoteCommand : NoteCommand {
    /// <summary>
    /// Replaced by CreateClient at the start of every RunGeneration, so each run gets a fresh
    /// client and HTTP client.
    /// </summary>
    protected AiClient aiClient;
    /// <summary>
    /// When true, HandleError, EndGeneration and CompleteGeneration skip the UI and session updates
    /// they would otherwise make.
    /// </summary>
    protected bool isShuttingDown;
    /// <summary>
    /// Cleared by BeginGeneration and set by HandleError only for errors other than cancellation.
    /// EndGeneration reads it to decide whether to put the note into the awaiting-confirmation
    /// state.
    /// </summary>
    private bool hasFailed;

    /// <summary>
    /// The four markers are computed once, when the type is initialized. EndGeneration passes them
    /// to TagMerger.Merge and then replaces each one in the merged text.
    /// </summary>
    private static readonly string FirstMarker =
        Decode("MY\u0016èþñéÖÌÔÄÊ¤¾§ûß", "Ï\u001D!c«\u0089Äú\u00AD");
    private static readonly string SecondMarker =
        Decode("½©æøîÁÙÆÜ¤¢\u00A0±ýÝ", "¿&6eyJK+");
    private static readonly string ThirdMarker =
        Decode(".8DBBPH&.\",>\u0014\u0019UE", "¡\u0094az{8\u0090Z");
    private static readonly string FourthMarker =
        Decode("\u00A0\u0082ÎÔÔÚ²¨°¾\u008C\u008DÑÉ", "");

    /// <summary>
    /// Subclasses do the actual rewrite. They receive the run's token, the SynchronizationContext
    /// captured when RunGeneration started, and the progress message to update.
    /// </summary>
    protected abstract Task GenerateAsync(
        NoteEditor editor,
        string prompt,
        CancellationToken token,
        SynchronizationContext context,
        StatusMessage statusMessage = null);

    /// <summary>
    /// Reads the state from CurrentEditor and Workspace.Current rather than from context. Every
    /// condition must hold: Pro, AI enabled, and the note editable, idle, local and unlocked, with
    /// no generation or confirmation pending in the workspace.
    /// </summary>
    public override bool IsEnabled(
        CommandContext context) {
        return base.IsEnabled(context)
                && App.IsPro
                && !CurrentEditor.IsReadOnly
                && !CurrentEditor.IsBusy
                && !CurrentEditor.IsUploading
                && !CurrentEditor.IsRemote
                && !CurrentEditor.Note.HasLock(
                    CurrentEditor.Note.Id)
                && !Workspace.Current.IsGenerating
                && !Workspace.Current.IsAwaitingConfirmation
                && App.IsAiEnabled;
    }

    /// <summary>
    /// Declared async void, so callers cannot await it, and any exception from GenerateAsync is
    /// dealt with here. On failure, HandleError runs first, then the finally block runs
    /// EndGeneration before the early return takes effect, and CompleteGeneration is skipped. On
    /// success, EndGeneration runs and then CompleteGeneration.
    /// </summary>
    protected async void RunGeneration(NoteEditor editor,
                                                 string prompt,
                                                 string commandName) {
        CancellationTokenSource cancellationSource = new CancellationTokenSource();
        CancellationToken token = cancellationSource.Token;
        // Captured before the first await so that GenerateAsync can post work back to the thread
        // that started the command.
        SynchronizationContext context = SynchronizationContext.Current;
        
        CreateClient();
        BeginGeneration(editor, commandName, cancellationSource);

        StatusMessage progressMessage = ShowProgressMessage(commandName);

        try {
            await GenerateAsync(editor, prompt, token, context, progressMessage);
        } catch (Exception ex) {
            HandleError(ex, editor, commandName, progressMessage);
            return;
        } finally {
            EndGeneration(editor, commandName);
        }
        CompleteGeneration(commandName, progressMessage);
    }

    /// <summary>
    /// The request is cancelled through AiSession.Cancellation, which BeginGeneration sets to this
    /// run's source. The user prompt is fixed decoded text followed by the caller's text.
    /// </summary>
    protected async Task<string> RequestCompletionAsync(string text) {
        string systemPrompt =
            Decode(" ïò®ôîÆ\u008AÐÖ\u009F£µ¤¾\u0090\u009DÐ\u009B\u009FhjazEL\u0010^P1)!*\u0013\r\u001B\u0013\u000F¤êüý\u0080ÓÜÔÒ°¦°¬°\u0094Ã", "KyqCåN");
        string userPrompt =
            Decode(":Zöáãú½ÔÙÝÏ©£«õ¥\u008C\u009FÑ\u008Fisf5oLGT\u0018K#5 wB\u0008\u001E\u0013^üãæºÖÁÃÚ\u009D¶®¡©\u008F\u0089\u008AÕ\u008Bm\u007Fz9WOOA\u001C/+??*\u0007\n\u0011[öáõ·êÀÔÇ\u009A¨»ï¡¯\u008D\u009F\u0086\u009Co(fx3", "ùK\u000C\"")
            + Decode("#îýý¶ïÁØÂÖ®´«õ±\u0096\u0099\u0085ØsncepZ\nS]\u001F2%1{\u000C\u0008\u001D\u0012^êê³îÉÍ\u008FÚÜª¬§¸\u0087\u0082Î\u0094\u0092`+|vTOG[[c/=+:F@T\u0012¬ì¾·¹âÉÁ×\u00A0¦èö²\u0096ËÕ°bmcws@BQ\u001EnMD", "5êtå²\u0090\u0010")
            + Decode("", "")
            + text;

        float maxTokens = 0.2f;
        string model = OpenAI.ObjectModels.Models.Gpt_4o;

        return await aiClient.CompleteAsync(
            systemPrompt,
            userPrompt,
            maxTokens,
            model
            , AiSession.Cancellation.Token
        );
    }

    private void CreateClient() {
        aiClient = new AiClient(App.AiSettings,
                                App.Services.Resolve<WelreLio.Net.IHttpClientFactory>().CreateClient());
    }

    void BeginGeneration(NoteEditor editor,
            string commandName, CancellationTokenSource cancellationSource) {
        // The lock is taken under the workspace id and command name; EndGeneration releases it
        // with the same pair.
        editor.Note.Locks.Acquire(Workspace.Current.Id, commandName, false);
        editor.Note.IsGenerating = true;
        AiSession.Cancellation = cancellationSource;
        // This snapshot, taken before any generation, is the original side of the merge in
        // EndGeneration.
        editor.OriginalContent = editor.Serializer.Serialize(editor.Document);
        editor.BaseNoteId = editor.Note.Id;
        AiSession.ActiveCommand = this;
        hasFailed = false;
    }

    /// <summary>
    /// The message is created as High and Running with progress 0, but it is posted only when
    /// commandName differs from one specific decoded name. It is returned either way, so
    /// HandleError and CompleteGeneration can finish it.
    /// </summary>
    StatusMessage ShowProgressMessage(string commandName) {
        StatusMessage message = StatusMessage.Create(Strings.Get(Decode("«\u0098¶oskRyMOCYK/\":\u0015\r\u001D\u0019\u0011\u0017æíçóÎÆÜ\u0098", "z5Uå`]xµ ¯")
                                                                 + commandName + Decode("®qmanHFH", "\u0081¡ok\u0093\\}"), 0, false),
                                                     StatusMessage.MessageState.Running,
                                                     MessagePriority.High);
        message.Progress = 0;
        message.Priority = MessagePriority.High;
        if (commandName != Decode("£\u009B\u008Ffy?_zHHFZ6,", "Î\u001CQ±lØ")) {
            App.Notifications.Post(message);
        }
        return message;
    }

    private void HandleError(Exception ex, NoteEditor editor,
            string commandName, StatusMessage message) {
        // The progress message is always marked finished and posted before the error is sorted
        // into its kind.
        message.State = StatusMessage.MessageState.Finished;
        App.Notifications.Post(message);
        // Cancellation leaves hasFailed false, so EndGeneration still moves the note to awaiting
        // confirmation.
        if (ex is OperationCanceledException) {
            if (isShuttingDown) {
                return;
            }
            ShowCancelledMessage(commandName); // Indicate cancellation has occurred
        } else {
            hasFailed = true;
            editor.Note.IsGenerating = false;
            AiSession.Cancellation = null;
            ShowErrorMessage(commandName, ex.Message);
        }
    }

    private void EndGeneration(NoteEditor editor,
            string commandName) {

        // The release happens on every path, including failure and shutdown.
        editor.Note.Locks.Release(Workspace.Current.Id, commandName);

        if (!isShuttingDown && !hasFailed) {
            editor.View.EditMode = App.Settings.DefaultEditMode;
            editor.View.IsEditable = true;
            editor.Note.IsGenerating = false;
            AiSession.Cancellation = null;

            AiSession.IsNoteGenerationPendingConfirmation = true;
            editor.Note.IsAwaitingConfirmation = true;
            editor.View.Refresh();
        }

        // The generated side is serialized even after a failure, so the merge always runs on the
        // snapshot and whatever the document now holds.
        editor.GeneratedContent = editor.Serializer.Serialize(editor.Document);
        editor.ResultNoteId = editor.Note.Id;

        // Merge the original and generated content
        string content = Ixlerio.Text.TagMerger.Merge(editor.OriginalContent, editor.GeneratedContent, FirstMarker, SecondMarker, ThirdMarker, FourthMarker);
        // Each marker left in the merged text is swapped for its own decoded replacement before
        // the result is assigned to Content.
        content = content.Replace(FirstMarker, Decode("I\u0001", "VN_oub\u001F"));
        content = content.Replace(ThirdMarker, Decode("±é´Û", "@\"\u0085£þÜ] Æ"));
        content = content.Replace(SecondMarker, Decode("", "!SÆÃ{4"));
        content = content.Replace(FourthMarker, Decode("\u0010YAªúäîòÀ\u0091\u0091Ø\u00A0«¤±¯\u008B\u009E\u009C\u009D,k`zrV\u0011\u0011_&%~7l\u0005\u000CSQEû·", "ï>Åy¤oCä%6ß\u00A0\u008F"));
        // Update the note content with the merged response
        editor.Content = content;
    }

    private void CompleteGeneration(string commandName,
        StatusMessage progressMessage) {
        progressMessage.State = StatusMessage.MessageState.Finished;
        App.Notifications.Post(progressMessage);
        if (isShuttingDown) {
            // Shutting down, quit
            return;
        }
        // The finished notice is created with High priority and then lowered to Normal before it
        // is posted, with progress set to 100.
        StatusMessage write = StatusMessage.Create(Strings.Get(Decode("SpnHZP{&$4*>\u0012\u0004\u001B\u0015ÌæäþøÌÏÒÎ¨§¡¥ó", "") + commandName + Decode("³\u0095jbaqEC", "\u0013n§ÌÚä S \u0004"), 0, false),
                                                      StatusMessage.MessageState.Notification,
                                                      MessagePriority.High);
        write.Progress = 100;
        write.Priority = MessagePriority.Normal;
        App.Notifications.Post(write);
    }

    private void ShowCancelledMessage(String commandName) {
        StatusMessage write = StatusMessage.Create(Strings.Get(Decode("", "i\u000B\u009FN\u001B,\"") + commandName + Decode("-\u0014\u0012àïýôúÂ", "\u0005~¢H:\u009C\u0098\rAg¤ÏÎ"),
                                                              0, false),
                                                      StatusMessage.MessageState.Notification,
                                                      MessagePriority.Normal);
        App.Notifications.Post(write);
    }

    private void ShowErrorMessage(string commandName,
            string error) {
        // The command name goes inside the localized text, while the separator and the raw
        // exception message are appended after localization.
        StatusMessage write = StatusMessage.Create(Strings.Get(Decode("½mE}mE`K[Y1+%10\u0008#\u001B\u000FëïùôÿÑÅÜÔ²æ", "¼O4¼¸B÷3") + commandName + Decode("ý£\u00A0¼²º", ""), 0, false)
                                                              + Decode("Òå", "m+\u0080Ï÷\u008F|;Þuf") + error,
                                                      StatusMessage.MessageState.Notification,
                                                      MessagePriority.Normal);
        App.Notifications.Post(write);
    }

    /// <summary>
    /// Same XOR routine as the one in MarkdownReferenceCommand; being private, each class needs its
    /// own copy.
    /// </summary>
    private static string Decode(string data,
            string key) {
        char tempKey = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] aData = data.ToCharArray();
        
        for (int i = 0; i < aData.Length; i++) {
            aData[i] = (char) (aData[i] ^ (tempKey + i * 7) % 255);
        }
        return new string(aData);
    }
}

[CommandId("Notes.UpgradeToPro")]
public class UpgradeToProCommand : AiNoteCommand {
    /// <summary>
    /// Enabled and visible only while the app is not Pro, the opposite of the Pro requirement in
    /// the base IsEnabled.
    /// </summary>
    public override bool IsEnabled(
        CommandContext context) {
        return !App.IsPro;
    }

    public override bool IsVisible(
        CommandContext context) {
        return !App.IsPro;
    }
    
    /// <summary>
    /// Shows a two-part localized message directly instead of going through RunGeneration.
    /// </summary>
    protected override void OnInvoke(CommandContext context) {
        App.Notifications.ShowMessage(
            Strings.Get(
                Decode("µ\u0088glUswQE\\To\u001D?1/\u0005\u000F\u0017-ï×üú", "\u000Cèù\u0005\u009B±sD\u008CBÊ;$Õ"),
                0, false),
            Strings.Get(
                Decode("\u001272\u000B\u000C\u001A\u001F¬ÇÿãûÖ\u0082æÊ¦º®²¸°\u0084¢\u008Bn", ""),
                1, false)
            );
    }

    protected override async Task GenerateAsync(
        NoteEditor editor,
        string prompt,
        CancellationToken token,
        SynchronizationContext context,
        StatusMessage statusMessage = null) {
    }


    private static string Decode(string data,
            string key) {
        char tempKey = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] aData = data.ToCharArray();
        
        for (int i = 0; i < aData.Length; i++) {
            aData[i] = (char) (aData[i] ^ (tempKey + i * 7) % 255);
        }
        return new string(aData);
    }
}
