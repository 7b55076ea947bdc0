using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_;

public class NewAttachmentPanel : Canvas
{
    private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger logger = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("6\u0001\u00155\u000Cäåý´åÍÜÝÉ«»ü\u0098\u0084\u0083¯\u0081\u0088ehztEIZbU'-4,", ""));

    private bool initialized;

    private static          bool                                                                                                                   templatesDirectoryCreated   = false;
    private static          bool                                                                                                                   iconsLoaded   = false;
    private WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__.__x_x____x__x_xx____x_xx extraView;
    private WelreLio._x____xx_x__x_____x__._xx_xx___x_xx_x__x__xx                          repository;
    private static List<_x_x_x_x_xx_x__xxx__x_xx>                                         templates = null;

    private _x_xx__x__x___xx___xx_xx             controller;
    private WelreLio.Core.Model.IAttachmentSource attachmentSource;
    public const  int                            ___x___xxxxx__x_xx__xxx    = 450;
    private const double                         MinTabWidth   = 60;
    private       _xx_x_x_xx_x__xx____           tabs;
    private const int                            IconSize    = 16;
    private static ListView                      listView;
    private static Image                         defaultIcon;
    private static DataField<Image>              iconField   = new DataField<Image>();
    private static DataField<string>             nameField    = new DataField<string>();
    private static DataField<string>             extensionField   = new DataField<string>();
    private static ListStore                     listStore   = new ListStore(iconField, nameField, extensionField);
    private static string                        lastListing   = null;
    private static object                        syncRoot   = new object();
    private       HBox                           placeholderBox;
    private       Action                         templateChosen;

    public WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__.__x_x____x__x_xx____x_xx _x_xxxx_x__x__x__x____
    {
        get
        {
            if (tabs == null)
            {
                return null;
            }
            if (tabs._xxxxxxx____xx__x_x____().Count >= 2)
            {
                Widget widget = tabs._xxxxxxx____xx__x_x____()[1]._xx_xxx_xxxx_xxx_xxxx_x;
                if (widget is WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__.__x_x____x__x_xx____x_xx)
                {
                    return widget as WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__.__x_x____x__x_xx____x_xx;
                }
            }
            return null;
        }
    }

    public NewAttachmentPanel(WelreLio._x____xx_x__x_____x__._xx_xx___x_xx_x__x__xx repository, _x_xx__x__x___xx___xx_xx controller, Action templateChosen)
    {
        this.repository = repository;
        this.controller = controller;
        this.templateChosen = templateChosen;
        Margin = 20;
    }

    private static void EnsureTemplatesDirectory()
    {
        templatesDirectoryCreated = true;
        Directory.CreateDirectory(_xx_xxx__x_xx__x__x__x__._x__xxxxx_x_xxx_x_._xxx_____x__xxx_x_____x());
    }

    private static List<_x_x_x_x_xx_x__xxx__x_xx> LoadTemplates()
    {
        IFileTypeAccessor fileTypes = _xx_xxx__x_xx__x__x__x__.___xx_x___x_x__xx__xx_x_._xxxx_xx_x_x_xxxx____xxx<IFileTypeAccessor>();
        List<_x_x_x_x_xx_x__xxx__x_xx> items = new List<_x_x_x_x_xx_x__xxx__x_xx>();
        List<string> entries = new List<string>(Directory.GetFileSystemEntries(_xx_xxx__x_xx__x__x__x__._x__xxxxx_x_xxx_x_._xxx_____x__xxx_x_____x()));
        items = new List<_x_x_x_x_xx_x__xxx__x_xx>();
        foreach (var entry in entries)
        {
            if (!Path.GetFileName(entry).StartsWith(Decode("\u001E", ""), StringComparison.InvariantCulture))
            {
                var extension    = Path.GetExtension(entry);
                var name    = Path.GetFileName(entry);
                Image icon = null;
                if (WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___)
                {
                    icon = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x_x___x_xxxx_x_xx__x_x_(entry, null);
                }
                items.Add(new _x_x_x_x_xx_x__xxx__x_xx(extension, name, icon, entry));
            }
        }
        if (entries.Any())
        {
            items.Insert(0, new _x_x_x_x_xx_x__xxx__x_xx(null, WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", ""), 0, false), null, null));
            items.Add(new _x_x_x_x_xx_x__xxx__x_xx(null, null, null, null));
        }
        items.Add(new _x_x_x_x_xx_x__xxx__x_xx(null, WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "ï?x*í3XQJ"), 0, false), null, null));
        foreach (var fileType in fileTypes._xxx_x____xxxx______x__())
        {
            items.Add(fileType);
        }
        return items;
    }

    private static void FillListStore()
    {
        if (defaultIcon == null)
        {
            defaultIcon = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x___x___x_x__xxx_xx_x_x(Decode("\u0081´\u0086¨\u0083\u0099ii QyPAEWOh\u00049:\u0005\u000C\u0003Y?áèÒîÕÉÌÞÐ¡¥¦÷¦\u008E\u0082\u0090Òteu", "ê\u008AxçOÉw\u008CçË\u00AD\u000EhÛ"));
        }
        listStore.Clear();
        foreach (var template in templates)
        {
            int row = listStore.AddRow();
            try
            {
                if (!iconsLoaded && !WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___)
                {
                    template._x__xx_x______x___xx__x_ = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x_x___x_xxxx_x_xx__x_x_(template.____x__x______x__x_x, null);
                }
                if (IsPlaceholderName(template.___xx_xx_x____x_______x))
                {
                    listStore.SetValue<Image>(row, iconField, (template.___xx_xx_x____x_______x == null) ? _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x___x___x_x__xxx_xx_x_x(Decode("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u0091²\u0087\u008A\u0091\u0088-HdlkICG\u0015,&9:?\u0002\t]\nïï", "")) : _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x___x___x_x__xxx_xx_x_x(Decode("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cí©ª«¹µ\u008D\u008Fß¼a~ erD", "èÏ2&\u001Dé\u0083`á°4")));
                }
                else if (template._x__xx_x______x___xx__x_ != null)
                {
                    listStore.SetValue<Image>(row, iconField, template._x__xx_x______x___xx__x_.WithBoxSize(IconSize));
                }
                else
                {
                    listStore.SetValue<Image>(row, iconField, defaultIcon.WithBoxSize(IconSize));
                }
            }
            catch (Exception ex)
            {
                logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("$\u0008\u0019\u001B\u001Bá¬çõ\u0081ÄÀ×Ùä¢±¶\u008EÇ\u0088\u009A\u008E$\u007FwtPKOAYc", "") + template.____x__x______x__x_x + Decode("\u0016\u0010d", "") + ex.Message, Array.Empty<object>()), 149);
            }
            listStore.SetValue<string>(row, nameField, template.___xx_xx_x____x_______x);
            listStore.SetValue<string>(row, extensionField, template._______xxx__xxx__x___xx);
        }
        iconsLoaded = true;
    }

    private static bool TemplatesDirectoryChanged()
    {
        var listing = new StringBuilder();
        foreach (var entry in Directory.GetFileSystemEntries(_xx_xxx__x_xx__x__x__x__._x__xxxxx_x_xxx_x_._xxx_____x__xxx_x_____x()))
        {
            listing.Append(entry + Decode("\u00A0", "µ\u0014fzª(I$:\t"));
        }
        string current = listing.ToString();
        if (current != lastListing)
        {
            lastListing = current;
            return true;
        }
        return false;
    }

    public static void __xx_xx______xx___x_x__()
    {
        lock (syncRoot)
        {
            if (!templatesDirectoryCreated)
            {
                EnsureTemplatesDirectory();
            }
            bool refresh = !iconsLoaded;
            if (TemplatesDirectoryChanged() || templates == null)
            {
                templates = LoadTemplates().ToList<_x_x_x_x_xx_x__xxx__x_xx>();
                refresh = true;
            }

            if (refresh && !Xwt.Application.InvokeRequired)
            {
                FillListStore();
            }
        }
    }

    protected override void OnBoundsChanged()
    {
        LayoutContent();
    }

    public void ___x_xxx_xxxxxx_xxxxxx(WelreLio.Core.Model.IAttachmentSource source, bool preferExtraTab)
    {
        if (!initialized || tabs._x_x_x_xx_x_x___xx____.Bounds.Width <= MinTabWidth)
        {
            initialized = true;
            _____x_x_x_xx_xx____xx_.__x___xxxx_xx___xxxxxxx_(this);
            placeholderBox = new HBox();
            base.AddChild(placeholderBox);
            tabs = new _xx_x_x_xx_x__xx____();
            tabs._xx_xxx____x_xx__x_ = true;
            tabs.WidthRequest = 450;
            tabs.ExpandVertical = true;
            base.AddChild(tabs);
            _xx___x__xx___xxx_xxxx_x extraTab = null;
            if (_x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_ != null)
            {
                if (_x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_.__xxxxx_x_xxxxx_x__x_x_ != WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______.__xx___x____x__x_x__x_)
                {
                    Guid viewId = _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_.__xxxxx_x_xxxxx_x__x_x_.Value;
                    extraView = new WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__.__x_x____x__x_xx____x_xx(-1, true, true, viewId);
                    extraTab = tabs._x__xx__xxx__x_xx_x_____(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("}*\"'?\u000F\u001C9\u001F\u0018ó¥ÓýÄ\u0089çÛÞ¬²", "9¼Yî×"), 0, false), extraView);
                }
            }
            listView = new ListView();
            _xx___x__xx___xxx_xxxx_x listTab = tabs._x__xx__xxx__x_xx_x_____(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "@ØIú\u0098~\u008E¾é"), 0, false), listView);
            listView.HeadersVisible = false;
            listView.DataSource = listStore;
            listView.Columns.Add("", new IDataField[2]
            {
                iconField,
                nameField
            });
            listView.ButtonPressed += new EventHandler<ButtonEventArgs>(this.OnListButton);
            listView.ButtonReleased += new EventHandler<ButtonEventArgs>(this.OnListButton);
            tabs._x_x_x_xx_x_x___xx____ = preferExtraTab && extraTab != null ? extraTab : listTab;
        }
        this.attachmentSource = source;
        if (!_xx_xxx__x_xx__x__x__x__.__x_xx_xxxxxxxxxxxxx___)
        {
            _____x_x_x_xx_xx____xx_.__x___xxxx_xx___xxxxxxx_(this.placeholderBox);
            string message;
            if (((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)this.repository).__xxx_xx_x__x___xxx__(source.Id, source._x_xx_xx_x_xx_x_____xx, false).Item.Count() > 0)
            {
                message = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "\u001Cõ\u000BaÇà-"), 0, false);
            }
            else
            {
                message = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ºvnw\\DNZ\\S-d\u001713\u0003,\0\u000FãêøúûËØÀû¯¬\u008A\u00A0¸\u008A\u009F\u0081°oX}y", "\u009F\u0080±+rãî¬ôÛ[\u0019\t"), 0, false);
            }
            Label label = new _x_xx__xxx_x_____x_x_x__(message)
            {
                MarginBottom = 2
            };
            this.placeholderBox.PackStart(label);
            ____xx_x__xx_xxxx_xx_xxx button = new ____xx_x__xx_xxxx_xx_xxx(_xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x___x___x_x__xxx_xx_x_x(Decode("\u008E\u0089\u008D\u00AD\u0084\u009Clb=^D[DBR4e\u001B4\u0001\0\u000B\u0006RÓøþ¶ïÈÊ", "\u0019dP\rPdjv°l\u0007ô\u001F")), ButtonStyle.Flat)
            {
                ExpandVertical = false
            };
            button._xxx_x__x_x_xxx_xxx_____ += new EventHandler<EventArgs>((object sender, EventArgs e) =>
            {
                _xx_xxx__x_xx__x__x__x__._x_x_x_x_x_______xxxxx_(null, false);
            });
            this.placeholderBox.PackStart(button);
            tabs.Visible = false;
        }
        else
        {
            tabs.Visible = true;
        }
        this.LayoutContent();
    }

    private void LayoutContent()
    {
        if (_xx_xxx__x_xx__x__x__x__.__x_xx_xxxxxxxxxxxxx___)
        {
            _____x_x_x_xx_xx____xx_._xxxxxx_x_xxxxxxx___x_x(this, tabs, base.Bounds);
        }
        else
        {
            _____x_x_x_xx_xx____xx_._xxxxxx_x_xxxxxxx___x_x(this, this.placeholderBox, base.Bounds);
        }
    }

    private void CreateAttachmentFromTemplate(string templatePath, string extension)
    {
        string fileName = _xxx____x___x____x_x__._xxxxxxx___xx________x_x(attachmentSource._xxxxxxxx___x__x__xx___, WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "»N\u001C\u001Dz"), 0, false)) + extension;
        string folder = Path.Combine(_xx_xxx__x_xx__x__x__x__.___x_x_x__x___xx_x___xxx._x_x___x__x_____xxx(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        string filePath = Path.Combine(folder, fileName);
        if (templatePath != null)
        {
            if (File.Exists(templatePath))
            {
                File.Copy(templatePath, filePath, overwrite: true);
            }
            else if (Directory.Exists(templatePath))
            {
                CopyDirectory(templatePath, filePath);
            }
            else
            {
                logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("³\u008B\u0098\u008Chjf|\0IAA\u001C%%$6;F\u000C\0[", "¤\nø@\u0080\u0017²¶Ê¹(M") + templatePath + Decode("R", "IfqR|eÝ"), Array.Empty<object>()), 295);
                return;
            }
        }
        else
        {
            File.Create(filePath).Dispose();
        }
        bool blocked = WelreLio._xx_xx_x___xxx_x_xx__.___xxx_x_xxx__xx_xxxx__.__x__x__x__x__xxx____x_(filePath);
        WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx id = ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)repository)._x__x__x_xx_xx_xx___x_x(attachmentSource, WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x.____xxxxxxxxxxxx_x_x_xx(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxxxxxx___xxxxx_xx_x_.InternalFile, new string[] { filePath }), WelreLio._x____xx_x__x_____x__._x__x___xx_x_xxxxxx__xx.File, false, new string[] { filePath });
        WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ attachment = controller._xxxx__x_x__x__x___x___x(id);
        if (attachment != null && !blocked)
        {
            ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)controller._x_xxxxx__x_____xxx_x_x_).__x_xxx_x__x_x__x_x_.__xxx_x_xxx__xxx_x__(this.attachmentSource.Id, (WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_._xx______xx_xx_x_x_._x_x_xxx____xxxx__x_xx__)null, delegate
            {
                _xxx____x___x____x_x__._x_xxxxx__xxxx_x_xxx_xx_(5, () =>
                {
                    _xxx____x___x____x_x__._xx_xx_xx_xx_xxx_x___x(((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)repository).__x_x_x_x_x_x___x_xx._x__xxxxxx___x__xxx__._x_xx_xxx__xxxx__x_x_xx(attachment));
                    return false;
                });
            });
        }
    }

    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private void CopyDirectory(string sourceDirectory, string targetDirectory)
    {
        foreach (var directory in Directory.GetDirectories(sourceDirectory, Decode("\u0098", "\u008CÎjìÍ\u0085p"), SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(directory.Replace(sourceDirectory, targetDirectory));
        }
        if (Directory.Exists(sourceDirectory))
        {
            Directory.CreateDirectory(targetDirectory);
        }
        foreach (string file in Directory.GetFiles(sourceDirectory, Decode("", "`\u0097N[p_´\u001A"), SearchOption.AllDirectories))
        {
            File.Copy(file, file.Replace(sourceDirectory, targetDirectory), overwrite: true);
        }
    }

    private static bool IsPlaceholderName(string name)
    {
        return name == WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("6\u0013îçðöû\u0088ìÀÏ£ª¸º»\u008B\u0098Ý®gd`{\u007FQI`C2<*;", "Üõ+wB\u0086jµqË"), 0, false) || name == WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "â\u0002U\u0086XíF"), 0, false) || name == null;
    }

    private void OnListButton(object sender, ButtonEventArgs args)
    {
        args.Handled = true;
        if (___xx_x_x_____x____x_xx_.__xx_____x_xx_x_______x_(args))
        {
            return;
        }
        int row = listView.GetRowAtPosition(args.Position);
        if (row != -1)
        {
            string name = listStore.GetValue<string>(row, nameField);
            string extension = listStore.GetValue<string>(row, extensionField);
            string templatePath = templates.First((_x_x_x_x_xx_x__xxx__x_xx template) => template.___xx_xx_x____x_______x == name).____x__x______x__x_x;
            if (!IsPlaceholderName(name))
            {
                listView.SelectRow(row);
                templateChosen?.Invoke();
                CreateAttachmentFromTemplate(templatePath, extension);
                listView.UnselectAll();
            }
        }
    }
}
