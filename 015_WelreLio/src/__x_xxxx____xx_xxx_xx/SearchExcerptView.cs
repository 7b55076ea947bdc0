/*
 * Builds one excerpt panel for either a search result or a bare location. The panel has a header
 * row of icon buttons and a title, a details view when there is a result, and a content view
 * chosen by content type. Each constructor stores its arguments and then calls Build. Build lays
 * out the header, adds the details view, works out contentLocation and finally calls ShowContent
 * to pack the matching viewer. The close, primary and secondary buttons store their action in
 * pendingAction and call Dispose, which runs that action before disposing the child views. Literal
 * strings are passed through Decode, an XOR routine seeded from the first four characters of a key
 * string.
 */
using System;
using System.IO;
using _x_xx______x___xx__x_x_xxxxx;
using _xx___xxxx_xxx_x_x__x;
using CalsaVia;
using CalsaVia.Platform;
using WelreLio;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio._____x____x_x_xx___xx;
using WelreLio._xx___x_xxx_x___x_x;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_______xx_xx_x_x;
using WelreLio._x_x____xx_____x;
using WelreLio._x_xx___x_____xx____;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.__x_xxxx____xx_xxx_xx;

/// <summary>
/// A vertical box whose children are packed in order: the header row first, then the details view
/// when there is a result, then the content view, which expands to fill the space.
/// </summary>
public class SearchExcerptView : Xwt.VBox {
    /// <summary>
    /// The result-based constructor leaves Location null, and the location-based constructor leaves
    /// Result null.
    /// </summary>
    public readonly WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ Result;
    public readonly string Location;
    private readonly string titlePrefix;
    /// <summary>
    /// Not readonly, because OnPageViewChanged recomputes it before rebuilding the content.
    /// </summary>
    private WelreLio._xxx_____xx_x_x_xx__x._xx___x_xxxx_x______x_xx._xx_xx_____x____x__ contentType;
    private readonly _x_xx___xxxx__xx__x__ owner;
    private __xx__xx___x___xx_x_xxxx detailsView;
    private __xxxx_______x_x__x_x___ detailsButton;
    private __xxxx_______x_x__x_x___ openButton;
    /// <summary>
    /// Zero-based position of this excerpt among count excerpts; the location-based constructor
    /// sets both to -1.
    /// </summary>
    private readonly int index;
    private readonly int count;
    private readonly System.Action closeAction;
    private readonly System.Action primaryAction;
    private readonly System.Action secondaryAction;
    private readonly System.Action infoAction;
    /// <summary>
    /// Set by a button handler just before it calls Dispose; Dispose clears it and then invokes it.
    /// </summary>
    private System.Action pendingAction;
    /// <summary>
    /// The path or address handed to the content view. Build computes it, the Svg case replaces it
    /// with a temp file path, and OnPageViewChanged resets it.
    /// </summary>
    private string contentLocation;
    private Xwt.Label titleLabel;

    public _xxxx_xxx_x___x__x__x___ ImageView {get;private set;}
    public ___xxxxx_xx_______x_x_ WebView {get;private set;}
    public _x_x_x_xxx_x_x_x_xx__x_x MediaView {get;private set;}
    public _x_x__x________xx__xx_x_ DocumentView {get;private set;}
    public __xx_x_xx_x_x_xxxx__xx PageView {get;private set;}
    public _x___xxx_xxxx_xxx_x_x__x NotesView {get;private set;}

    /// <summary>
    /// Evaluates to null rather than throwing when there is no Result, because of the
    /// null-conditional access.
    /// </summary>
    public System.Guid? ResultId {
        get {
            return Result?.___x____xxx___x_x____xxx;
        }
    }

