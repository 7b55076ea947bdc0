/*
 * Builds a dialog that describes one thought: an icon, a large name heading, fixed fields such as
 * the current time, the id and the brain path, then sections of counts and sizes. Values already
 * in hand are shown at once. Each store query first shows loading text, and a UI-thread callback
 * later replaces it with the converted result. Three of those callbacks also record counts into
 * shared fields, so a derived ratio appears only after all three have arrived. Field names,
 * section names and number formats pass through unscramble before use.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Common.Data;
using WelreLio.Common.Results;
using WelreLio.Core;
using WelreLio.Core.History;
using WelreLio.Core.Storage;
using WelreLio.Diagnostics;
using static System.DateTime;

namespace WelreLio.Desktop;

/// <summary>
/// Dialog state is filled in the constructor and then read by the deferred field callbacks and by
/// the icon loader after construction returns.
/// </summary>
public class ThoughtInfoBox : DialogBase
{
    /// <summary>
    /// Used both as the requested width and height of the icon view and as the size the loaded
    /// image is scaled to.
    /// </summary>
    private const int icon_size = 100;

    /// <summary>
    /// A value of -1 marks a count whose query has not completed yet, and update_percentage waits
    /// until none of the three is -1.
    /// </summary>
    private long
        link_count = -1,
        visited_count = -1,
        thought_count = -1;

    public Guid ThoughtId { get; private set; }
    /// <summary>
    /// Placeholder text shown by every deferred field and by the percentage label until its value
    /// arrives.
    /// </summary>
    private string loading_text;
    private Label percentage_label;
    private ThoughtContext context;
    private Thought thought;
    private BrainStore brain_store;

    private VBox info_box;
    private ImageView icon_view;

    public ThoughtInfoBox(ThoughtContext context)
    {
        ThoughtId = context.Thought.Id;
        this.context = context;
        thought = context.Thought;
        brain_store = context.Thought.Store;

        // This must be assigned before build_layout runs, because add_field creates its
        // placeholder labels from loading_text.
        loading_text =
            Strings.Localize(
                unscramble("\u00AD\u0082\u009D\u0086\u009Dcn<ZAKM@P\">868", "$¸È;yÙjk\u008D\u008Ey"), 0, false);

        build_layout();
    }

    private void build_layout()
    {
        Title = Strings.Localize(unscramble("AINK۰-ΗϺ", "ÙØa\u0098Ì\u0085½"), 0, false);
        Width = 500;
        Height = 320;
        Padding = 0;

        HBox toprow = new HBox { Margin = 15 };
        Content = toprow;

        icon_view = new ImageView();
        // The chained assignment gives the icon a square size request of icon_size by icon_size.
        icon_view.WidthRequest =
            icon_view.HeightRequest = icon_size;

        icon_view.VerticalPlacement = WidgetPlacement.Start;

        // The task is not awaited, so layout continues and the image is set later, once its path
        // resolves.
        load_icon();

        toprow.PackStart(icon_view);

        info_box = new VBox
        {
            Spacing = 0,
            MarginLeft = 5,
        };
        toprow.PackStart(info_box);

        // The thought's own name is the only heading built with large set to true, and it is not
        // localized.
        add_heading(context.Thought.Name, true);

        add_field(
            unscramble("VxTBiPR&80,:\u0002", ""),
            Strings.FormatDateTime(
                Now, true, true, true, true),
            true);

        var id_label =
            add_field(
                unscramble("áØÝß", "Ù7ÓÁn¶Ä\u001As\u0008SP"),
                ThoughtId.ToString(),
                true
            );

        // Clicking the id value copies that label's text through ClipboardHelper.
        id_label.ButtonReleased +=
            (s, e) =>
                ClipboardHelper.CopyText(
                    id_label);

        // The value joins the registry's brain name, an unscrambled separator and the thought's
        // path within that brain.
        add_field(
            unscramble(
                "Lecture Title:", "××2~d¯ø¬\u0096OÅ"),
            Platform.BrainRegistry.GetBrainName(thought.Brain.Id) +
                unscramble("\u000C", "ª¯¸\u0010_N@äí7»¡") +
                Platform.BrainRegistry.GetThoughtPath(thought.Brain.Id, thought.Id),
            true);

        // Single throws unless exactly one history record matches both this brain's user id and
        // its brain id.
        BrainAccess access =
            Platform.BrainRegistry.AccessHistory.
                Single(record =>
                    record.UserId == thought.Brain.UserId &&
                    record.BrainId == thought.Brain.Id);
        string when;
        // DateTime.MinValue is treated as "never accessed" and gets a localized fallback text
        // instead of a relative time.
        if (access.LastAccessed != MinValue)
        {
            when =
                TimeFormat.
                FormatRelative(
                    access.LastAccessed.
                    ToLocalTime(),
                    true);
        }
        else
        {
            when =
                Strings.Localize(
                    unscramble("ZLM_U&f\u001C/3\u0007E<\u001Cöâü", ""), 0, false);
        }

        add_field(
            unscramble("Last watched:", "ûS>]%¾ñì\t\\À"),
            when,
            true);

        add_section(
            unscramble("%\u0010\u0010óêüïÑèÞÓò¬¢¸©", "\u0001Ü½Õõv>~"), false);

        // These three converters store the count in a shared field before formatting it, so each
        // arrival can trigger update_percentage.
        add_field(
            unscramble("©mcf}I\\\\", "ãyÅÚ/Ä»¦"),
            () => brain_store.GetThoughtCount(ThoughtId),
            num =>
            {
                thought_count = num;
                update_percentage();
                return num.ToString(unscramble("A&", "\u0003Õ{º¿<"));
            }
        );

        add_field(
            unscramble("ïßÅÙª¸§¿\u008F¼\u0087\u0099\u0088bdgi", "jö?\t(7õ\u001B"),
            () => brain_store.GetLinkCount(ThoughtId),
            num =>
            {
                link_count = num;
                update_percentage();
                return num.ToString(unscramble("»Ì", "Ê(Hº"));
            }
        );

        add_field(
            unscramble("Percentage", ")\u008C¿ä!¦"),
            () => brain_store.GetVisitedCount(ThoughtId),
            num =>
            {
                visited_count = num;
                update_percentage();
                return num.ToString(unscramble("z\u000B", "\u0015ðÙT±Ý¸D"));
            }
        );

        // The percentage label has no evaluator of its own; only update_percentage writes to it.
        percentage_label =
            new TextLabel(loading_text);
        add_field(
            unscramble("Remembered %", "Ô'Ú{\u009E£"),
            percentage_label,
            true
        );

        add_section(
            unscramble("¨}{wjaIJa]$9", ""), false);

        // These counts are fetched synchronously and shown through the int overload, so they never
        // show loading text.
        add_field(
            unscramble("Total Play Events", ""),
            context.GetParentLinks().Fetch().Count
        );
        add_field(
            unscramble("n@^\\j<<6)", ""),
            context.GetAttachments().Fetch().Count
        );
        add_field(
            unscramble("Remembrance Clicks", "\u0088¼GX©["),
            context.GetChildLinks().Fetch().Count
        );

        add_section(
            unscramble("", "ß\u0080÷^\u0099¡\r'VL¼è\u001B"), false);

        // With a null converter, add_field formats the long value using its default format string.
        add_field(
            unscramble("User Presses", "Ñ\u008AJ*\u001D"),
            () => brain_store.GetNoteCount(ThoughtId),
            null
        );

        add_field(
            unscramble("üÒ·¯£¶¾\u008A«\u009D\u0097fy", "_·\u00ADð8F!¢ñ\u0017bû÷\u0096b\rÞ±"),
            () => brain_store.GetRevisionCount(ThoughtId),
            null
        );
        add_field(
            unscramble("User Fast Plays", "¯\u0084r{@\u000BÏ$\nÛÖ#Ã6Î"),
            () => brain_store.GetCountOfKind(ThoughtId, CountKind.Tag),
            null
        );
        add_field(
            unscramble("IknDZAWQ\u0002\"><\u0013", "{ûÂÑ\u0086ò"),
            () => brain_store.GetCountOfKind(ThoughtId, CountKind.Jump),
            null
        );
        add_field(
            unscramble("Video length", "Â\u0019f\u0096³{QtaÔ*ë\u008F"),
            () => brain_store.GetCountOfKind(ThoughtId, CountKind.Event),
            null
        );
        add_field(
            unscramble("ýÔÚó¯£¿¨", ""),
            () => brain_store.GetCountOfKind(ThoughtId, CountKind.Child),
            null
        );
        add_field(
            unscramble("", ""),
            () => brain_store.GetCountOfKind(ThoughtId, CountKind.Parent),
            null
        );

        // Byte sizes are turned into readable text by the native client utilities resolved from
        // the service locator.
        add_field(
            unscramble("»\u0097um}x|Hm[U%4\u001D<&\u0006", ""),
            () => brain_store.GetAttachmentSize(ThoughtId),
            num =>
                Platform.ServiceLocator.Get<INativeClientUtilities>().
                    FormatFileSize(num)
        );
        add_field(
            unscramble("NativeClient CacheDir", "|NV=5¼°Ø\u0007"),
            () => brain_store.GetNotesSize(ThoughtId),
            num =>
                Platform.ServiceLocator.Get<INativeClientUtilities>().
                    FormatFileSize(num)
        );
    }

    /// <summary>
    /// Common section output method
    /// </summary>
    private void add_section(string section_name, bool large = false)
    {
        // A fixed prefix is prepended to the section name before localization, so the combined
        // string is what gets looked up.
        add_heading(
            Strings.Localize(
                unscramble("\u0088º»\u008D\u0087\u0088Ø®qmgsR\\FUNj", "\u0081ZÏ!") +
                section_name, 0, false),
            large
        );
    }

    /// <summary>
    /// Common section heading output method
    /// </summary>
    private void add_heading(
        string heading,
        bool large
    )
    {
        Label heading_label =
            new TextLabel(heading);

        // Large headings get a 15-point bold font. Other headings are bold at the default size,
        // with a top margin of 10 to separate sections.
        if (large)
        {
            heading_label.Font =
                heading_label.Font.
                    WithSize(15).
                    WithWeight(
                        Xwt.Drawing.FontWeight.Bold);
        }
        else
        {
            heading_label.Font =
                heading_label.Font.
                    WithWeight(
                        Xwt.Drawing.FontWeight.Bold);
            heading_label.MarginTop = 10;
        }

        info_box.PackStart(heading_label);
    }

    private void update_percentage()
    {
        if (
            thought_count != -1 &&
            visited_count != -1 &&
            link_count != -1
        )
        {
            // The result is visited / (thoughts + links); for example 30 visited with 40 thoughts
            // and 20 links gives 30 / 60 = 0.5, which is then formatted.
            percentage_label.Text =
                (
                    (float)visited_count /
                    (float)(thought_count +
                        link_count)
                ).ToString(unscramble("C&", "\"\u0012dtêçL"));
        }
    }

    /// <summary>
    /// Data label output method
    /// </summary>
    private Label add_field(
        string fieldname,
        Func<object> evaluator,
        NumToStringConverter converter = null
    )
    {
        // The row is created right away with loading text, and the label is returned so the
        // callback below can overwrite it.
        var output = add_field(
            fieldname,
            loading_text
        );

        // Worker thread.
        TaskLogging.
            EnableExceptionLogging(
                Task.Run(() =>
                    {
                        // Dispatch to main thread
                        Xwt.Application.Invoke(
                            () =>
                            {
                                // The evaluator is called inside the callback passed to
                                // Application.Invoke, not directly on the worker task.
                                var res = evaluator();
                                bool has_value;
                                long value;

                                // Only Result<int> and Result<long> are understood; an int result
                                // is widened to long so both share one formatting path, and any
                                // other type throws inside the callback.
                                if (res is Result<int>)
                                {
                                    var int_result = (res as Result<int>);
                                    has_value =
                                        ((IResult<Result<int>>)int_result)
                                        .HasValue();
                                    value = int_result.Item;
                                }
                                else if (res is Result<long>)
                                {
                                    var long_result = (res as Result<long>);
                                    has_value =
                                        ((IResult<Result<long>>)long_result)
                                        .HasValue();
                                    value = long_result.Item;
                                }
                                else
                                {
                                    throw new Exception(
                                        unscramble(",4's]5^,fe", "{ê[¥XºQpK")
                                    );
                                }

                                // A result without a value clears the placeholder to an empty
                                // string rather than leaving loading text.
                                if ((res != null) && (has_value))
                                {
                                    string result;

                                    if (converter == null)
                                    {
                                        result = value.ToString(unscramble("J;", "¸\u0018Ö\\V\u0098"));
                                    }
                                    else
                                    {
                                        result = converter(value);
                                    }
                                    output.Text = result;
                                }
                                else
                                {
                                    output.Text = "";
                                }
                            }, true);
                    })
            );

        return output;
    }
    /// <summary>
    /// Fixed int and float values are formatted immediately and use the layout with the key first.
    /// </summary>
    private Label add_field(
        string fieldname,
        int value
    ) =>
        add_field(
            fieldname, value.ToString(unscramble("B#", "M\u0093Iát¤*\u0083")), true);

    private Label add_field(
        string fieldname,
        float value
    ) =>
        add_field(
            fieldname, value.ToString(unscramble("ê\u0099", "")), true);

    /// <summary>
    /// Wraps a string in a new label, adds the row, and returns the label so callers can update or
    /// hook it.
    /// </summary>
    private Label add_field(
        string fieldname,
        string value,
        bool allowrowspan = true
    )
    {
        var showing_label = new TextLabel(value);
        add_field(
            fieldname,
            showing_label,
            allowrowspan
        );

        return showing_label;
    }

    private static string unscramble(
        string str,
        string key)
    {
        // The seed is the sum of the key's first four characters, truncated to a 16-bit char.
        char seed =
            (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
        char[] buf = str.ToCharArray();
        for (int i = 0;
            i < buf.Length;
            ++i)
        {
            // Each character is XORed with (seed + 7·i) mod 255; for example, with a seed of 10,
            // index 3 uses 31. Applying the same key twice restores the input.
            buf[i] = (char)(buf[i] ^
                (seed + i * 7) % 255
            );
        }

        return new string(buf);
    }

    private void add_field(
        string fieldname,
        Label value_label,
        bool allowrowspan
    )
    {
        var field_rowbox =
            new HBox { Spacing = 0 };

        // When allowrowspan is false, the value comes first, 120 wide and right-aligned, followed
        // by a 300-wide name label.
        if (!allowrowspan)
        {
            // Newspaper style right align
            value_label.WidthRequest = 120;
            value_label.TextAlignment = Alignment.End;
            field_rowbox.PackStart(value_label);
        }

        string key =
            Strings.Localize(
                unscramble("\u001A\u000C\r\u001F\u0015æ¦ÜâüÐÂÁÍ©¤½û", "") + fieldname, 0, false);

        if (allowrowspan)
        {
            // The suffix is appended only in the key-first layout, where the 120-wide key label is
            // followed by the value.
            key += unscramble("-", "C>¨ì\u0019©Oº");
        }

        field_rowbox.PackStart(
            new TextLabel(key)
            {
                WidthRequest =
                    allowrowspan ? 120 : 300
                ,
            }
        );

        if (allowrowspan)
        {
            field_rowbox.PackStart(value_label);
        }

        info_box.PackStart(field_rowbox);
    }

    private async Task load_icon()
    {
        // The path is resolved asynchronously, and the image work is then sent to the UI thread.
        string icon_path = await Platform.BrainRegistry.GetIconPathAsync(thought);
        Xwt.Application.Invoke(
            () =>
            {
                Image icon = null;
                // A missing file, or a NotSupportedException from the loader, leaves the icon view
                // without an image.
                if (File.Exists(icon_path))
                {
                    try
                    {
                        icon = Platform.ImageLoader.LoadFromFile(icon_path, -1, -1);
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
                if (icon != null)
                {
                    icon_view.Image = icon.WithSize(icon_size);
                }
            }, true);
    }

    /// <summary>
    /// Converts a fetched count or size, always passed as a long, into the text shown in its field.
    /// </summary>
    private delegate string NumToStringConverter(long num);
}
