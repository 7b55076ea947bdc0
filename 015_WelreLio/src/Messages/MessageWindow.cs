/*
 * Shows a borderless, always-on-top message window whose background is a resource image scaled to
 * half size, or to 0.4 when the screen is too short. Text labels, a wait indicator or a resume
 * button are laid over it on a drawing area. createPanels builds the window once from the
 * constructor. It then starts a background lookup of the active issue, which rewrites the title
 * and body and rebuilds every label through updateLabels on the UI thread. In UI test mode a small
 * test view is painted, captured after two timer ticks, and removed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Issues.Model;
using WelreLio.Logging;
using WelreLio.Testing;

namespace WelreLio.Messages;

public class MessageWindow : DisposingBase
{
    /// <summary>
    /// Side in pixels of the square test view placed one pixel inside the bottom-right corner.
    /// </summary>
    private const    int           TestWidgetSize = 4;
    private readonly bool          _shouldWait;
    private readonly bool          _clickToDismiss;
    private          Image         _image;
    private          Canvas        _canvas;
    private          DrawingArea   _drawingArea;
    private          string        _title;
    private          string        _body;
    private          string        _details;
    /// <summary>
    /// Either 1 or 0.8, chosen once in createPanels; every position, font size and the image size
    /// derive from it.
    /// </summary>
    private          double        _scale;
    private          Widget        _testWidget;
    private          ISkiaTestView _testView;

    public MessageWindow(string title, string body, bool shouldWait, string details, bool shouldClickDismiss)
        : base(AppWindow.MainWindow?.Content)
    {
        _title          = title;
        _body           = body;
        _shouldWait     = shouldWait;
        _details        = details;
        _clickToDismiss = shouldClickDismiss;
        createPanels();
    }

    public void Dismiss() => Dispose();

    public override bool KeepAbove => true;

    /// <summary>
    /// Truncates to whole pixels, so at scale 0.8 a fractional margin is rounded down.
    /// </summary>
    private int margin => (int)(MessageTheme.LeftMargin * _scale);

    /// <summary>
    /// 18 at scale 1, 14 at scale 0.8 (14.4 truncated).
    /// </summary>
    private int lineHeight => (int)(18 * _scale);

    /// <summary>
    /// Half of _scale, so the background is drawn at 0.5 or 0.4 of its pixel size, and the window
    /// is sized to match.
    /// </summary>
    private double imageScale => _scale * 0.5;

    private void drawRoutine(Context context, Rectangle arg2, Rectangle arg3)
    {
        // Paints the background image from the top-left corner at the same size the window was
        // given in createPanels.
        context.DrawImage
              (
               _image,
               0d,
               0d,
               _image.Width  * imageScale,
               _image.Height * imageScale,
               1d
              );
    }

    /// <summary>
    /// Must run before any label code, because updateLabels and drawRoutine depend on _image,
    /// _scale and _drawingArea being set here.
    /// </summary>
    private void createPanels()
    {
        App.Windows.Track(this);
        App.Windows.ApplyTheme(this);
        ShowInTaskbar = false;
        Decorated     = false;
        Resizable     = false;

        _image = App.Images.Load(MessageTheme.GetResourcePath(Decode("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÇïûîÖ\u0087ÀÙÙ", "\u001A»ÃD7\"")));

        // Shrinks only when the half-size image would not fit: for a 2000-pixel-high image on a
        // 960-pixel screen, 1000 > 900 gives scale 0.8, and the window becomes 800 high.
        _scale = 1d;

        if (_image.Height * imageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60d)
        {
            _scale = 0.8;
        }

        // Set after _scale is final, so the window size always matches what drawRoutine paints.
        Width  = _image.Width  * imageScale;
        Height = _image.Height * imageScale;

        Padding = 0d;
        _canvas = new Canvas();

        Content = _canvas;

        _drawingArea = new DrawingArea(drawRoutine);

        // The drawing area covers the whole window, so clicks anywhere reach the release handler.
        _canvas.AddChild(_drawingArea, new Rectangle(0d, 0d, Width, Height));

        // Clicks only close the window when the constructor asked for click-to-dismiss; otherwise
        // Dismiss must be called.
        _drawingArea.ButtonReleased += (_, e) =>
                                       {
                                           if (_clickToDismiss)
                                           {
                                               Dismiss();
                                           }
                                       };

        updateLabels();

        if (TestSettings.IsUiTestMode)
        {
            // The test widget is added after the drawing area so it sits above the background in
            // the bottom-right corner.
            _testWidget = App.Windows.CreateTestView(this, out _testView);

            _canvas.AddChild(_testWidget, new Rectangle(Width - TestWidgetSize - 1, Height - TestWidgetSize - 1, TestWidgetSize, TestWidgetSize));

            _testView.Fill(new SKColor(0, 0, 0));

            int i = 0;

            // Fires every 100 ms: ticks with i at 0 and 1 fill the view red and return true to
            // keep going. On the third tick the screenshot is taken, the timer stops by returning
            // false, and the first capture comes roughly 300 ms after setup.
            Xwt.Application.TimeoutInvoke
                (
                 100,
                    () =>
                                   {
                                       if (i == 2)
                                       {
                                           // If the widget was already torn down, the timer stops
                                           // without capturing or restarting.
                                           if (!WidgetHelper.IsAlive(_testWidget))
                                           {
                                               Log.Warn(LogMessage.Format(Decode("õÛ¨¤ª²ý\u0090\u0084Ò\u009Ane\u007FzxPN\u0012J+./u=\r\u0003\u001C\u0019\u000Bïâú»ÖÌÃÃ\u0090", "\u0004\u009D½Tq¬Ãú")), 111);

                                               return false;
                                           }

                                           bool val = _testView.TakeScreenshot();

                                           // The widget is removed and disposed before logging and
                                           // restarting, so it never stays on the message window.
                                           _canvas.RemoveChild(_testWidget);

                                           _testWidget.Dispose();

                                           if (val)
                                           {
                                               Log.Info(LogMessage.Format(Decode("©i`q7\u007FKE^[5! 8}\u0017\u001E\u0011\u001AåôýóéÏ\u0084", "")), 120);
                                           }
                                           else
                                           {
                                               Log.Error(LogMessage.Format(Decode("\n\u000B\u000E\u000FU\u001DíãüùëÏÂÚ\u009B¤¨¹»»\u0081ÂÓ½ph`\u007FwF_\u0013^3!93/D\u0002\u0001YîèúµëÌØÚÑÑ¡íµµ\u0086É\u0098\u0096\u008CbzuiG\tBRP!)!3\u000F\u000FO\u0005\u0015ëþþý\u0080ÅË\u0095Øª¹°º³\u0083\u0089Ú", "¬u\u00070Êj\u009E")), 122);
                                           }

                                           // Outside a test run the app is restarted, passing
                                           // whether the screenshot succeeded.
                                           if (!App.Session.IsTestRun)
                                           {
                                               AppRestarter.Restart(val);
                                           }

                                           return false;
                                       }

                                       _testView.Fill(new SKColor(255, 0, 0));

                                       i++;

                                       return true;
                                   }
                );
        }

        // Runs the issue lookup off the UI thread; only the final label update is marshalled back.
        Task.Run
            (
                () =>
                {
                    try
                    {
                        // SingleOrDefault throws when more than one active issue matches the
                        // current page; that exception lands in the catch below and is logged,
                        // leaving the labels unchanged.
                        Issue? issue = App.IssueStore.Issues?.SingleOrDefault(_ => _.Page == App.CurrentPage && _.IsActive);

                        if (issue is not null)
                        {
                            App.UpdateIssue(issue, false, true);

                            // updateLabels touches widgets, so the new title and body are applied
                            // on the application thread.
                            Xwt.Application.ExecuteOnApplicationThread
                                    (
                                        () =>
                                            {
                                                _title = App.IssueTitle;
                                                _body  = App.Session.LastIssueBody;
                                                updateLabels();
                                            },
                                        true
                                    );
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(LogMessage.Format(Decode("Í÷õøÔßÛÖ®ç\u00AD½¹\u0080\u0081\u0098\u0096g'hzn\u0003_A_M')1aB", "|P4\u0087ý") + e), 150);
                    }
                }
            );
    }

    private void updateLabels()
    {
        // Clearing first lets this method be called again after the background lookup without
        // stacking duplicate labels.
        WidgetHelper.ClearChildren(_drawingArea);

        string prefix = Localizer.GetText(Decode("", ""), 0, false);

        int yFromTop  = (int)(MessageTheme.TitleTop * _scale);
        int xFromLeft = (int)(MessageTheme.TitleLeft * _scale);

        Label lblTitle = new MessageLabel(MessageTheme.TitlePrefix + Assembly.GetEntryAssembly()!.GetName().Version)
                                                 {TextColor = MessageTheme.TitleColor};

        lblTitle.Font = lblTitle.Font.WithSize(MessageTheme.TitleFontSize * _scale);

        _drawingArea.AddChild(lblTitle, xFromLeft, yFromTop);

        // Moves down by the title font height plus 4 scaled pixels, so the optional count line
        // sits under the title.
        yFromTop += (int)(MessageTheme.TitleFontSize * _scale + 4 * _scale);

        double labelFontSize = MessageTheme.LabelFontSize * _scale;

        if (App.CurrentIssueIndex != -1)
        {
            Label push = new
                    MessageLabel(prefix + Decode("±\u0086", "#òDE\u000C¨êå¹") + string.Format(Localizer.GetText(Decode("EanzrC\u0005s[/2:{\u0019\u001B\u001A\u0018\n\u001AõÉõïÇ", ""), 0, false), Localizer.FormatNumber(App.SearchIssueTotal, true, true, false, false)))
                        {
                            TextColor = MessageTheme.TextColor
                        };

            push.Font = push.Font.WithSize(labelFontSize);
            push.WidthRequest = push.MinWidth = 250;
            _drawingArea.AddChild(push, xFromLeft, yFromTop);
            yFromTop += lineHeight;
        }

        // Resets to a fixed body position, so the lines above do not push the body section down.
        yFromTop = (int)(MessageTheme.BodyTop * _scale);
        bool hasBody = !string.IsNullOrEmpty(_body);

        // In the compact layout the section is raised by one line when a body will be shown,
        // keeping the extra line within the same space.
        if (hasBody && MessageTheme.CompactLayout)
        {
            yFromTop -= lineHeight;
        }

        Label lblticket = new MessageLabel(_title){TextColor = MessageTheme.TextColor};
        lblticket.Font = lblticket.Font.WithSize(labelFontSize);

        _drawingArea.AddChild(lblticket, margin, yFromTop);
        yFromTop += lineHeight;

        // total becomes the smaller of CurrentIssueIndex and PendingIssueCount, ignoring either
        // when it is -1. Index 5 with pending 3 gives 3; index 2 with pending 10 gives 2; both -1
        // leaves -1 and hides the count line.
        int total = -1;

        if (App.CurrentIssueIndex != -1)
        {
            total = App.CurrentIssueIndex;
        }

        if (App.PendingIssueCount != -1)
        {
            if (App.PendingIssueCount < total || total == -1)
            {
                total = App.PendingIssueCount;
            }
        }

        // The count line appears only for a known total under 30.
        if ((total != -1) && (total < 30))
        {
            string str;

            // The leading text depends on which source won: the pending count uses a busy or idle
            // text, and the index falls back to the prefix.
            if (total == App.PendingIssueCount)
            {
                if (App.State == WorkStatus.Phase.Busy)
                {
                    str = Localizer.GetText(Decode("ú¬\u00AD¿µ\u0086Æ®\u0094\u0092px=JSG{DT%'", "=|\u0097m\u001AJ¬¥\r½\u000Cl"), 0, false);
                }
                else
                {
                    str = Localizer.GetText(Decode("", "V®\u0008S\u0089C÷n,"), 0, false);
                }
            }
            else
            {
                str = prefix;
            }

            // Chooses singular text for exactly one, otherwise formats the total into the plural
            // text.
            string and = total == 1 ? Localizer.GetText(Decode("", "³)©]!:æø\u0016U]g"), 0, false) : string.Format(Localizer.GetText(Decode("ÈúûÍÇÈ\u0098ü¦¤§\u00ADÎ¢\u0096\u0085\u0095vnaPNcOLO", "\u0006þ/X ³ñ}8\u0015þ"), 0, false), total);

            and = str + Decode("L", "!\nßa\u0099¹pù") + and;

            // With multiple issues the computed count text is replaced entirely.
            if (App.HasMultipleIssues)
            {
                and = prefix + Decode("L", "") + Localizer.GetText(Decode("", " \u0093±ì×¥"), 0, false);
            }

            Label ddp = new MessageLabel(and)
                    {
                        TextColor = ThemeColors.IssueCount
                    };

            ddp.Font        = ddp.Font.WithWeight(FontWeight.Bold).WithSize(labelFontSize);

            // Any index of 7 or below, including -1 for no index, switches the count line to a
            // fixed 15-point size scaled by _scale.
            if (App.CurrentIssueIndex <= 7)
            {
                ddp.Font = ddp.Font.WithSize(15 * _scale);
            }

            ddp.WidthRequest = ddp.MinWidth = 250 * _scale;
            _drawingArea.AddChild(ddp, margin, yFromTop);
            yFromTop += lineHeight;
        }

        if (hasBody)
        {
            Label lblbody = new MessageLabel(_body){TextColor = MessageTheme.TextColor};
            lblbody.Font = lblbody.Font.WithSize(labelFontSize);

            _drawingArea.AddChild(lblbody, margin, yFromTop);
            yFromTop += lineHeight;
        }

        // The wait indicator and the resume button never appear together; waiting takes
        // precedence.
        if (_shouldWait)
        {
            yFromTop += (int)(15 * _scale);

            ImageWidget food = new ImageWidget{ImageId = MessageTheme.WaitImageId};

            Label lblfood = new MessageLabel(_details){TextColor = MessageTheme.TextColor};
            lblfood.Font = lblfood.Font.WithSize(labelFontSize);
            // Either pins the image and its details text to fixed theme coordinates, 25 scaled
            // pixels apart vertically, or places them inline in the flow with the text 5 pixels
            // right of the image and 2 lower.
            if (MessageTheme.WaitAtFixedPosition)
            {
                _drawingArea.AddChild(food, (int)(MessageTheme.WaitLeft * _scale), (int)(MessageTheme.WaitTop * _scale));
                _drawingArea.AddChild(lblfood, (int)(MessageTheme.WaitLeft * _scale), (int)(MessageTheme.WaitTop * _scale) + (int)(25 * _scale));
            }
            else
            {
                _drawingArea.AddChild(food, margin, yFromTop);
                _drawingArea.AddChild(lblfood, margin + food.Bounds.Width + 5, yFromTop + 2);
            }

            yFromTop += lineHeight;
        }
        else if (App.State == WorkStatus.Phase.Busy && !App.IsIssueOpenForEdit || !App.IsReady)
        {
            Button buttonResume = new IconButton(Localizer.GetText(Decode("ìÃÝÚ\u0083©½¯\u008B\u0086\u009EÙ«vjfzFL~XI", " ¨X\u0089]Ùù\u001B"), 0, false), ResumeCommand.Icon, ResumeCommand.IconSize);
            double buttonWidth  = 140 * _scale;
            double buttonHeight = 24 * _scale;
            _drawingArea.AddChild(buttonResume, new Rectangle(margin, yFromTop + (int)(5 * _scale), buttonWidth, buttonHeight));

            buttonResume.Clicked += (_, e) =>
                                    {
                                        ResumeCommand.Execute();
                                    };
        }
    }

    /// <summary>
    /// Each character is XORed with (seed + index·7) mod 255, where seed is the sum of the key's
    /// first four characters; for seed 100 the character at index 2 is XORed with 114.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = text.ToCharArray();

        for (var index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }

        return new string(chars);
    }

    private static readonly ILogger Log =
        LogManager.GetLogger
        (
            Decode("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,HrxkQhZ[-'(", ";¨\u0095\u0018Ú_Y/-½")
        );
}