    public SearchExcerptView(
        _x_xx___xxxx__xx__x__ owner,
        string titlePrefix,
        WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ result,
        int index,
        int count,
        WelreLio._xxx_____xx_x_x_xx__x._xx___x_xxxx_x______x_xx._xx_xx_____x____x__ contentType,
        System.Action closeAction,
        System.Action primaryAction,
        System.Action secondaryAction,
        System.Action infoAction
    ) {
        this.owner=owner;
        this.titlePrefix=titlePrefix;
        Result=result;
        Location=null;
        this.contentType=contentType;
        this.closeAction=closeAction;
        this.primaryAction=primaryAction;
        this.secondaryAction=secondaryAction;
        this.infoAction=infoAction;
        this.index=index;
        this.count=count;
        // Build runs last because it reads owner, Result, Location, the counts and the actions
        // assigned above.
        Build();
    }
    /// <summary>
    /// XORs character j with (seed + 7j) % 255, where seed is the sum of the first four key
    /// characters. With a seed of 100, character 2 is XORed with 114 and character 40 with (100 +
    /// 280) % 255 = 125. Since XOR undoes itself, the same call both encodes and decodes. The mask
    /// stays between 0 and 254, so only the low byte of each character changes.
    /// </summary>
    private static string Decode(
        string encoded,
        string key
    ) {
        // Only key characters 0 to 3 matter; casting the sum to char wraps it modulo 65536.
        var i = (char)(
            key[0]
            + key[1]
            + key[2]
            + key[3]
        );
        var chars = encoded.ToCharArray();
        for (var j = 0; j < chars.Length; j++)
        {
            // The mask is computed in int arithmetic and the XOR result is cast back to char.
            chars[j] = (char)(
                chars[j]
                ^ ((i + (j * 7)) % 255)
            );
        }
        return new string(chars);
    }
    /// <summary>
    /// Builds a view for a bare location with no result. With count at -1 no position suffix is
    /// shown, and the result-only buttons and the details view stay hidden.
    /// </summary>
    public SearchExcerptView(
        _x_xx___xxxx__xx__x__ owner,
        string titlePrefix,
        string location,
        WelreLio._xxx_____xx_x_x_xx__x._xx___x_xxxx_x______x_xx._xx_xx_____x____x__ contentType,
        System.Action closeAction,
        System.Action primaryAction,
        System.Action secondaryAction,
        System.Action infoAction
    ) {
        this.owner=owner;
        this.titlePrefix=titlePrefix;
        Result=null;
        Location=location;
        this.contentType=contentType;
        this.closeAction=closeAction;
        this.primaryAction=primaryAction;
        this.secondaryAction=secondaryAction;
        this.infoAction=infoAction;
        // With count at -1, the count>0 test in Build fails, so no position text is produced.
        index=-1;
        count=-1;
        Build();
    }
    /// <summary>
    /// True for location-based views and for results whose kind is Undo. When it is true, Build
    /// takes the alternate Result location and ShowContent uses the alternate loaders. A non-null
    /// Location short-circuits the test, so Result is not read.
    /// </summary>
    private bool useBackupLocation {
        get {
            return Location!=null
                || Result.__x__xx______xxxxxx__x__
                    ==WelreLio._xxx_____xx_x_x_xx__x
                        .__xxx_xx_x____x_xxxx__x_
                        .____x_x_xx_xx_xxx___x__x.Undo;
        }
    }
    public Xwt.HBox HeaderBox {get;private set;}
    /// <summary>
    /// Packing order matters: the header first, then the details view, and ShowContent last, so the
    /// content sits below both.
    /// </summary>
    private void Build(
    ) {
       // In compact mode the title has no position suffix, and the primary, secondary, open,
       // details and close buttons are hidden.
       var compactMode = owner.
            _x__xxxx___x____x___x__;
        Spacing = 0;

        HeaderBox = new HBox {
            Spacing = 0,
            MarginLeft = 2,
            MarginRight = 2
        };

        PackStart(
            HeaderBox
        );

        // Must run before the DetailsVisible assignment below, because that setter writes to
        // detailsView.
        AddDetailsView();

        string title;

        if(Result!=null)
        {
            title
                =Result._x______xxxxx___xx__xxxx;

            // A PartialLine result gets its title from a text lookup instead of from the result,
            // and its open, details and close buttons are hidden further down.
            if(
                Result.__x__xx______xxxxxx__x__
                ==WelreLio._xxx_____xx_x_x_xx__x
                    .__xxx_xx_x____x_xxxx__x_
                    .____x_x_xx_xx_xxx___x__x.PartialLine
            ) {
                title
                    =WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx
                        .GetText(
                            Decode(
                                "",
                                ""
                            ),
                            0,
                            false
                        );
            }
        }
        else
        {
            title=Location;
        }

        // Stays empty unless there are at least two excerpts. For index 2 and count 5 it shows 3
        // and 5, with decoded separators around them.
        var position = "";

        if(count>0)
        {
            position
                =count>1
                    ?Decode("KZ","Ý\u00174Bw")
                        +$"{index+1}"
                        +Decode("{","")
                        +$"{count}"
                        +Decode("@","\u0085E¿Þn")
                    :"";
        }

        // Only the non-compact title carries the position suffix; the compact title uses a
        // different decoded separator.
        if(!compactMode)
        {
            titleLabel
                =new _x___xx__x_xx_____(
                    titlePrefix
                    +Decode("","÷~ÞNê'ÏÃÚ\u0002Ðñ")
                    +title
                    +position
                );
        }
        else
        {
            titleLabel
                =new _x___xx__x_xx_____(
                    titlePrefix
                    +Decode(
                        "CTQ",
                        "¯Ì[\u008BÎÕÙ\u0095ÌîVo¬"
                    )
                    +title
                );
        }

        // The label is ellipsized in the middle and starts at 200 pixels wide; OnBoundsChanged
        // later widens it to fit the panel.
        titleLabel.Ellipsize=Xwt.EllipsizeMode.Middle;

        titleLabel.ButtonPressed+=OnTitleButtonPressed;

        titleLabel.WidthRequest=200;

        var closeButton = CreateButton(
            Decode(
                "íÙÓ°¯",
                "Ê%a]\u0003"
            ),
            null
        );
        closeButton.__x__x__xxxx_x_x__x_+=(
            sender,
            e
        ) => {
            // The action is stored rather than called here, so that Dispose runs it once while
            // tearing the view down.
            pendingAction=closeAction;
            Dispose();
        };

        var infoButton = CreateButton(
            Decode(
                "º\u008Cae",
                ""
            ),
            Decode(
                "ËàûðÅÅÖ\u0097\u0081³º´¿\u008B\u0087\u0094\u0096t)AeyMkEL^%%9>\u000C\u001D",
                "Û\u0015ÓÃMTv"
            )
        );
        // Runs infoAction directly and leaves the view in place.
        infoButton.__x__x__xxxx_x_x__x_+=(
            sender,
            e
        ) => {
            infoAction.Invoke();
        };

        var primaryButton = CreateButton(
            Decode(
                "\u00A0\u0090\u0084p",
                ""
            ),
            null
        );
        primaryButton.MarginRight=5;
        // Without a primaryAction the button is greyed out and no handler is attached; the
        // secondary button follows the same rule.
        primaryButton.Sensitive=primaryAction!=null;

        if(primaryAction!=null)
        {
            primaryButton.__x__x__xxxx_x_x__x_+=(
                sender,
                e
            ) => {
                pendingAction=primaryAction;
                Dispose();
            };
        }

        var secondaryButton = CreateButton(
            Decode(
                "",
                "\u0093H\u0019èÖr"
            ),
            null
        );
        secondaryButton.Sensitive=secondaryAction!=null;

        if(secondaryAction!=null)
        {
            secondaryButton.__x__x__xxxx_x_x__x_+=(
                sender,
                e
            ) => {
                pendingAction=secondaryAction;
                Dispose();
            };
        }

        // Both buttons are shown only for a result outside compact mode.
        primaryButton.Visible=secondaryButton.Visible=(
            Result!=null
            && !compactMode
        );

        detailsButton = CreateButton(
            Decode(
                "ßÇÝÑÞÒ¶",
                "\u001Ai¬k¥³"
            ),
            null
        );

        detailsButton.__xxx__xxx_xxx__x__xx__=true;

        detailsButton.____x_x_x_x_x_x_x_x_x_x=true;

        detailsButton.Visible=(
            Result!=null
        );

        // The initial state comes from a stored setting, which ToggleDetails writes back. For
        // location views the setter does nothing.
        DetailsVisible=__xx_x___xx_xxx_x____x
        ._xxx__x___xxx_xx_xx_x__.
        __x____xxxx___x_xxx__xxx;

        // On a click, a method is called on an object fetched by generic type lookup, with a newly
        // built argument; this view itself is not changed. The open button below follows the same
        // pattern with a different type.
        detailsButton.__x__x__xxxx_x_x__x_+=(
            sender,
            e
        ) => {
            __xx__xx_xxxxxxx__xxxx__
            .__x_xx__x_xxx__xx__xxxx<
                WelreLio.__x_xxxx____xx_xxx_xx
                .___x__xxxxxx__xx_____
                ._x_xxx_x___x_xxx_xxxxx__
            >()._xx____xx_____x_xx__xxx(
                new ____x______x__xx__x__x(
                    _x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x
                )
            );
        };

        openButton = CreateButton(
            Decode(
                " \u000B\u001B\u001F\u0012êø",
                "\u009E\u0003`_¡Ñ{Ã"
            ),
            Decode(
                "",
                ""
            )
        );

        openButton.MarginRight=5;

        openButton.Visible=(
            Result!=null
        );

        openButton.__x__x__xxxx_x_x__x_+=(
            sender,
            e
        ) => {
            __xx__xx_xxxxxxx__xxxx__
            .__x_xx__x_xxx__xx__xxxx<
                WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____.
                ___x_x_x_xxx__x_xx___x
            >()._xx____xx_____x_xx__xxx(
                new ____x______x__xx__x__x(
                    _x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x
                )
            );
        };

        // When Result is null, the null-conditional comparison is false, so location views reach
        // this block only in compact mode. Hiding the details view here also clears its button's
        // flag.
        if(
            Result?.
                __x__xx______xxxxxx__x__
            ==
                WelreLio._xxx_____xx_x_x_xx__x
                .__xxx_xx_x____x_xxxx__x_
                .____x_x_xx_xx_xxx___x__x.PartialLine
            || compactMode
        ) {
            openButton.Visible=false;
            detailsButton.Visible=false;
            DetailsVisible=false;
            closeButton.Visible=false;
        }

        // Start-packed items appear left to right. End-packed items fill from the right, so
        // primary ends up rightmost, followed by secondary, open and details.
        HeaderBox.PackStart(
            closeButton
        );
        HeaderBox.PackStart(
            infoButton
        );
        HeaderBox.PackStart(
            titleLabel
        );
        if(primaryButton!=null)
        {
            HeaderBox.PackEnd(
                primaryButton
            );
            HeaderBox.PackEnd(
                secondaryButton
            );
        }

        HeaderBox.PackEnd(
            openButton
        );

        HeaderBox.PackEnd(
            detailsButton
        );

        // Location wins when it is set. Otherwise useBackupLocation picks between two Result
        // members, for example the alternate one for an Undo result.
        contentLocation = Location != null ? Location
            : useBackupLocation
            ? Result._____x_xxxxxx___x___xxx_
            : Result.__x__xx_xx__x_x_xxx__xx;

        // For Svg content, the value looked up for the result is wrapped in HTML and written to a
        // temp file, which then becomes contentLocation. If the lookup returns null,
        // contentLocation keeps the value set above.
        if (contentType==WelreLio._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx
            ._xx_xx_____x____x__.Svg
        ) {
            var file = WelreLio
                ._xxx_____xx_x_x_xx__x
                ._xx___x_xxxx_x______x_xx
                ._x_x______x__x___x___xx(
                    Result
                        ._____x_xxxxxx___x___xxx_
                );
            
            if(file!=null) {
                var html = BuildHtml(
                    file,
                    ___xxxxxxx_x_xxx____xx_.__xx_xxxxxx_xx_x_x_x_x_
                );
                contentLocation = WriteTempFile(html);
            }
        }

        // Runs last so that the content view is packed below the header and the details view.
        ShowContent(
        );
    }

