/*
 * Defines four editor commands, each registered under a string id by its attribute, that override
 * a visibility check, an enabled check, sometimes a title and description, and an execute step.
 * They read the clipboard or shared state exposed through static members, act on an object the
 * code names brain, and report results by building a status object and passing it to a shared
 * publish method. The checks and the execute step each read the clipboard or state again, so
 * nothing computed during a check is reused when the command runs. Each class has its own copy of
 * a private routine that turns XOR-masked text into lookup keys for displayed messages.
 */
namespace WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading.Tasks;

  /// <summary>
  /// Turns clipboard text into a result through a background call, then may show a dialog on the
  /// application thread and apply that dialog's value.
  /// </summary>
  [_x_x__xxx_x_x_x____x_xxx("Edit.PasteTextOutline")]
  public class _xxxxx_xxx_____xxxx_x__ : _______x__x_xxx_xxxx_x {
    /// <summary>
    /// Enabled requires everything visibility requires plus one more shared flag, so an enabled
    /// command is always visible.
    /// </summary>
    public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context) {
      return _x__x_xx__xx_x__x_xxxxx_(context) && __x___xxx_xx____x_xxx__x._xxx_xx_xxxx___x_x__xx;
    }

    public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context) {
      // Visibility passes the clipboard's current text to a static check on every evaluation, so
      // copying other text can hide the command without any event in this class.
      return __x____x__x___xxxx__x__x && !_xx__xx__x_x____x__x__xx.__x_x_x__x_x__xxx_x___x_ && ___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.___xx_x_x_xxx_______xx.__x_xxxxxxxx__x_xxxx_x(Xwt.Clipboard.GetText());
    }

    protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context) {
      // The text is captured once, before the task starts, so the background call and the later
      // dialog step work on the same snapshot even if the clipboard changes meanwhile.
      string clipboardText = Xwt.Clipboard.GetText();
      // Execution returns at once; the work runs on a thread-pool task that is handed to
      // EnableExceptionLogging.
      WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.EnableExceptionLogging(Task.Run(() => {
        WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x status = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x._x_xxx_____x__x__x__xx_("", (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)4, (WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx)0);
        // The progress callback rewrites the same status object's text and republishes it, so each
        // progress message replaces the previous one instead of adding another status.
        WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<WelreLio.___xx_xxx_________xx_x__.___xxx_xx____x_x_xxxxxx_> result = _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.__xx__x__xxxxx_x_x__xx__>()._x_____xx_xxxx__x__x__(__x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx, clipboardText, (string progressText) => {
          status._xxx__xx__xx___xxx_x_x_ = progressText;
          _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(status);
        });
        // When this check on the result returns true, a message is reported and the task stops; no
        // dialog is shown.
        if (((WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<WelreLio.___xx_xxx_________xx_x__.___xxx_xx____x_x_xxxxxx_>>)result)._xxx____xxx_xxx_xx___xx_()) {
          status._xxx__xx__xx___xxx_x_x_ = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("ÈåÿùïÐ\u0085âØ³³«\u009A¬\u0086\u0098\u0090\u008Cih`S}JFT\\", "±5µäd\u001ES\u0013/âõJï=\u009B"), 0, false);
          _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(status);
          return;
        }
        // Only a set flag on the result item leads to the dialog; otherwise control falls through
        // to the final status message.
        if (result.Item.__x_____x___xxx_xxxxx__) {
          // Xwt dialogs need the application thread, so this block is queued there, and the task
          // returns right after queuing it.
          Xwt.Application.ExecuteOnApplicationThread(() => {
            _x___xx__x_xx_x_____x___ dialog = new _x___xx__x_xx_x_____x___(result.Item);
            dialog._xxxx__x_x_xxx_xx___x(__x___xxx_xx____x_xxx__x.__x_xxxxx_x____x__x__xxx);
            // A null value from the dialog means nothing is applied and no status is published.
            if ((object)dialog.__xx_xx__xxxxxx________x != null) {
              // The second result is checked the same way as the first: true reports one message
              // and stops, false reports another.
              if (((WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>)__x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._x_xx_xx___x_xxxxx_x__x(result.Item.__x_x_x__xx__xxx_xxx___, dialog.__xx_xx__xxxxxx________x, true))._xxx____xxx_xxx_xx___xx_()) {
                status._xxx__xx__xx___xxx_x_x_ = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "\u0090:7®`c9zBã\u0080ô\u000C¬"), 0, false);
                _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(status);
                return;
              }
              status._xxx__xx__xx___xxx_x_x_ = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "sÂJ«"), 0, false);
              _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(status);
            }
          }, true);
          return;
        }
        // Reached when the first result passed its check but the item flag was clear.
        status._xxx__xx__xx___xxx_x_x_ = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", ""), 0, false);
        _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(status);
      }));
    }

    /// <summary>
    /// The seed is the sum of the key's first four characters truncated to a char, and each
    /// character is XORed with (seed + 7 × index) mod 255, since % binds tighter than ^. For a seed
    /// of 100, index 0 uses mask 100, index 1 uses 107, and index 40 uses 380 mod 255 = 125. Masks
    /// stay within 0–254, applying the routine twice with the same key restores the input, and an
    /// empty text gives an empty string. The key is read by index, so it must hold at least four
    /// characters.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++) {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }
      return new string(chars);
    }
  }

  /// <summary>
  /// Applies a pair of color values read from the clipboard to the selected items, or to the
  /// current item when nothing is selected.
  /// </summary>
  [_x_x__xxx_x_x_x____x_xxx("Edit.PasteThoughtColors")]
  public class __xx__xx____x___xxx : _x_xxx_x__xxxxx_xx___ {
    public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context) {
      // Enabled is defined as exactly this same condition.
      return __x___xxx_xx____x_xxx__x._xxxx_x_x_xx_____xxxx_x_ && __x___xxx_xx____x_xxx__x._xx_x_x_xx_________x_x_ && _x_xxxxxxx__x_x_xx__x_x();
    }

    public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context) {
      return _x__x_xx__xx_x__x_xxxxx_(context);
    }

    public override string ____xx____xx_x_xx_x__xx(_x_xx_x___x____x___x___ context) {
      // The lookup key is the decoded text followed by a shared suffix; the title passes 0 and the
      // description 1 as the second argument.
      return ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("äÁØÑ¢¤µö", "") + __x__x__xxx___xxxxxx_x__, 0, false);
    }

    public override string _xxxxxxx__xxx_x___xxxx__(_x_xx_x___x____x___x___ context) {
      return ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("WtODQYZk\t73\u0015F?\u0017\u000EðîÆñÏÒÉÝÈ\u0080¥½·\u00AD\u0095", "Þ\u0003\u0085¬uhÂúºF¸dÛ9") + __x__x__xxx___xxxxxx_x__, 1, false);
    }

    /// <summary>
    /// Identical copy of the XOR routine in the first command; changing one copy leaves the others
    /// unchanged.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++) {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }
      return new string(chars);
    }

    protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context) {
      WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx brain = __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x._x_xx_____x__x_xx_xx_xx_;
      // Raw clipboard bytes are deserialized, and only the first entry of the first collection is
      // kept.
      WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x colors = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x.___xxxxxx_xx____xx_xxx((byte[])__x_xxx__xx__xx__x__x__.______x_x__xxx_xxxx____(_xxx_x__x__x__xxxx__xx__.___x__xxxxxx_xx_x__x__)).___x__x__x_x___x___xxxxx[0].FirstOrDefault();
      System.Collections.Generic.List<Guid> thoughtIds = new System.Collections.Generic.List<Guid>();
      // A non-empty selection wins; a null or empty one falls back to the current item, so the
      // target list always holds at least one id.
      if (__x___xxx_xx____x_xxx__x._x________x_xxx___xx___._______x___x___xxxx_xx_x != null && __x___xxx_xx____x_xxx__x._x________x_xxx___xx___._______x___x___xxxx_xx_x.Count > 0) {
        foreach (Guid thoughtId in __x___xxx_xx____x_xxx__x._x________x_xxx___xx___._______x___x___xxxx_xx_x) {
          thoughtIds.Add(thoughtId);
        }
      }
      else {
        thoughtIds.Add(__x___xxx_xx____x_xxx__x.__x_____x_x_x_xxxxx_x___.Id);
      }
      // Every target id gets the same two color values in one call.
      brain._x_____x_x___x___x_xxxx(brain.__x_x_xxxx_xxx_xx__x_xx, thoughtIds, colors.__x__x__xx_x__x_x__xxx_x, colors._xxxx_x_____x____xxxxxx_);
      WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x status = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x._x___x_x_xxx__x__xx___(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("¨\u0089\u0080\u0089cnu9[AEG\u0014\u0011)<\"80\u0003\u001D\u000CçïúÖóÏÅÃË", ""), 0, false), __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx.__x_x_xxxx_xxx_xx__x_xx, __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)3, (WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx)0);
      _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(status);
    }
  }

  /// <summary>
  /// Pastes clipboard content as an image, choosing between raw image data and a file reference
  /// each time the clipboard is queried.
  /// </summary>
  [_x_x__xxx_x_x_x____x_xxx("Edit.PasteWallpaper")]
  public class __xxxxx____xx_x_x__xx_x_ : __x___xxx_xx____x_xxx__x {
    public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context) {
      // Every check rebuilds the paste action, so the clipboard is inspected on each evaluation.
      return GetPasteAction() != null && __x___xxx_xx____x_xxx__x._xxx_xx_xxxx___x_x__xx;
    }

    public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context) {
      return GetPasteAction() != null;
    }

    public override string ____xx____xx_x_xx_x__xx(_x_xx_x___x____x___x___ context) {
      PasteAction pasteAction = GetPasteAction();
      return pasteAction != null ? pasteAction.Title : WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("êßÚÓ¤¢·ô", "") + __x__x__xxx___xxxxxx_x__, 0, false);
    }

    protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context) {
      // The action is rebuilt rather than reused from the enabled check, so a clipboard change
      // between check and click runs whatever the clipboard holds now, or nothing.
      PasteAction pasteAction = GetPasteAction();
      if (pasteAction != null) {
        pasteAction.Run();
      }
    }

    private PasteAction GetPasteAction() {
      // Without this shared flag no clipboard inspection happens, and every caller sees the
      // command as unavailable.
      if (!__x___xxx_xx____x_xxx__x.__x__xx____xxxx_x_x_x) {
        return null;
      }
      WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx brain = __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx;
      PasteAction pasteAction = null;
      // Image data takes precedence; the file-reference branch is tried only when no image is
      // present.
      if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image)) {
        // The closure defers fetching the image until the action runs, so computing the title
        // reads no image data.
        pasteAction = new PasteAction(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("9\u001Eìü¾ÇÿÖØÖí\u00A0¤£¦¼\u0094\u008E\u0080", ""), 0, false), () => {
          Xwt.Drawing.Image image = Xwt.Clipboard.GetImage();
          string fileName = DecodeString("¤\u009Ap~t|?qLXW2( 2,K\u001C\u001D\u001D", "¨Û\u0017Y£ãæíïóº0");
          // The image is saved as JPEG to a temporary path, handed to brain, and deleted right
          // away, so the receiving method must have finished reading the file when it returns.
          string imagePath = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx________xx___x__x(fileName);
          image.Save(imagePath, Xwt.Drawing.ImageFileType.Jpeg);
          brain._x__x___x__x_xx___x_x_x(imagePath);
          System.IO.File.Delete(imagePath);
          // Afterwards every open object matching brain's identifier gets the same two calls, the
          // first with true.
          foreach (WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx openBrain in _xxx_x__x__x__xxxx__xx__._x__x_xx_x___xx__xxxx__._xxxxxxxxx_x_xxx___xx(brain.__x__x___xxxxxxx____xxxx.___xx_______xxxxxxx____)) {
            openBrain._x__x__xxxx__xx__xx____x.___xxxxx__x_xx_x_xx__x_(true);
            openBrain._x__x__xxxx__xx__xx____x.____x___xx_x__xxxxx__x_();
          }
        });
      }
      else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri)) {
        try {
          // Any exception here, including an empty path array making filePaths[0] throw, leaves
          // the action null, which makes the command unavailable.
          string[] filePaths = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._xx_x____xx_xxx_x___x();
          // Only the first path is tested and used; further paths are ignored.
          if (__x_xxx__xx__xx__x__x__.___xx__xxx___x__x__xxx__(filePaths[0])) {
            pasteAction = new PasteAction(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("!\u0016\u0014ô¦ß÷îÐÎåØ¬«¾´¬\u0086\u0098", "\u009CÓ®M\u008AVZ"), 0, false), () => {
              // Unlike the image branch, the referenced file is passed as is and is not deleted
              // afterwards.
              brain._x__x___x__x_xx___x_x_x(filePaths[0]);
              foreach (WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx openBrain in _xxx_x__x__x__xxxx__xx__._x__x_xx_x___xx__xxxx__._xxxxxxxxx_x_xxx___xx(brain.__x__x___xxxxxxx____xxxx.___xx_______xxxxxxx____)) {
                openBrain._x__x__xxxx__xx__xx____x.___xxxxx__x_xx_x_xx__x_(true);
                openBrain._x__x__xxxx__xx__xx____x.____x___xx_x__xxxxx__x_();
              }
            });
          }
        }
        catch (Exception) {
          pasteAction = null;
        }
      }
      return pasteAction;
    }

    /// <summary>
    /// Identical copy of the XOR routine in the first command.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++) {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }
      return new string(chars);
    }

    /// <summary>
    /// Pairs a menu title with its deferred action; the private setters keep both fixed after
    /// construction.
    /// </summary>
    private class PasteAction {
      public string Title {
        get; private set;
      }
      public Action Run {
        get; private set;
      }
      public PasteAction(string title, Action run) {
        Title = title;
        Run = run;
      }
    }
  }

  /// <summary>
  /// Has two sources: when both shared conditions hold, the title, enabled state and execution go
  /// to a nested object; otherwise they use the first entry of brain's list.
  /// </summary>
  [_x_x__xxx_x_x_x____x_xxx("Edit.Redo")]
  public class _x_xx_xxx_x__xxxxx_x____ : __x___xxx_xx____x_xxx__x {
    public override string ____xx____xx_x_xx_x__xx(_x_xx_x___x____x___x___ context) {
      // The title, enabled and execute members repeat this condition, so they all pick the same
      // source; editing only one would make the title describe a step other than the one executed.
      if (__x___xxx_xx____x_xxx__x._xxxx_x_x_xx_____xxxx_x_ && __x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.___x__xxx__x__x_xxx__) {
        return ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("åÂÙÖ£§´ù", "") + __x__x__xxx___xxxxxx_x__, new string[] { "" });
      }
      // Stays empty when the flag is off or the list is empty, so the title gets an empty
      // argument.
      string actionName = "";
      if (__x___xxx_xx____x_xxx__x.__x__xx____xxxx_x_x_x) {
        WelreLio.___xx_xxx_________xx_x__.__x_xx___x_x__x__xxx_.____xxx__x__xxxxx_xxx__x redoEntry = __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx ._xx_xxx_xxxx___x_xx_x__x()._xxx_x__xxxx_x_xxxx___x_.FirstOrDefault();
        if ((object)redoEntry != null) {
          actionName = redoEntry.____xxx____xx_x___xx_xx_;
        }
      }
      return ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "\u00AD±2M\nDíé\u0095ýf\u009E\u0012") + __x__x__xxx___xxxxxx_x__, new string[] { actionName });
    }

    public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context) {
      if (__x___xxx_xx____x_xxx__x._xxxx_x_x_xx_____xxxx_x_ && __x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.___x__xxx__x__x_xxx__) {
        return __x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.____xxx_x__xxx___x.__xxx_x_x_xxxx_x___x_x_x;
      }
      // The flag and at least one entry are required here, and the execute branch relies on that
      // when it reads the first entry without a null check.
      return __x___xxx_xx____x_xxx__x.__x__xx____xxxx_x_x_x && __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx ._xx_xxx_xxxx___x_xx_x__x()._xxx_x__xxxx_x_xxxx___x_.Count > 0;
    }

    protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context) {
      if (__x___xxx_xx____x_xxx__x._xxxx_x_x_xx_____xxxx_x_ && __x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.___x__xxx__x__x_xxx__) {
        __x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.____xxx_x__xxx___x.__x_x_xxxxxxxxx_x__x__x_();
      }
      else {
        // The name is read before the step runs, because the step may change the list and the
        // status should name the entry just redone.
        string actionName = __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._xx_xxx_xxxx___x_xx_x__x()._xxx_x__xxxx_x_xxxx___x_.FirstOrDefault().____xxx____xx_x___xx_xx_;
        __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx ._x__xxxx__x_xx_xxx____(1);
        WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x status = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x._x___x_x_xxx__x__xx___(___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("ÁöéÒÉÈÓ\u0093", "\u00A0\u007F\u0094×") + __x__x__xxx___xxxxxx_x__, new string[] { actionName }), __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx.__x_x_xxxx_xxx_xx__x_xx, __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)3, (WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx)0);
        _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(status);
      }
    }

    public override bool ___xxx_x__xxxxx_xx___xx_ {
      get {
        return false;
      }
    }

    /// <summary>
    /// Identical copy of the XOR routine in the first command.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; index++) {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }
      return new string(chars);
    }
  }
}
