/*
 * Lets the user change the storage kind of a single StorageItem and applies the choice through the
 * StorageService. The constructor builds the widgets first, then SetItem hides the radio for the
 * item's current kind and pre-selects another one. Every radio change refreshes the explanatory
 * label. Pressing the default button writes the selected kind for the item's Id and disposes the
 * dialog. All visible strings come from Localizer using keys produced by Decode.
 */
using System;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Storage;
using Xwt;

namespace WelreLio.Desktop.Dialogs;

public class FileSystemSaveDialog : ButtonDialog
{
    private int _dialogWidth = 400;
    private string _dialogTitle = Localizer.GetText(Decode("\u0007#040\u0001C7\u0013ãç÷òÕÌÂ×þ¨©£¹ºÊ¿\u009B\u008Dmm", "ôÅ\u000Ez{\u009EÄ"), 0, false);
    private StorageService _storageService;
    private StorageItem _item;
    private Label _headerLabel;
    private Label _descriptionLabel;
    private RadioButtonGroup _kindGroup;
    private RadioButton _fileRadio;
    private RadioButton _folderRadio;
    private RadioButton _anyRadio;

    /// <summary>
    /// Maps the active radio to a kind. Anything other than the folder or any radio, including no
    /// active radio, falls back to File.
    /// </summary>
    private StorageKind SelectedKind
    {
        get
        {
            if (_kindGroup.ActiveRadioButton == _folderRadio)
                return StorageKind.Folder;
            if (_kindGroup.ActiveRadioButton == _anyRadio)
                return StorageKind.Any;
            return StorageKind.File;
        }
    }

    public FileSystemSaveDialog(StorageService storageService, StorageItem item)
    {
        _storageService = storageService;
        _item = item;

        // CreateContent must run before SetItem, because SetItem writes to the labels and radios
        // it creates.
        CreateContent();

        SetItem(item);
        
        AddCancelButton();
        
        // The default button calls Title_Close_Dialog. Cancel only closes the dialog without
        // touching the storage service.
        AddDefaultButton(Title_Close_Dialog);
    }

    private void Title_Close_Dialog()
    {
        // The cast to StorageItemBase is needed to read Id, which StorageItem does not expose
        // here.
        _storageService.SetKind(SelectedKind, ((StorageItemBase)_item).Id);
        Dispose();
    }

    private void SetItem(StorageItem item)
    {
        _item = item;
        _headerLabel.Text = Localizer.GetText(Decode("\u008F»¸\u008C\u0088\u0089Û¿lj|~ElG[X\u0007#040\u0001C \u0013íü÷ÿêìÂÕÕ", "¦J\u0010Ê_ÝeÓ%å¨óù\u0001"), new string[]{_item.Name});
        // The radio for the item's current kind is hidden so only a different kind can be chosen.
        // For example, a Folder item starts with File active and the folder radio hidden. A File
        // item starts with Folder active.
        if(_item.Kind == StorageKind.File)
        {
            _fileRadio.Visible = false;
            _folderRadio.Active = true;
        }
        else if(_item.Kind == StorageKind.Any)
        {
            _fileRadio.Active = true;
            _anyRadio.Visible = false;
        }
        else if(_item.Kind == StorageKind.Folder)
        {
            _fileRadio.Active = true;
            _folderRadio.Visible = false;
        }
        
        else
            throw new Exception(Decode("MedxLNJ\u0015W*$5x", "\u0089c,êk0\u001AO>\u0008UYj") + _item.Kind.ToString());

        // This is needed because setting Active in code may not have changed the active radio, so
        // the label is refreshed explicitly.
        UpdateDescription();
    }

    private void CreateContent()
    {
        Title = _dialogTitle;
        Width = _dialogWidth;

        _headerLabel = new TextLabel();

        _kindGroup = new RadioButtonGroup();
        _fileRadio = new DialogRadioButton(Localizer.GetText(Decode("", "¶{ODð\u0091¥"), 0, false))
        {
            Group = _kindGroup,
            MarginLeft = 20
        };
        
        _folderRadio = new DialogRadioButton(Localizer.GetText(Decode("{/,84\u0005G3\u001F\u001FëëöÑÈÆËòÔ¥§½¾Î³\u0097\u0085\u0099", "c}3+ÐQ\u009D"), 0, false))
        {
            Group = _kindGroup,
            MarginLeft = 20
        };
        
        _anyRadio = new DialogRadioButton(Localizer.GetText(Decode("ºolxtE\u0007s__++6\u0011\u0008\u0006\u000B2\u0014åçýþ\u008EóÏÒ", "~?õK4ëê"), 0, false))
        {
            Group = _kindGroup
        };
        
        _descriptionLabel = new TextLabel
        {
            Wrap = WrapMode.Word,
            MarginLeft = 20,
            MarginRight = 20,
            WidthRequest = _dialogWidth - 100
        };

        VBox content = new VBox();
        
        HBox radioBox = new HBox
        {
            MarginBottom = 20
        };
        
        content.PackStart(_headerLabel);
        
        radioBox.PackStart(_fileRadio);
        radioBox.PackStart(_folderRadio);
        radioBox.PackStart(_anyRadio);
        
        content.PackStart(radioBox);
        content.PackStart(_descriptionLabel);
        
        // Keeps the description matched to whichever kind is selected after each user change.
        _kindGroup.ActiveRadioButtonChanged += delegate(object sender, EventArgs e)
        {
            UpdateDescription();
        };

        UpdateDescription();

        Content = content;
    }

    private void UpdateDescription()
    {
        if (SelectedKind == StorageKind.Any)
        {
            _descriptionLabel.Text = Localizer.GetText(Decode("\u0083§´°\u008C\u008Dß»hf`ryhC_\\{/,84\u0005G$\u0016\u0019ÁéàùÓÁßÂÔ«¥", "\t·ë\u001Bqþ¶þ"), 0, false);
        }
        else if (SelectedKind == StorageKind.Folder)
        {
            _descriptionLabel.Text = Localizer.GetText(Decode("āĻāįĻķæģāŽāāāßāŪãĐÛáãåãßäââāââ­âĻ", "j*\u0090k(wU"), 0, false);
        }
        else
        {
            _descriptionLabel.Text = Localizer.GetText(Decode("\u007F+(<89K/\u001B\u001BïïêÝôÊÏöÐ¡«¡²ò\u00AD\u0085\u0083\u0095akJpo@XXHK/\":", "\u0014+7Ä"), 0, false);
        }
    }

    /// <summary>
    /// XORs each character with a mask built from the first four key characters. The key must be at
    /// least four characters long, or indexing throws. The mask is (seed + i*7) % 255, so it stays
    /// between 0 and 254. For example, with seed 100, index 2 uses (100+14)%255 = 114. Applying the
    /// same key twice gives back the input.
    /// </summary>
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
}