	/// <summary>
	/// Does nothing when no image view was created.
	/// </summary>
	public void UpdateImage() {
		ImageView?.___xxxxx_xx_x_x__xxx___();
	}

    /// <summary>
    /// Handled is always set. When the helper test on the press passes and there is a result, the
    /// owner's member is set to Result and one of two calls is made depending on an owner flag, the
    /// same as OpenResult. Otherwise a double press calls a method on a static object when that
    /// object exists.
    /// </summary>
    private void OnTitleButtonPressed(
        object sender,
        Xwt.ButtonEventArgs e
    ) {
        e.Handled=true;

        if(____x_xxx_x______xx_____._x_x__x___x_xx_x_x__x_x_(e))
        {
            if(Result!=null)
            {
                owner._xx___x_xx_xxxxx__x___xx
                    =Result;

                if(
                    owner._x__xx_x_x__x_x_x_x_xx_
                ) {
                    __xx__xx_xxxxxxx__xxxx__
                        ._xx_xx_x_x_xxxx_____x__x(null);
                }
                else
                {
                    __xx__xx_xxxxxxx__xxxx__._x___x_xxx___xx___x_x___(
                        null,
                        true
                    );
                }
            }
        }
        else if(e.MultiplePress
            ==2
            && _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_!=null
        ) {
            _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_
                ._xx__x_xx__xxx_x_x_____x();
        }
    }

    /// <summary>
    /// Without a tooltip, the default is a decoded prefix followed by iconName. The icon resource
    /// name is iconName between a decoded prefix and a decoded suffix. CanGetFocus is false, which
    /// keeps the buttons out of keyboard focus.
    /// </summary>
    private __xxxx_______x_x__x_x___ CreateButton(
        string iconName,
        string tooltip=null
    ) {
        if(tooltip==null)
        {
            tooltip=Decode(
                    "%\u0002\u0019\u0016ãçô¹ßÑØÒÙ©¥ª¸©Ê",
                    "5a\u001E±\u0088\u0082Ê·p±×+{"
                )
                +iconName;
        }

        return new(
            Decode(
                "",
                "p+³Fc"
            )
            +iconName
            +Decode(
                "¶ïÈÊ",
                ""
            ),
            tooltip
        ) {
            CanGetFocus=false
        };
    }

    /// <summary>
    /// The openButton guard skips the work if Build never assigned the button; after construction
    /// it is always set. The body mirrors the single-press branch of the title handler.
    /// </summary>
    public void OpenResult() {
        if(openButton != null) {
            owner
                ._xx___x_xx_xxxxx__x___xx =
                    Result;
            if(
                owner
                    ._x__xx_x_x__x_x_x_x_xx_
            ) {
                __xx__xx_xxxxxxx__xxxx__
                    ._xx_xx_x_x_xxxx_____x__x(null);
                return;
            }

            __xx__xx_xxxxxxx__xxxx__._x___x_xxx___xx___x_x___(
                null,
                true
            );
        }
    }

    /// <summary>
    /// Flips the details view and saves the new state in the setting that Build reads, so the next
    /// excerpt opens in the same state.
    /// </summary>
    public void ToggleDetails() {
        DetailsVisible = !DetailsVisible;
        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.
            __x____xxxx___x_xxx__xxx =
            DetailsVisible;
    }

    /// <summary>
    /// detailsView exists only when there is a Result, so both accessors check Result first. The
    /// setter also updates the details button's flag to match.
    /// </summary>
    private bool DetailsVisible {
        get
        {
            if(Result==null)
            {
                return false;
            }
            return detailsView.Visible;
        }
        set
        {
            if(Result==null)
            {
                return;
            }

            detailsView.Visible
                =value;
            detailsButton.____x_x_x_x_x_x_x_x_x_x=value;
        }
    }

    /// <summary>
    /// Concatenates, in order: a decoded head, the style, a decoded fragment, a static member
    /// value, another decoded fragment, the body, and a decoded tail.
    /// </summary>
    private string BuildHtml(
        string body,
        string style
    ) {
        return Decode(
                "k6\u0011\u0001\u001FD½êàòä\u0084ÄÜÚ¯©º°¤\u0097"
                    +"\u0087\u0094\u0096u:)gyW_CV\u001F ,8(\u0007RWW"
                    +"\rñõÿÿ\u009C\u008FÍ×Þ¯¬\u00A0¶\u0095\u0089\u008AÏÜ",
                "\u008F=®Ûl°")
            +style
            +Decode(
                "",
                "-Y¶\u009C2Á*¯"
            )
			+WelreLio._xxx_____xx_x_x_xx__x._xx___x_xxxx_x______x_xx._x__x_xxx_x_x___xx____xx
            +Decode("*&-=FJQR'5! 2\u0007G\u0002\u0011\u0005ã·´©\u0092ÙÈ\u0097"
                    +"\u008Cõ¼«áÁ\u008A\u008E\u0095\u0096b~|oOL\u0002DX4.3-ZG\0\u001AQñïáýþÒ\u0096\u0094Ù£ª»°¬"
                    +"\u008A\u0099\u009D\u009E/y\u007FdwQE\\T{h,33\u0010\u000E\0YãâàáùÑ\u0091\u0091ÕÞ´ª½"
                    +"µØÉÀ\u0087\u0086=**",
                "")
            +body
            +Decode("±»ùÍÍÉ\u0089\u0082ê¤§·\u008DÖ", "");
    }

    /// <summary>
    /// The decoded file name is the same on every call, and FileMode.Create replaces any existing
    /// file at the resolved path. The using blocks flush and close the file before the path is
    /// returned, so the viewer reads complete content. WriteLine adds a trailing newline.
    /// </summary>
    private string WriteTempFile(
        string content
    ) {
        var fileName=Decode("\u0093\u0098\u0090rhzot@U@[7b;.\u000C",
            "\u0096B¯høìx0PI_\u00A0Ç£");
        var path=__xx_x___xx_xxx_x____x
            ._x_xxx____x_____xxxxx_xx._x__x__x_xx____xxx__xx_x(
                fileName
            );

        using(var stream = File.Open(path, FileMode.Create))
        {
            using(var writer = new StreamWriter(stream))
            {
                writer.WriteLine(content);
            }
        }
        return path;
    }

    /// <summary>
    /// Routes reallocation through the same width recalculation as a bounds change.
    /// </summary>
    protected override void OnReallocate(
    ) {
        base.OnReallocate();
        
        OnBoundsChanged();
    }

    /// <summary>
    /// When the helper test on this view passes, the title width becomes the panel's screen width
    /// minus 190 or 150, depending on a static flag, and never goes below 0. A width of 600 gives
    /// 410 or 450; a width of 120 gives 0.
    /// </summary>
    protected override void OnBoundsChanged(
    ) {
        base.OnBoundsChanged();
        
        if(
            _x__x_x_xx__xxxxxx_xxx_._x_x__xxx_xxxxx__xxx_xx_(this)
        ) {
            titleLabel.WidthRequest
                =System.Math.Max(
                    0,
                    ScreenBounds.Width
                    -(WelreLio._xxx_____xx_x_x_xx__x
                    ._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__
                    ? 190
                    : 150
                    )
                );
        }
    }

    /// <summary>
    /// Recomputes the content type from the owner and resets the location to Result's primary
    /// member rather than the backup one. It then removes and disposes the old PageView and calls
    /// ShowContent to rebuild.
    /// </summary>
    private void OnPageViewChanged(
        object sender,
        System.EventArgs e
    ) {
        contentType=owner.__x__x_xxxxxxx__x___x___(
            Result,
            owner.
                _x__xxxx___x____x___x__
        );

        contentLocation
            =Result
            .__x__xx_xx__x_x_xxx__xx;

        Remove(
            PageView
        );

        PageView.Dispose();

        ShowContent();
    }

    /// <summary>
    /// Checks the content type case by case; each matching branch creates its viewer, packs it to
    /// expand, and returns. OtherFile and PdfFile do not throw, and any other type throws with its
    /// name in the message.
    /// </summary>
    private void ShowContent() {
        // A location view has no details to show, so the button is disabled.
        if(Result == null) {
            detailsButton.Sensitive=false;
        }

        if(
            contentType==
            WelreLio
            ._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx
            ._xx_xx_____x____x__.BrainPageLink
        ) {
            PageView=new __xx_x_xx_x_x_xxxx__xx();

            PageView._xxx__xxx___xxxx__xxx_x(
                contentLocation);

            // The subscription lets navigation inside the page rebuild this panel through
            // OnPageViewChanged.
            PageView.__xx_xxxx_x__x_xx__x__xx+=(
                OnPageViewChanged);

            PackStart(PageView,true,true);
            return;
        }

        if(
            contentType==
            WelreLio
            ._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx
            ._xx_xx_____x____x__.Image
        ) {
            ImageView = new();

            // Images and the views below pick an alternate loader when useBackupLocation is true.
            if(useBackupLocation) {
                ImageView
                    ._x___x_x____x______x____(
                        contentLocation
                    );
            }
            else {
                ImageView
                    ._xxxxx__x_xxx_x_x___x___(
                        contentLocation
                    );
            }

            PackStart(ImageView,true,true);
            return;
        }

        if(
            contentType==
            WelreLio
            ._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx
            ._xx_xx_____x____x__.InternetPageLink
        ) {
            WebView=new();

            // The web view receives the backup flag directly instead of having a loader chosen
            // here.
            WebView._x_x_x__xxxx__x_xx_xx_(
                contentLocation,useBackupLocation,
                _x__xxxxx_xxxxx_xx__x_x.____x_xx_x_xxx__xxx_x);

            PackStart(WebView,true,true);
            return;
        }

        if(
            contentType==
            WelreLio
            ._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx
            ._xx_xx_____x____x__.Video
        ) {
            MediaView=new();

            if(useBackupLocation) {
                MediaView
                    .__xx______xxx__x_x_x_x(
                        contentLocation
                    );
            }
            else {
                MediaView
                    ._x_xx_x_____xx___xxx_(
                        contentLocation
                    );
            }

            PackStart(MediaView,true,true);
            return;
        }

        if(contentType==WelreLio._xxx_____xx_x_x_xx__x.
            _xx___x_xxxx_x______x_xx._xx_xx_____x____x__.InternetImage
            || contentType==
            WelreLio._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx._xx_xx_____x____x__.EmbeddedImage
        ) {
            // The size mode is Resize when the location ends with a decoded suffix, compared
            // case-insensitively, and Normal otherwise. Scaling stays Original only when the
            // setting is Original; every other value maps to Scaled.
            var sizeMode=
                (contentLocation.EndsWith(
                    Decode("Þ\u009A\u009A","\u00A0\rgÛÇÝ"),
                    StringComparison.OrdinalIgnoreCase)
                    ?Ixlerio._x_xxxx___x____x__xx_x__.
                    ____x_______xx_x_xxx_xx_.Resize
                    :Ixlerio._x_xxxx___x____x__xx_x__.
                    ____x_______xx_x_xxx_xx_.Normal
                );
            var scaling=(__xx_x___xx_xxx_x____x
                ._xxx__x___xxx_xx_xx_x__
                ._xxx_______x_x__x_x__x_x==Ixlerio.___xxx____xx___xxxxx_x_x.Original
                ?Ixlerio.___xxx____xx___xxxxx_x_x.Original
                :Ixlerio.___xxx____xx___xxxxx_x_x.Scaled);

            // The seventh argument is the opposite of compact mode. The owner member must be
            // castable to the shown type, or the cast throws.
            NotesView=new(
				owner.______x____x__xxxx_x_xxx,
                null,sizeMode,scaling,
                !((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)
                    owner.______x____x__xxxx_x_xxx)
                    ._x__x__xxx_x___x__x___x(),false,
                !owner._x__xxxx___x____x___x__);

            NotesView._xxx_xxxx__x____x__x__x_(
                Result);

            PackStart(NotesView,true,true);
            return;
        }

        if(
            contentType==
                WelreLio
                ._xxx_____xx_x_x_xx__x
                ._xx___x_xxxx_x______x_xx
                ._xx_xx_____x____x__.TextFile
        ) {
            DocumentView=new();

            if(useBackupLocation) {
                DocumentView
                    ._xx_xx_x__x_xx__x_x____(
                        contentLocation
                    );
            }
            else {
                DocumentView
                    .__x_xxxxxx__xx_xxx_xxx_x(
                        contentLocation
                    );
            }

            // An extra call on the document view is made only when the setting flag is on.
            if(
                __xx_x___xx_xxx_x____x
                ._xxx__x___xxx_xx_xx_x__
                ._xx_xxx__xx____xxx_xxxx
            ) {
                DocumentView
                    ._x__x_x__xxx__xxxxx_xx_
                    ._xx___x_xxxxx__x___x____();
            }

            PackStart(DocumentView,true,true);
            return;
        }

        if(
            contentType==
                WelreLio
                ._xxx_____xx_x_x_xx__x
                ._xx___x_xxxx_x______x_xx
                ._xx_xx_____x____x__.Svg
        ) {
            WebView=new();

            // False is passed because contentLocation already holds the temp file path written in
            // Build, or the location chosen there.
            WebView._x_x_x__xxxx__x_xx_xx_(
                contentLocation,false,
				_x__xxxxx_xxxxx_xx__x_x.____x_xx_x_xxx__xxx_x);

            PackStart(WebView,true,true);
            return;
        }

        if(
            contentType==
            WelreLio
            ._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx
            ._xx_xx_____x____x__.OtherFile
            || contentType==
            WelreLio
            ._xxx_____xx_x_x_xx__x
            ._xx___x_xxxx_x______x_xx
            ._xx_xx_____x____x__.PdfFile
        ) {
            // Details are forced visible and their button is disabled, so they cannot be hidden
            // for these types.
            DetailsVisible=true;
            detailsButton.Sensitive=false;

            // A preview is attempted only for OtherFile, and only when the setting is on.
            if(
                __xx_x___xx_xxx_x____x
                ._xxx__x___xxx_xx_xx_x__
                ._xxxx__xxxxxx_xx__x__x
                &&contentType!=WelreLio
                    ._xxx_____xx_x_x_xx__x
                    ._xx___x_xxxx_x______x_xx
                    ._xx_xx_____x____x__.PdfFile
            ) {
                string previewPath=null;

                // The preview call runs on a worker thread, which blocks on its Result with
                // arguments 1024 and 500L; previewPath is captured by both closures. The
                // continuation is scheduled on the current synchronization context and still
                // marshals its UI work to the application thread.
                System.Threading.Tasks.Task.Run(
                    ()=>{
                        previewPath
                            =__xx_x___xx_xxx_x____x
                            ._xxx_xxxxx_x__x___xxx_x_.
                            _x___x__xx__x_xxx_xx___(
                        Result
                            .__x__xx_xx__x_x_xxx__xx,
                        1024,
                        500L).Result;
                    }
                ).ContinueWith(
                    (task)=>{
                        // If the task fails, the exception is logged and previewPath stays null,
                        // so no preview is added.
                        if(task.IsFaulted)
                        {
                            Log._x_xxx_xx__x__x____x___x(
                                WelreLio.
                                __x___x___xx__x_x_xxxxx.
                                _x_xx_x_xx__x_x_xx_x_x_.
                                ____xx__xxx_xxxxxx_xx_xx.
                                _x__xxxxx___x_x__x_x_xx(
                                    task.
                                        Exception.ToString()));
                        }

                        if(previewPath!=null
                            &&File.Exists(previewPath)
                        ) {
                            // The media view is created and packed on the application thread, and
                            // the preview file is deleted after its loader call.
                            Xwt.Application.ExecuteOnApplicationThread(
                                ()=>{
                                    MediaView=new();

                                    MediaView.
                                    _x_xx_x_____xx___xxx_(
                                        previewPath);

                                    PackStart(
                                        MediaView,true,true);

                                    File.Delete(previewPath);
                                },true
                            );
                        }
                    },
                    System.Threading.Tasks.TaskScheduler.
                        FromCurrentSynchronizationContext()
                );
                return;
            }
        }
        else
        {
            // Reached for any content type that no branch above handles.
            throw new Exception(
                Decode("","þYçN")
                +$"{contentType}"
            );
        }
    }

    /// <summary>
    /// The details view is created only for a result, is 100 pixels high, and is packed directly
    /// under the header.
    /// </summary>
    private void AddDetailsView() {
        if(Result!=null)
        {
            detailsView = new(
                owner
            );

            detailsView.___x__xxxx_xxx_x_x__x__x(
                Result
            );

            detailsView.HeightRequest=100;

            PackStart(
                detailsView
            );
        }
    }
    /// <summary>
    /// A static logger obtained once for the type, under a decoded name.
    /// </summary>
    private static readonly WelreLio
        .__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_
        .ILogger Log
    = WelreLio
        .__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_
        .__xxxx__xxx__xx____xxx_.GetLogger(
        Decode(
            "bU!\t 8\t\t@1\u0019ðáå÷ï\u0088ìÀÏ£ª¸º»\u008B\u0098£\u0088g\u007Fyri@^",
            ""
        )
    );
    protected override void Dispose(
        bool disposing
    ) {
        // pendingAction is cleared before it is invoked, so a second Dispose call does not run it
        // again. The action runs before base disposal.
        if(pendingAction != null) {
            var action = pendingAction;
            pendingAction=null;

            action();
        }

        base.Dispose(disposing);

        // Each child view is disposed only if it was created; the disposing flag does not change
        // this.
        ImageView?.Dispose();
        WebView?.Dispose();
        MediaView?.Dispose();
        NotesView?.Dispose();
        DocumentView?.Dispose();
        PageView?.Dispose();
        detailsView?.Dispose();
    }
}
